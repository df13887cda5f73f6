/*
 * Resets the product files to their shipped state and opens the settings window the way Main does.
 * It then drives the window like a user: controls are reached by field name through reflection,
 * and modal dialogs are answered by timers queued before the click that opens them. Click asserts
 * that every queued answer was used, and Dispose drops any left over. Test parallelization is off
 * for the assembly because all tests share the files under the startup folder and the static
 * answer list.
 */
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
        /// <summary>
        /// The program folder, under which the shipped settings and all product folders are
        /// resolved.
        /// </summary>
        public static readonly string App = Application.StartupPath;
        public FormSystemSet form;

        public Ui()
        {
            // Removes the database file, restores the shipped settings XML and deletes the seven
            // product folders with their content, so every test starts without them.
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
            // Closes the old window and builds a new one over a fresh Scense, so everything is
            // read again. Tests use this to check what was saved.
            if (form != null)
                form.Close();
            form = new FormSystemSet(new SystemSet(new Scense()));
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            // Disposes unused answers so their timers cannot answer a dialog in the next test.
            m_answers.ForEach(t => t.Dispose());
            m_answers.Clear();
        }

        public T Get<T>(string name)
        {
            return (T)Field(form, name);
        }

        static object Field(object owner, string name)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared on a base class. The dialogs' inner fields are found the same way.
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

        //点击按钮, 菜单项或面板; 之前准备的回答都要用上, 否则对话框没有弹出.
        //hidden: 设计中隐藏的按钮, 直接引发其 Click
        public void Click(string name, bool hidden = false)
        {
            object item = Field(form, name);
            // PerformClick raises Click only when the button can be selected, so hidden buttons go
            // through OnClick, as panels do.
            if (item is Button && !hidden)
                ((Button)item).PerformClick();
            else if (item is ToolStripItem)
                ((ToolStripItem)item).PerformClick();
            else
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { EventArgs.Empty });
            // A dialog shown during the click runs its own message loop, so the timers answer it
            // before the click returns. Anything still queued means a dialog never appeared.
            Assert.Empty(m_answers);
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
                // First throws when a name is missing, so a wrong path fails the test. For
                // example, "灯具/吊灯" takes the root 灯具 and then its child 吊灯.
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

        //准备好而还没用上的回答
        static System.Collections.Generic.List<Timer> m_answers = new System.Collections.Generic.List<Timer>();

        //弹出的模态窗口出现并就绪后交给 fill 回答
        public static void Answer(Action<Form> fill, Func<Form, bool> ready = null)
        {
            Timer timer = new Timer();
            m_answers.Add(timer);
            timer.Interval = 100;
            // ++seen runs only when a dialog exists and is ready, so fill waits for the third such
            // tick, about 300 ms after the dialog becomes ready.
            int seen = 0;
            timer.Tick += (s, e) =>
            {
                // The last visible modal form is the innermost dialog, such as the file dialog
                // opened from the model dialog.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || (ready != null && !ready(dialog)) || ++seen < 3)
                    return;
                timer.Stop();
                timer.Dispose();
                // Removed before fill runs, so answers that fill queues itself stay listed until
                // they are used.
                m_answers.Remove(timer);
                fill(dialog);
            };
            timer.Start();
        }

        //FormName 或 FormModel: 填写各文本框后确定
        public static void AnswerForm(params string[] boxesAndTexts)
        {
            Answer(dialog =>
            {
                // Arguments come in pairs: a box name, then its text.
                for (int i = 0; i < boxesAndTexts.Length; i += 2)
                    ((TextBox)dialog.Controls.Find(boxesAndTexts[i], true)[0]).Text = boxesAndTexts[i + 1];
                ((Button)dialog.Controls.Find("buttonOK", true)[0]).PerformClick();
            });
        }

        //文件对话框: 先输入目录进入, 再输入文件打开; 每步都等目录读完 (读目录时点击, Mono 的对话框会卡住).
        //Mono 在 "c:\\" 这样不存在的初始目录下改用桌面, 桌面目录不存在时直接打开会报错
        public static void AnswerFile(string path)
        {
            Func<Form, bool> ready = dialog =>
            {
                // The dialog is ready once its directory-reading worker thread, reached through
                // internal fields, is absent or has finished.
                System.Threading.Thread worker = (System.Threading.Thread)Field(Field(Field(dialog, "owner"), "vfs"), "worker");
                return worker == null || !worker.IsAlive;
            };
            Action<Form, string> open = (dialog, text) =>
            {
                object owner = Field(dialog, "owner");
                ((ComboBox)Field(owner, "fileNameComboBox")).Text = text;
                ((Button)Field(owner, "openSaveButton")).PerformClick();
            };
            Answer(dialog =>
            {
                // The second answer is queued before the folder is opened. It waits on the same
                // dialog until that folder is read, then types the full path.
                Answer(same => open(same, path), ready);
                open(dialog, Path.GetDirectoryName(path));
            }, ready);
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

        //消息框: 记下内容后确定
        public static void AnswerMessage(Action<string> read)
        {
            Answer(dialog =>
            {
                read((string)Field(dialog, "msgbox_text"));
                ((Button[])Field(dialog, "buttons"))[0].PerformClick();
            });
        }

        //一张小图片
        public static void Picture(string path)
        {
            // Creates the folder first, then writes a blank 8 by 8 bitmap: png when the path ends
            // in .png, otherwise jpeg, including for names ending in .dwg.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Bitmap bitmap = new Bitmap(8, 8))
            {
                bitmap.Save(path, path.EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
            }
        }
    }
}
