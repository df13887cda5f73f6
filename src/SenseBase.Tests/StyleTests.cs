/*
 * Covers the style tab. Styles sit in treeViewstyle, each with fill, body and line colours, wall
 * widths and its own room list in treeViewcolorstyle. Every room has a colour and an optional
 * pattern picture from product/jpg. Colours are picked by answering the colour dialog before
 * clicking a panel, buttonstyleOK saves, and a restart checks what was kept.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ScenseBase.Tests
{
    //设置样式
    public class StyleTests
    {
        static int Argb(Ui ui, string panel)
        {
            // Compares ARGB integers, so a picked named colour equals the unnamed one read back
            // after a restart.
            return ui.Get<Panel>(panel).BackColor.ToArgb();
        }

        static string[] Rooms(Ui ui)
        {
            return Ui.Texts(ui.Get<TreeView>("treeViewcolorstyle").Nodes);
        }

        //在样式或房间列表上右键, 从菜单修改名称
        static void Rename(Ui ui, string tree, string name)
        {
            TreeView view = ui.Get<TreeView>(tree);
            Point at = view.PointToScreen(new Point(5, 5));
            // Packs the screen point into the message's last argument, with Y in the high 16 bits
            // and X in the low 16 bits. For example, the screen point (300, 200) gives 200 << 16 |
            // 300 = 13107500.
            Message contextmenu = Message.Create(view.Handle, 0x7B, view.Handle, (IntPtr)((at.Y << 16) | at.X));
            // Goes through the protected WndProc, so the tree handles the message as it would a
            // real one before the 修改 item is clicked.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { contextmenu });
            // The name answer is queued after the menu message and before the item click, so that
            // click uses it.
            Ui.AnswerForm("textBoxName", name);
            ui.Click("修改ToolStripMenuItem");
        }

        [Fact]
        public void ListsStylesAndShowsTheSelectedOne()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(2);
                Assert.Equal(new[] { "默认样式" }, Ui.Texts(ui.Get<TreeView>("treeViewstyle").Nodes));
                Assert.Equal(new[] { unchecked((int)0xFFFFFFE0), unchecked((int)0xFFF5DEB3), unchecked((int)0xFF000000) },
                    new[] { "panelfillcolor", "panelbodycolor", "panellinecolor" }.Select(p => Argb(ui, p)));
                Assert.Equal(new[] { "1", "120", "1", "240", "2" },
                    new[] { "textBoxlinewidth", "textBoxinwallwidth", "textBoxinwalllinewidth", "textBoxoutwallwidth", "textBoxoutwalllinewidth" }.Select(ui.Text));
                Assert.Equal(unchecked((int)0xFF696969), Argb(ui, "paneloutwallcolor"));
                Assert.Equal(new[] { "客厅", "卧室" }, Rooms(ui));
                Assert.Equal(unchecked((int)0xFFFFF8DC), Argb(ui, "panelcolorstylecolor"));
            }
        }

        [Fact]
        public void NewStyleIsAnIndependentCopyNamedStyleN()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(2);
                ui.Click("buttonstylenew");
                Assert.Equal("样式1", ui.Get<TreeView>("treeViewstyle").SelectedNode.Text);
                Assert.Equal(new[] { "客厅", "卧室" }, Rooms(ui));
                Ui.AnswerColor(Color.Red);
                // Changes the room colour only in the new style. After the restart the default
                // style still shows its original colour, so the rooms were copied, not shared.
                ui.Click("panelcolorstylecolor");
                ui.Click("buttonstyleOK");

                ui.Start();
                ui.Tab(2);
                Assert.Equal(new[] { "默认样式", "样式1" }, Ui.Texts(ui.Get<TreeView>("treeViewstyle").Nodes));
                // At the restart the first style, 默认样式, is the one shown.
                Assert.Equal(unchecked((int)0xFFFFF8DC), Argb(ui, "panelcolorstylecolor"));
                ui.Select("treeViewstyle", "样式1");
                Assert.Equal(Color.Red.ToArgb(), Argb(ui, "panelcolorstylecolor"));
                // The copy also carries the default style's fill colour.
                Assert.Equal(unchecked((int)0xFFFFFFE0), Argb(ui, "panelfillcolor"));
            }
        }

        [Fact]
        public void SavesStyleSettingsWithPickedColours()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(2);
                Ui.AnswerColor(Color.Blue);
                ui.Click("panelfillcolor");
                Ui.AnswerColor(Color.Green);
                ui.Click("paneloutwalllinecolor");
                ui.Text("textBoxlinewidth", "3");
                ui.Text("textBoxinwallwidth", "100");
                // A single OK saves both picked colours and both typed widths.
                ui.Click("buttonstyleOK");

                ui.Start();
                ui.Tab(2);
                Assert.Equal(Color.Blue.ToArgb(), Argb(ui, "panelfillcolor"));
                Assert.Equal(Color.Green.ToArgb(), Argb(ui, "paneloutwalllinecolor"));
                Assert.Equal(new[] { "3", "100" }, new[] { "textBoxlinewidth", "textBoxinwallwidth" }.Select(ui.Text));
            }
        }

        //在房间不同的两个样式间切换, 各列出自己的房间
        [Fact]
        public void SwitchesBetweenStylesWhoseRoomsDiffer()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(2);
                ui.Click("buttonstylenew");
                ui.Select("treeViewcolorstyle", "卧室");
                // Removes the room from 样式1 only.
                ui.Click("buttongroundstyledel");
                ui.Select("treeViewstyle", "默认样式");
                Assert.Equal(new[] { "客厅", "卧室" }, Rooms(ui));
                ui.Select("treeViewstyle", "样式1");
                Assert.Equal(new[] { "客厅" }, Rooms(ui));
            }
        }

        [Fact]
        public void DeletesStyleButNeverTheLastOne()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(2);
                // With one style left, the delete does nothing.
                ui.Click("buttonstyledel");
                Assert.Single(ui.Get<TreeView>("treeViewstyle").Nodes);
                ui.Click("buttonstylenew");
                ui.Select("treeViewstyle", "默认样式");
                // The deletion is written without buttonstyleOK, and after the restart only 样式1
                // remains.
                ui.Click("buttonstyledel");

                ui.Start();
                Assert.Equal(new[] { "样式1" }, Ui.Texts(ui.Get<TreeView>("treeViewstyle").Nodes));
            }
        }

        [Fact]
        public void AddsRoomNamedRoomNAndDeletesOne()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(2);
                ui.Click("buttongroundstyleadd");
                // Added rooms are numbered, so the first one is 房间1.
                Assert.Equal(new[] { "客厅", "卧室", "房间1" }, Rooms(ui));
                // The colour panel shows the same value it showed at start.
                Assert.Equal(unchecked((int)0xFFFFF8DC), Argb(ui, "panelcolorstylecolor"));
                ui.Select("treeViewcolorstyle", "卧室");
                ui.Click("buttongroundstyledel");
                Assert.Equal(new[] { "客厅", "房间1" }, Rooms(ui));
                ui.Click("buttonstyleOK");

                ui.Start();
                ui.Tab(2);
                Assert.Equal(new[] { "客厅", "房间1" }, Rooms(ui));
            }
        }

        [Fact]
        public void ChangesRoomColourAndPatternWithPreview()
        {
            using (Ui ui = new Ui())
            {
                string pattern = Ui.App + "/product/jpg/木纹.jpg";
                Ui.Picture(pattern);
                ui.Tab(2);
                ui.Select("treeViewcolorstyle", "卧室");
                Ui.AnswerColor(Color.Orange);
                ui.Click("panelcolorstylecolor");
                Ui.AnswerFile(pattern);
                ui.Click("buttoncolorstylepicchange");
                // The box shows the pattern's file name without its extension, while the preview
                // loads the full path.
                Assert.Equal("木纹", ui.Text("textBoxcolorstylepic"));
                Assert.Equal(pattern, ui.Get<PictureBox>("pictureBoxcolorstyle").ImageLocation);
                ui.Click("buttonstyleOK");

                ui.Start();
                ui.Tab(2);
                ui.Select("treeViewcolorstyle", "卧室");
                Assert.Equal(Color.Orange.ToArgb(), Argb(ui, "panelcolorstylecolor"));
                Assert.Equal("木纹", ui.Text("textBoxcolorstylepic"));
                Assert.Equal(pattern, ui.Get<PictureBox>("pictureBoxcolorstyle").ImageLocation);
            }
        }

        //有图案的房间之后选没有图案的, 预览为空
        [Fact]
        public void RoomWithoutPatternClearsThePreview()
        {
            using (Ui ui = new Ui())
            {
                Ui.Picture(Ui.App + "/product/jpg/木纹.jpg");
                systeminfo sys = new Scense().getsysteminfo();
                ColorStyle c = sys.getHoueStyle("默认样式").getColorStyle("卧室");
                // Sets the pattern through the settings objects instead of the window, using the
                // name without extension as the window shows it. set() and save() are called
                // before the restart.
                c.m_pic = "木纹";
                c.set();
                sys.save();
                ui.Start();
                ui.Tab(2);
                ui.Select("treeViewcolorstyle", "卧室");
                //等图案在后台读完
                PictureBox preview = ui.Get<PictureBox>("pictureBoxcolorstyle");
                // The preview loads in the background and shows InitialImage first. This loop
                // waits at most 100 × 50 ms, which is 5 seconds, and pumps messages so the load
                // can finish.
                for (int i = 0; i < 100 && (preview.Image == null || preview.Image == preview.InitialImage); i++)
                {
                    System.Threading.Thread.Sleep(50);
                    Application.DoEvents();
                }
                // 8 is the width of every bitmap Ui.Picture writes.
                Assert.Equal(8, preview.Image.Width);
                ui.Select("treeViewcolorstyle", "客厅");
                // Selecting a room without a pattern leaves no image rather than the previous one.
                Assert.Null(preview.Image);
            }
        }

        [Fact]
        public void RenamesStyleAndRoomFromContextMenu()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(2);
                Rename(ui, "treeViewstyle", "简约");
                ui.Select("treeViewcolorstyle", "客厅");
                // 客厅 is selected first, so the room rename applies to it.
                Rename(ui, "treeViewcolorstyle", "大厅");
                //改名后按新名称找到
                Ui.AnswerColor(Color.Pink);
                // The colour goes to the room under its new name, and after the restart 大厅 shows
                // it.
                ui.Click("panelcolorstylecolor");
                ui.Click("buttonstyleOK");

                ui.Start();
                ui.Tab(2);
                Assert.Equal(new[] { "简约" }, Ui.Texts(ui.Get<TreeView>("treeViewstyle").Nodes));
                Assert.Equal(new[] { "大厅", "卧室" }, Rooms(ui));
                Assert.Equal(Color.Pink.ToArgb(), Argb(ui, "panelcolorstylecolor"));
            }
        }
    }
}
