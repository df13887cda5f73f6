/*
 * At construction the scene loads product/systeminfo.xml from the program folder, then hands out
 * that single settings object and the program path.
 */
using System.Windows.Forms;

namespace ScenseBase
{
    //场景: 程序目录与系统设置
    public class Scense
    {
        systeminfo m_systeminfo = null;

        public Scense()
        {
            m_systeminfo = new systeminfo(getAppPath() + "/product/systeminfo.xml");
        }

        public string getAppPath()
        {
            return Application.StartupPath;
        }

        public systeminfo getsysteminfo()
        {
            return m_systeminfo;
        }
    }
}
