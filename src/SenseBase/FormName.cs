/*
 * A dialog that asks for a name; m_Nodename receives the text box content only when OK is clicked.
 */
using System;
using System.Windows.Forms;

namespace ScenseBase
{
    //输入名称
    public partial class FormName : Form
    {
        public string m_Nodename = "";

        public FormName()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_Nodename = textBoxName.Text;
        }
    }
}
