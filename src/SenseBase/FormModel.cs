/*
 * A dialog that collects a furniture picture name, a model name and a size, and leaves them in
 * public fields for the caller once OK is clicked. setscene must be called before the browse
 * button is used, since the browse handler reads the program path from the scene.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ScenseBase
{
    //添加家具: 图片名, 名称及长宽高
    public partial class FormModel : Form
    {
        public string m_filename = "";
        public string m_modelname = "";
        public string m_spec = "";
        Scense m_scense = null;

        public FormModel()
        {
            InitializeComponent();
        }

        public void setscene(Scense scense)
        {
            m_scense = scense;
        }

        //选择 product/xjpg 下的图片, 只保留文件名
        private void buttonfind_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = m_scense.getAppPath() + "/product/xjpg";
            openFileDialog1.Filter = "JPG文件|*.jpg|PNG文件|*.png|所有文件|*.*";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Only the bare name is kept, so the folder of a file picked outside product/xjpg
                // is lost.
                textBoxFileName.Text = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            m_filename = textBoxFileName.Text;
            m_modelname = textBoxmodelname.Text;
            // Example: length 1200, width 600 and height 750 give "1200*600*750". The three fields
            // are not checked as numbers.
            m_spec = textBoxmodelchang.Text + "*" + textBoxmodelkuan.Text + "*" + textBoxmodelgao.Text;
        }
    }
}
