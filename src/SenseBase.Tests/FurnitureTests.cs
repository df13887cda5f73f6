/*
 * Covers the furniture tab, whose category tree of up to three levels and whose model records come
 * from the parts database. The database is seeded here through ImageCom and raw SQL on ConnAccess.
 * A model appears in panelModelimg as a picture box plus a name label only when its picture under
 * product/xjpg and a model file under product/models or product/maps both exist. Tests seed rows
 * and files, restart the window, select categories by path, and answer the name or model dialogs
 * behind the menu items. They check results on screen, in TableParts_View, or after another
 * restart.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CXMTDBSQL;
using Xunit;

namespace ScenseBase.Tests
{
    //设置家具
    public class FurnitureTests
    {
        //灯具/吊灯 下的模型 d1, 图片与模型文件齐全, 重启后显示
        static void Lamp(Ui ui)
        {
            // The size string "60*60*80" shows as length, width and height of 60, 60 and 80 once
            // the picture is picked.
            int lamp = ImageCom.AddRootNode("灯具");
            ImageCom.AddModel(ImageCom.AddSecondNode("吊灯", lamp), "d1", "水晶吊灯", "60*60*80");
            Ui.Picture(Ui.App + "/product/xjpg/d1.jpg");
            Ui.Picture(Ui.App + "/product/models/d1.png");
            // Restarts so the window reads the new rows and files. Selecting the second level
            // leaves d1 as the only model on screen.
            ui.Start();
            ui.Select("treeViewModel", "灯具/吊灯");
        }

        static string[] Shown(Ui ui)
        {
            // The label texts are the names of the models currently shown.
            return ui.Get<Panel>("panelModelimg").Controls.OfType<Label>().Select(l => l.Text).ToArray();
        }

        //左键点击图片
        static void Pick(Ui ui)
        {
            // Single throws unless exactly one picture is shown, so callers must have one model in
            // view.
            PictureBox picture = ui.Get<Panel>("panelModelimg").Controls.OfType<PictureBox>().Single();
            // Raises a left mouse-down at (5, 5) through the protected OnMouseDown, as a user's
            // click on the picture would.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(picture, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
        }

        static DataRow Part(string number)
        {
            // Returns null when the part number is absent. The number is put into the query text
            // as is.
            return new ConnAccess().Query("select * from TableParts_View where PartsNumber='" + number + "'").Tables[0].Rows.Cast<DataRow>().SingleOrDefault();
        }

        [Fact]
        public void ListsCategoriesOfThreeLevelsWithoutDoorsOrEmptyMemo()
        {
            using (Ui ui = new Ui())
            {
                int furniture = ImageCom.AddRootNode("家具");
                ImageCom.AddRootNode("灯具");
                int sofa = ImageCom.AddSecondNode("沙发", furniture);
                ConnAccess sqldata = new ConnAccess();
                // Adds three first-level types: 门 and the one with an empty memo are both expected
                // to be left out, while 地板 with memo '0' is expected to be listed.
                sqldata.ExecuteSql("insert into TablePartsMasterType (PMTypeName,PMTypeMemo) values ('门','0'),('无备注',''),('地板','0')");
                // The subtype names 家具 as its first level and 沙发 as its parent, which makes it the
                // third level under 家具/沙发.
                sqldata.ExecuteSql("insert into TablePartsSubType (PSTypeName,PMTypeID,ParentID) values ('布艺沙发'," + furniture + "," + sofa + ")");
                ui.Start();

                TreeView tree = ui.Get<TreeView>("treeViewModel");
                // 地板 is listed first and is also the node selected when the window opens.
                Assert.Equal(new[] { "地板", "家具", "灯具" }, Ui.Texts(tree.Nodes));
                Assert.Equal("地板", tree.SelectedNode.Text);
                Assert.Equal(new[] { "沙发" }, Ui.Texts(tree.Nodes[1].Nodes));
                Assert.Equal(new[] { "布艺沙发" }, Ui.Texts(tree.Nodes[1].Nodes[0].Nodes));
            }
        }

        [Fact]
        public void ShowsModelsOfTheSelectedCategoryOnlyWithPictureAndModelFile()
        {
            using (Ui ui = new Ui())
            {
                int furniture = ImageCom.AddRootNode("家具");
                ConnAccess sqldata = new ConnAccess();
                sqldata.ExecuteSql("insert into TablePartsSubType (PSTypeName,PMTypeID,ParentID) values ('布艺沙发'," + furniture + "," + ImageCom.AddSecondNode("沙发", furniture) + ")");
                // max(PSTypeID) picks up the id of the subtype just inserted, so s1 belongs to the
                // third level.
                ImageCom.AddModel(System.Convert.ToInt32(sqldata.Query("select max(PSTypeID) from TablePartsSubType").Tables[0].Rows[0][0]), "s1", "三人沙发", "200*90*80");
                Ui.Picture(Ui.App + "/product/xjpg/s1.jpg");
                Ui.Picture(Ui.App + "/product/models/s1.dwg");
                int pendant = ImageCom.AddSecondNode("吊灯", ImageCom.AddRootNode("灯具"));
                // d2 pairs a png picture with a file under product/maps. d3 has no model file and
                // d4 has no picture, so only d2 is expected among the lamps.
                ImageCom.AddModel(pendant, "d2", "地图吊灯", "1*1*1");
                Ui.Picture(Ui.App + "/product/xjpg/d2.png");
                Ui.Picture(Ui.App + "/product/maps/d2.jpg");
                ImageCom.AddModel(pendant, "d3", "无模型", "1*1*1");
                Ui.Picture(Ui.App + "/product/xjpg/d3.jpg");
                ImageCom.AddModel(pendant, "d4", "无图片", "1*1*1");
                Ui.Picture(Ui.App + "/product/models/d4.dwg");
                ui.Start();

                //家具下的二级分类显示其三级分类的模型
                ui.Select("treeViewModel", "家具/沙发");
                // Selecting the second level shows the models held by its third-level categories.
                Assert.Equal(new[] { "三人沙发" }, Shown(ui));
                ui.Select("treeViewModel", "家具/沙发/布艺沙发");
                Assert.Equal(new[] { "三人沙发" }, Shown(ui));
                PictureBox old = ui.Get<Panel>("panelModelimg").Controls.OfType<PictureBox>().Single();
                Image image = old.Image;
                ui.Select("treeViewModel", "灯具/吊灯");
                Assert.Equal(new[] { "地图吊灯" }, Shown(ui));
                //换分类后旧的图片和控件已释放
                Assert.True(old.IsDisposed);
                // Reading the size of a disposed GDI+ image throws ArgumentException, which shows
                // that the image itself was released, not only the box.
                Assert.Throws<System.ArgumentException>(() => image.Width);
                ui.Select("treeViewModel", "灯具");
                // Selecting the first level also shows the models below it.
                Assert.Equal(new[] { "地图吊灯" }, Shown(ui));
            }
        }

        [Fact]
        public void PickingAPictureShowsItsSizeNameAndPictureName()
        {
            using (Ui ui = new Ui())
            {
                Lamp(ui);
                Pick(ui);
                Assert.Equal(new[] { "60", "60", "80", "水晶吊灯", "d1" },
                    new[] { "textBoxmodelchang", "textBoxmodelkuan", "textBoxmodelgao", "textBoxmodelname", "textBoxFileName" }.Select(ui.Text));
            }
        }

        [Fact]
        public void AddsFirstLevelCategorySaved()
        {
            using (Ui ui = new Ui())
            {
                // Queued before the menu click, so the name dialog gets 厨具 and is confirmed.
                Ui.AnswerForm("textBoxName", "厨具");
                ui.Click("ToolStripMenuItemAddNode1");
                Assert.Equal(new[] { "厨具" }, Ui.Texts(ui.Get<TreeView>("treeViewModel").Nodes));

                // No save button is involved, yet the restart shows the category, so it was
                // written at once.
                ui.Start();
                Assert.Equal(new[] { "厨具" }, Ui.Texts(ui.Get<TreeView>("treeViewModel").Nodes));
            }
        }

        [Fact]
        public void AddsSecondLevelCategorySaved()
        {
            using (Ui ui = new Ui())
            {
                ImageCom.AddRootNode("灯具");
                ui.Start();
                Ui.AnswerForm("textBoxName", "台灯");
                // No node is selected explicitly, and the new node lands under 灯具, the only root.
                ui.Click("ToolStripMenuItemAddNode2");

                ui.Start();
                Assert.Equal(new[] { "台灯" }, Ui.Texts(ui.Get<TreeView>("treeViewModel").Nodes[0].Nodes));
            }
        }

        [Fact]
        public void AddsModelToSecondLevelCategoryShownAndSaved()
        {
            using (Ui ui = new Ui())
            {
                ImageCom.AddSecondNode("吊灯", ImageCom.AddRootNode("灯具"));
                Ui.Picture(Ui.App + "/product/xjpg/d5.jpg");
                Ui.Picture(Ui.App + "/product/models/d5.dwg");
                ui.Start();
                ui.Select("treeViewModel", "灯具/吊灯");
                // Answers the model dialog by hand. Its find button opens a file dialog whose own
                // message loop runs during that click, so the nested AnswerFile queued just before
                // is used before the four boxes are filled and confirmed.
                Ui.Answer(dialog =>
                {
                    Ui.AnswerFile(Ui.App + "/product/xjpg/d5.jpg");
                    ((Button)dialog.Controls.Find("buttonfind", true)[0]).PerformClick();
                    foreach (string[] box in new[] { new[] { "textBoxmodelname", "新吊灯" }, new[] { "textBoxmodelchang", "50" }, new[] { "textBoxmodelkuan", "40" }, new[] { "textBoxmodelgao", "30" } })
                        ((TextBox)dialog.Controls.Find(box[0], true)[0]).Text = box[1];
                    ((Button)dialog.Controls.Find("buttonOK", true)[0]).PerformClick();
                });
                ui.Click("ToolStripMenuItemAddModel");
                // The new model shows at once because d5's picture and model file both exist.
                Assert.Equal(new[] { "新吊灯" }, Shown(ui));

                ui.Start();
                ui.Select("treeViewModel", "灯具/吊灯");
                Pick(ui);
                // The file name d5 is taken from the picture chosen in the dialog.
                Assert.Equal(new[] { "50", "40", "30", "新吊灯", "d5" },
                    new[] { "textBoxmodelchang", "textBoxmodelkuan", "textBoxmodelgao", "textBoxmodelname", "textBoxFileName" }.Select(ui.Text));
            }
        }

        [Fact]
        public void RenamesFirstAndSecondLevelCategorySaved()
        {
            using (Ui ui = new Ui())
            {
                ImageCom.AddSecondNode("吊灯", ImageCom.AddRootNode("灯具"));
                ui.Start();
                ui.Select("treeViewModel", "灯具");
                Ui.AnswerForm("textBoxName", "照明");
                ui.Click("ToolStripMenuItemModifyNode");
                // Select throws when a name is missing, so finding 照明/吊灯 proves the first rename
                // took effect.
                ui.Select("treeViewModel", "照明/吊灯");
                Ui.AnswerForm("textBoxName", "壁灯");
                ui.Click("ToolStripMenuItemModifyNode");

                ui.Start();
                // This Select is the check: it throws if the renamed path is not found after the
                // restart.
                ui.Select("treeViewModel", "照明/壁灯");
            }
        }

        [Fact]
        public void DeletesCategoryWithItsModelsSaved()
        {
            using (Ui ui = new Ui())
            {
                ImageCom.AddRootNode("家具");
                Lamp(ui);
                // Lamp left 灯具/吊灯 selected, so this deletes only the second level and both roots
                // remain.
                ui.Click("ToolStripMenuItemDel");
                Assert.Equal(new[] { "家具", "灯具" }, Ui.Texts(ui.Get<TreeView>("treeViewModel").Nodes));
                ui.Select("treeViewModel", "灯具");
                ui.Click("ToolStripMenuItemDel");
                // Deleting 灯具 also removes the d1 record held under its second level.
                Assert.Null(Part("d1"));

                ui.Start();
                Assert.Equal(new[] { "家具" }, Ui.Texts(ui.Get<TreeView>("treeViewModel").Nodes));
            }
        }

        [Fact]
        public void ChangesPictureNameFromFileDialog()
        {
            using (Ui ui = new Ui())
            {
                Lamp(ui);
                Pick(ui);
                Ui.Picture(Ui.App + "/product/xjpg/d9.png");
                Ui.AnswerFile(Ui.App + "/product/xjpg/d9.png");
                // button1 opens a file dialog for the picture, and the chosen d9.png shows as d9.
                ui.Click("button1");
                Assert.Equal("d9", ui.Text("textBoxFileName"));
            }
        }

        [Fact]
        public void SavesModelButNotWithNonNumericLength()
        {
            using (Ui ui = new Ui())
            {
                Lamp(ui);
                Pick(ui);
                // The non-numeric length makes the whole modify refused, so the stored name stays
                // 水晶吊灯 although 不存 was typed.
                ui.Text("textBoxmodelchang", "长");
                ui.Text("textBoxmodelname", "不存");
                ui.Click("buttonModify");
                Assert.Equal("水晶吊灯", Part("d1")["PartsName"]);

                // Width 60 and height 80 are kept from the picked model, so only the length and
                // the name change.
                ui.Text("textBoxmodelchang", "70");
                ui.Text("textBoxmodelname", "新名");
                ui.Click("buttonModify");
                ui.Start();
                ui.Select("treeViewModel", "灯具/吊灯");
                Pick(ui);
                Assert.Equal(new[] { "70", "60", "80", "新名" },
                    new[] { "textBoxmodelchang", "textBoxmodelkuan", "textBoxmodelgao", "textBoxmodelname" }.Select(ui.Text));
            }
        }

        [Fact]
        public void DeletesModelSaved()
        {
            using (Ui ui = new Ui())
            {
                Lamp(ui);
                Pick(ui);
                ui.Click("buttonDel");
                // Both the model on screen and its record are gone.
                Assert.Empty(Shown(ui));
                Assert.Null(Part("d1"));
            }
        }
    }
}
