/*
 * The entry point builds the scene, which loads the settings file, wraps it in SystemSet and runs
 * the settings form on it.
 */
using System;
using System.Windows.Forms;

namespace ScenseBase
{
    static class Program
    {
        //绘图系统设置客户端
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormSystemSet(new SystemSet(new Scense())));
        }
    }
}
