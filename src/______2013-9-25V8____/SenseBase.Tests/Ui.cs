using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScenseBase.Tests
{
    //测试用: 从发布时的状态启动窗口, 像用户一样点击并回答弹出的对话框
    public class Ui : IDisposable
    {
        public static readonly string App = Application.StartupPath;
        public FormSystemSet form;

        public Ui()
        {
            File.Delete(App + "/parts.db");
            File.Copy(App + "/shipped/systeminfo.xml", App + "/product/systeminfo.xml", true);
            foreach (string dir in new[] { "dwg", "back", "xjpg", "models", "maps", "jpg", "files" })
            {
                if (Directory.Exists(App + "/product/" + dir))
                    Directory.Delete(App + "/product/" + dir, true);
            }
            Start();
        }

        //如 Main 一样启动; 再次调用即重启
        public void Start()
        {
            if (form != null)
                form.Close();
            form = new FormSystemSet(new SystemSet(new Scense()));
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
        }

        public T Get<T>(string name)
        {
            return (T)Field(form, name);
        }

        static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public void Tab(int index)
        {
            Get<TabControl>("tabControlSystemSet").SelectedIndex = index;
            Application.DoEvents();
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        public void Text(string textbox, string text)
        {
            Get<TextBox>(textbox).Text = text;
        }

        public string Text(string textbox)
        {
            return Get<TextBox>(textbox).Text;
        }

        public TreeNode Select(string tree, string path)
        {
            TreeView view = Get<TreeView>(tree);
            TreeNodeCollection nodes = view.Nodes;
            TreeNode node = null;
            foreach (string name in path.Split('/'))
            {
                node = nodes.Cast<TreeNode>().First(n => n.Text == name);
                nodes = node.Nodes;
            }
            view.SelectedNode = node;
            Application.DoEvents();
            return node;
        }

        public static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        //弹出的模态窗口出现并载入完成(Mono 的文件对话框在后台读目录)后交给 fill 回答
        public static void Answer(Action<Form> fill)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            int seen = 0;
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || ++seen < 5)
                    return;
                timer.Stop();
                timer.Dispose();
                fill(dialog);
            };
            timer.Start();
        }

        //FormName 或 FormModel: 填写各文本框后确定
        public static void AnswerForm(params string[] boxesAndTexts)
        {
            Answer(dialog =>
            {
                for (int i = 0; i < boxesAndTexts.Length; i += 2)
                    ((TextBox)dialog.Controls.Find(boxesAndTexts[i], true)[0]).Text = boxesAndTexts[i + 1];
                ((Button)dialog.Controls.Find("buttonOK", true)[0]).PerformClick();
            });
        }

        //文件对话框: 输入文件路径后打开
        public static void AnswerFile(string path)
        {
            Answer(dialog =>
            {
                object owner = Field(dialog, "owner");
                ((ComboBox)Field(owner, "fileNameComboBox")).Text = path;
                ((Button)Field(owner, "openSaveButton")).PerformClick();
            });
        }

        //颜色对话框: 选中颜色后确定
        public static void AnswerColor(Color color)
        {
            Answer(dialog =>
            {
                object owner = Field(dialog, "owner");
                ((Panel)Field(owner, "selectedColorPanel")).BackColor = color;
                ((Button)Field(owner, "okButton")).PerformClick();
            });
        }

        //字体对话框: 选中字体和大小后确定
        public static void AnswerFont(string family, string size)
        {
            Answer(dialog =>
            {
                object owner = Field(dialog, "owner");
                ListBox fonts = (ListBox)Field(owner, "fontListBox");
                fonts.SelectedIndex = fonts.FindStringExact(family);
                ListBox sizes = (ListBox)Field(owner, "fontsizeListBox");
                sizes.SelectedIndex = sizes.FindStringExact(size);
                ((Button)Field(owner, "okButton")).PerformClick();
            });
        }

        //一张小图片
        public static void Picture(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(8, 8))
            {
                bitmap.Save(path, path.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
        }
    }
}
