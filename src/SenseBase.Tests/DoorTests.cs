/*
 * Covers the door and window tab, where each entry is a picture and drawing pair under product/dwg
 * whose sizes live in the system settings reached through Scense.getsysteminfo. Tests either plant
 * files and sizes directly or add an entry through the file dialogs. They then restart the window
 * so it lists the folder again, and check listing, editing, the naming rule and deletion, which
 * moves the files to product/back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ScenseBase.Tests
{
    //门窗设置
    public class DoorTests
    {
        //product/dwg 下的门窗文件及其尺寸
        static void Door(string name, float width)
        {
            // The drawing's content is the entry's name, so after deletion the moved copy can be
            // identified by reading it.
            Ui.Picture(Ui.App + "/product/dwg/" + name + ".jpg");
            File.WriteAllText(Ui.App + "/product/dwg/" + name + ".dwg", name);
            systeminfo sys = new Scense().getsysteminfo();
            BuildStruoct s = new BuildStruoct();
            s.m_name = name;
            // The window shows these as width, thickness (m_heigth), height (m_length) and ground
            // height, in that order, as the size checks below confirm with 900, 120, 2100 and 0.
            s.m_witdth = width;
            s.m_heigth = 120;
            s.m_length = 2100;
            s.m_groundheigth = 0;
            sys.AddBuildStruoct(s);
            // Callers restart the window after this, so it reads the saved sizes.
            sys.save();
        }

        static string[] Sizes(Ui ui)
        {
            return new[] { "textBoxdoorwidth", "textBoxdoorthickness", "textBoxdoorheight", "textBoxGroundHeigth" }.Select(ui.Text).ToArray();
        }

        [Fact]
        public void ListsDoorsAndShowsSizesOfTheSelectedOne()
        {
            using (Ui ui = new Ui())
            {
                Door("木门", 900);
                // This window has a picture and an empty drawing but no stored sizes.
                Ui.Picture(Ui.App + "/product/dwg/铝窗.jpg");
                File.WriteAllText(Ui.App + "/product/dwg/铝窗.dwg", "");
                ui.Start();
                ui.Tab(1);
                Assert.Equal(new[] { "木门", "铝窗" }, Ui.Texts(ui.Get<TreeView>("treeViewdoor").Nodes).OrderBy(n => n));
                ui.Select("treeViewdoor", "木门");
                Assert.Equal(new[] { "900", "120", "2100", "0" }, Sizes(ui));
                //没有尺寸的门窗: 不留上一个的离地高度, 修改后有了尺寸
                ui.Select("treeViewdoor", "铝窗");
                // Selecting it after 木门 must blank all four boxes rather than keep 木门's ground
                // height of 0.
                Assert.Equal(new[] { "", "", "", "" }, Sizes(ui));
                ui.Text("textBoxdoorwidth", "1200");
                ui.Text("textBoxdoorthickness", "90");
                ui.Text("textBoxdoorheight", "1500");
                ui.Text("textBoxGroundHeigth", "900");
                ui.Click("buttondoorset");
                // Setting sizes for an entry that had none creates its stored record.
                Assert.Equal(900, new Scense().getsysteminfo().getStructSize("铝窗").m_groundheigth);
            }
        }

        [Fact]
        public void ChangesSizesSavedButNotWithNonNumericWidth()
        {
            using (Ui ui = new Ui())
            {
                Door("木门", 900);
                ui.Start();
                ui.Tab(1);
                ui.Select("treeViewdoor", "木门");
                // With a non-numeric width the whole change is refused, so the stored height stays
                // 2100 although 1800 was typed.
                ui.Text("textBoxdoorwidth", "宽");
                ui.Text("textBoxdoorheight", "1800");
                ui.Click("buttondoorset");
                Assert.Equal(2100, new Scense().getsysteminfo().getStructSize("木门").m_length);

                // The boxes keep their text, so this second set saves width 800 and ground height
                // 900 together with the earlier 1800, as read back after the restart.
                ui.Text("textBoxdoorwidth", "800");
                ui.Text("textBoxGroundHeigth", "900");
                ui.Click("buttondoorset");
                ui.Start();
                ui.Tab(1);
                ui.Select("treeViewdoor", "木门");
                Assert.Equal(new[] { "800", "120", "1800", "900" }, Sizes(ui));
            }
        }

        //从文件对话框选 dwg 和 jpg, 填写尺寸后添加推拉门
        static void AddDoor(Ui ui)
        {
            // The source files sit outside product/dwg, and adding copies them there under the new
            // name.
            Ui.Picture(Ui.App + "/product/files/a.jpg");
            File.WriteAllText(Ui.App + "/product/files/a.dwg", "dwg");
            ui.Tab(1);
            ui.Text("textBoxnewdoorname", "推拉门");
            // Each file answer is queued just before the button that opens that dialog, since
            // Click asserts that every queued answer was used.
            Ui.AnswerFile(Ui.App + "/product/files/a.dwg");
            ui.Click("buttonnewdoordwgfind");
            Ui.AnswerFile(Ui.App + "/product/files/a.jpg");
            ui.Click("buttonnewdoorjpgfind");
            ui.Text("textBoxnewdoorwidth", "1500");
            ui.Text("textBoxnewdoorthickness", "100");
            ui.Text("textBoxnewdoorheight", "2000");
            ui.Text("textBoxtextBoxGroundHeigth2", "0");
            ui.Click("buttonnewdooradd");
        }

        [Fact]
        public void AddsDoorFromDwgAndJpgSaved()
        {
            using (Ui ui = new Ui())
            {
                AddDoor(ui);
                // The copied drawing keeps the source content "dwg".
                Assert.Equal("dwg", File.ReadAllText(Ui.App + "/product/dwg/推拉门.dwg"));
                Assert.True(File.Exists(Ui.App + "/product/dwg/推拉门.jpg"));

                ui.Start();
                ui.Tab(1);
                ui.Select("treeViewdoor", "推拉门");
                Assert.Equal(new[] { "1500", "100", "2000", "0" }, Sizes(ui));
            }
        }

        //发布时没有 product/dwg: 第一个添加的门窗不重启也能显示并修改尺寸
        [Fact]
        public void DoorAddedWithoutDwgFolderShowsAndChangesItsSizes()
        {
            using (Ui ui = new Ui())
            {
                // The Ui constructor removed product/dwg, so this add starts without that folder,
                // and the sizes must show at once without a restart.
                AddDoor(ui);
                Assert.Equal(new[] { "1500", "100", "2000", "0" }, Sizes(ui));
                ui.Text("textBoxdoorheight", "2200");
                ui.Click("buttondoorset");
                Assert.Equal(2200, new Scense().getsysteminfo().getStructSize("推拉门").m_length);
            }
        }

        [Fact]
        public void RefusesNameNotEndingInDoorWindowOrBalcony()
        {
            using (Ui ui = new Ui())
            {
                ui.Tab(1);
                ui.Text("textBoxnewdoorname", "柜子");
                // Captures the message box text so the refusal can be checked.
                string message = null;
                Ui.AnswerMessage(text => message = text);
                ui.Click("buttonnewdooradd");
                Assert.Equal("名称请以“门”“窗”或“阳台”结尾", message);
                Assert.Empty(ui.Get<TreeView>("treeViewdoor").Nodes);
            }
        }

        [Fact]
        public void DeletesDoorMovingItsFilesToBack()
        {
            using (Ui ui = new Ui())
            {
                Door("木门", 900);
                Door("铝窗", 1200);
                ui.Start();
                ui.Tab(1);
                ui.Select("treeViewdoor", "木门");
                ui.Click("buttondoordel");
                // The picture is gone from product/dwg, and the drawing is found in product/back
                // by its content.
                Assert.False(File.Exists(Ui.App + "/product/dwg/木门.jpg"));
                Assert.Equal("木门", File.ReadAllText(Ui.App + "/product/back/木门.dwg"));

                ui.Start();
                // After the restart only 铝窗 is listed, and 木门's stored sizes are gone.
                Assert.Equal(new[] { "铝窗" }, Ui.Texts(ui.Get<TreeView>("treeViewdoor").Nodes));
                Assert.Null(new Scense().getsysteminfo().getStructSize("木门"));
            }
        }
    }
}
