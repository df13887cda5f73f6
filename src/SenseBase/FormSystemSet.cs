/*
 * Edits the drawing system's settings on four tabs and writes them to a database through
 * ConnAccess and ImageCom, to files under the application folder, and to the systeminfo object
 * reached through m_systemset.getscene(). The furniture tab builds a three-level category tree
 * from database rows, and selecting a node lays out thumbnails whose clicks load an editor. The
 * door tab pairs jpg/dwg files in product/dwg with BuildStruoct size entries. The style tab edits
 * house styles, the two shared wall styles and per-house colour styles, and the basic tab edits
 * grid, scene, scale and server fields. Load fills all four tabs in order, and several AfterSelect
 * and Click handlers are attached there at runtime rather than in the designer.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using CXMTDBSQL;

namespace ScenseBase
{
    public partial class FormSystemSet : Form
    {
        /// <summary>
        /// Gives access to the scene, and through it to the app path and the systeminfo that most
        /// handlers read and write; assigned once in the constructor.
        /// </summary>
        SystemSet m_systemset = null; 
        /// <summary>
        /// PartsID string of the thumbnail last left-clicked; an empty string means no part is
        /// chosen, and it is cleared whenever the tree selection changes or a part is deleted.
        /// </summary>
        string m_selectmodelId = "";
        /// <summary>
        /// Remembered only so the next thumbnail click can remove the highlight border from the
        /// previous one.
        /// </summary>
        PictureBox m_lastpicturebox = null;
        public FormSystemSet(SystemSet systemset)
        {
            // Stored before InitializeComponent so that the Load handler and the tree events it
            // triggers can already reach the scene.
            m_systemset = systemset;
            InitializeComponent();
        }
        //页面改变
        private void tabControlSystemSet_Selected(object sender, TabControlEventArgs e)
        {
            // Tab order in the designer is furniture, doors, styles, basic, so index 1 is the door
            // tab and index 2 the style tab; selecting the first node raises AfterSelect, which
            // fills that tab's editors.
            if (e.TabPageIndex == 1)
            {
                // An empty tree has no first node, so the selection is left as it is.
                if (treeViewdoor.Nodes.Count != 0)
                {
                    treeViewdoor.SelectedNode = treeViewdoor.Nodes[0];
                }
            }
            if (e.TabPageIndex == 2)
            {
                if (treeViewstyle.Nodes.Count != 0)
                {
                    treeViewstyle.SelectedNode = treeViewstyle.Nodes[0];
                }
            }
        }

        //节点绑定
        private void BindTreeView()
        {
            // Builds a three-level tree: master types as roots, subtypes with ParentID -1 under
            // them, and subtypes whose ParentID is a second-level PSTypeID under those; each
            // node's Name holds its database ID and later handlers pass it to Convert.ToInt32.
            ConnAccess sqldata = new ConnAccess();
            // Master types with an empty PMTypeMemo are left out, and the memo column sets the
            // order of the roots.
            DataSet ds1 = sqldata.Query("select * from TablePartsMasterType where PMTypeMemo<>''  order by PMTypeMemo");
            DataSet ds2 = sqldata.Query("select * from TablePartsSubType");
            // First and First_node record the first root actually added, so skipped rows do not
            // become the initial selection.
            bool First = true;
            TreeNode First_node = new TreeNode();
            if (ds1.Tables.Count > 0)
            {
                DataTable dt = ds1.Tables[0];
                // The tree is cleared only when the query returned a table, so a failed query
                // leaves any existing nodes in place.
                treeViewModel.Nodes.Clear();
                foreach (DataRow dr in dt.Rows)
                {
                    TreeNode node = new TreeNode();
                    // The "门" master type is skipped here; doors and windows are listed on the
                    // door tab from files instead.
                    if (dr["PMTypeName"].ToString() == "门")
                    {
                        continue;
                    }

                    // Text is what the user sees and what showPictures filters on; Name is the ID
                    // used for database calls.
                    node.Text = dr["PMTypeName"].ToString();
                    node.Name = dr["PMTypeID"].ToString();
                    treeViewModel.Nodes.Add(node);
                    if (First)
                    {
                        First_node = node;
                        First = false;
                    }
                    if (ds2.Tables.Count > 0)
                    {
                        // The filter is built from the root's ID, for example Name "3" gives
                        // "PMTypeID=3 and ParentID=-1", which picks that type's top-level
                        // subtypes.
                        DataRow[] Firstdata = ds2.Tables[0].Select("PMTypeID=" + node.Name + " and ParentID=-1");
                        foreach (DataRow dr2 in Firstdata)
                        {
                            TreeNode node2 = new TreeNode();
                            node2.Text = dr2["PSTypeName"].ToString();
                            node2.Name = dr2["PSTypeID"].ToString();
                            node.Nodes.Add(node2);
                            // Finds children of the second-level node, for example PSTypeID 12
                            // gives "ParentID=12 and ParentID>-1".
                            DataRow[] seconddata = ds2.Tables[0].Select("ParentID=" + node2.Name + " and ParentID>-1");
                            foreach (DataRow dr3 in seconddata)
                            {
                                TreeNode node3 = new TreeNode();
                                node3.Text = dr3["PSTypeName"].ToString();
                                node3.Name = dr3["PSTypeID"].ToString();
                                node2.Nodes.Add(node3);
                            }
                        }
                    }
                }
            }
            // Setting the selection raises treeViewModel_AfterSelect, so the first root's
            // thumbnails are shown as soon as the form loads.
            treeViewModel.SelectedNode = First_node;
            First_node.Expand();
        }
        private void FormSystemSet_Load(object sender, EventArgs e)
        {
            // The model tree is filled first; doorinit and styleinit then attach the handlers that
            // later tab switches depend on before their trees are filled, and standardinit copies
            // the basic settings into the controls.
            BindTreeView();
            doorinit();
            styleinit();
            standardinit();
        }

        private void treeViewModel_MouseDown(object sender, MouseEventArgs e)
        {
        }

        //添加一级节点
        private void ToolStripMenuItemAddNode1_Click(object sender, EventArgs e)
        {
            // FormName returns the typed text in m_Nodename; an empty name ends the handler
            // without touching the database.
            FormName frmName = new FormName();
            if (frmName.ShowDialog() == DialogResult.OK)
            {
                if (frmName.m_Nodename == "")
                    return;

                TreeNode node = new TreeNode();
                node.Text = frmName.m_Nodename;
                // AddRootNode's return value becomes the node's Name, so later edits and deletes
                // of this node send that ID back to ImageCom.
                node.Name = ImageCom.AddRootNode(frmName.m_Nodename).ToString();
                treeViewModel.Nodes.Add(node);
            }

        }
        //添加二级节点
        private void ToolStripMenuItemAddNode2_Click(object sender, EventArgs e)
        {
            // A second-level node needs a parent, so nothing happens without a selection.
            if (treeViewModel.SelectedNode == null)
                return;
            FormName frmName = new FormName();
            if (frmName.ShowDialog() == DialogResult.OK)
            {
                // Only roots may receive children here; with a deeper node selected, the dialog
                // still opens but its result is dropped.
                if (treeViewModel.SelectedNode.Parent == null && treeViewModel.SelectedNode != null)
                {

                    if (frmName.m_Nodename == "")
                        return;

                    TreeNode node = new TreeNode();
                    node.Text = frmName.m_Nodename;
                    // The parent's database ID is read back from the selected root's Name.
                    node.Name = ImageCom.AddSecondNode(frmName.m_Nodename, Convert.ToInt32(treeViewModel.SelectedNode.Name)).ToString();
                    treeViewModel.SelectedNode.Nodes.Add(node);
                }
            }
        }
        //添加图片
        private void ToolStripMenuItemAddModel_Click(object sender, EventArgs e)
        {
            // Parts are attached to the selected node, so a selection is required before the
            // dialog opens.
            if (treeViewModel.SelectedNode == null)
                return;

            // FormModel gets the scene and returns file name, model name and spec, which are
            // passed on to ImageCom.AddModel.
            FormModel form = new FormModel();
            form.setscene(m_systemset.getscene());
            if (form.ShowDialog() == DialogResult.OK)
            {
                // A part is added only when the selected node is second level (its parent is a
                // root); for other levels the dialog result is dropped.
                if (treeViewModel.SelectedNode.Parent != null && treeViewModel.SelectedNode.Parent.Parent == null && treeViewModel.SelectedNode != null)
                {
                    ImageCom.AddModel(Convert.ToInt32(treeViewModel.SelectedNode.Name), form.m_filename, form.m_modelname, form.m_spec);
                    // Reloads the thumbnails so the new part appears at once.
                    showPictures();
                }
            }
        }
        //修改节点信息
        private void ToolStripMenuItemModifyNode_Click(object sender, EventArgs e)
        {
            // Roots and second-level nodes are renamed through different ImageCom calls;
            // third-level nodes fall through both branches and keep their name.
            FormName frmName = new FormName();
            if (frmName.ShowDialog() == DialogResult.OK)
            {
                if (frmName.m_Nodename == "")
                    return;

                if (treeViewModel.SelectedNode.Parent == null)
                {
                    ImageCom.modifyRootNode(Convert.ToInt32(treeViewModel.SelectedNode.Name), frmName.m_Nodename);
                    // The display text is changed only after the database call returns, so a
                    // thrown error leaves the tree unchanged.
                    treeViewModel.SelectedNode.Text = frmName.m_Nodename;
                }
                else if (treeViewModel.SelectedNode.Parent != null && treeViewModel.SelectedNode.Parent.Parent == null)
                {
                    ImageCom.modifySecondNode(Convert.ToInt32(treeViewModel.SelectedNode.Name), frmName.m_Nodename);
                    treeViewModel.SelectedNode.Text = frmName.m_Nodename;
                }
            }
        }
        //删除节点
        private void ToolStripMenuItemDel_Click(object sender, EventArgs e)
        {
            // Only roots and second-level nodes can be deleted; for a third-level node neither
            // branch runs.
            if (treeViewModel.SelectedNode == null)
                return;
            //一级节点
            if (treeViewModel.SelectedNode.Parent == null)
            {
                // The database row goes first, then the tree node, so a failing call leaves the
                // tree as it was.
                ImageCom.delRootNode(Convert.ToInt32(treeViewModel.SelectedNode.Name));
                treeViewModel.Nodes.Remove(treeViewModel.SelectedNode);
                // After the removal, any remaining selection is moved to the first root.
                if (treeViewModel.SelectedNode != null)
                {
                    treeViewModel.SelectedNode = treeViewModel.Nodes[0];
                }

            }
            //二级节点
            else if (treeViewModel.SelectedNode.Parent != null && treeViewModel.SelectedNode.Parent.Parent == null)
            {
                ImageCom.delSecondNode(Convert.ToInt32(treeViewModel.SelectedNode.Name));
                // The parent is saved first because a removed node's Parent becomes null, and
                // selecting the parent afterwards reloads its thumbnails through AfterSelect.
                TreeNode t_parent = treeViewModel.SelectedNode.Parent;
                treeViewModel.SelectedNode.Parent.Nodes.Remove(treeViewModel.SelectedNode);
                treeViewModel.SelectedNode = t_parent;
            }
        }

        //图片更换
        private void buttonpicchange_Click(object sender, EventArgs e)
        {
            
            // Opens in the scene's product/xjpg folder; nothing is copied or saved here, the
            // choice only reaches the database when the save button calls ImageCom.modifyModel.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = m_systemset.getscene().getAppPath() + @"/product/xjpg"; 
            openFileDialog1.Filter = "JPG文件|*.jpg|PNG文件|*.png|所有文件|*.*";
            openFileDialog1.RestoreDirectory = false;
            if (openFileDialog1.ShowDialog() == DialogResult.OK )
            {
                // Only the bare name is kept, for example ...\xjpg\chair01.png becomes "chair01",
                // matching how showPictures looks up files by PartsNumber plus extension.
                textBoxFileName.Text = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
            }

        }

        
        //删除模座
        private void buttonDel_Click(object sender, EventArgs e)
        {
            // With no thumbnail chosen, m_selectmodelId is empty, Convert.ToInt32 throws, and the
            // empty catch leaves the form unchanged.
            try
            {
                ImageCom.delmodel(Convert.ToInt32(m_selectmodelId));
                m_selectmodelId = "";
                // The thumbnails are rebuilt and the editor fields emptied because the deleted
                // part can no longer be selected.
                showPictures();
                textBoxmodelgao.Text = "";
                textBoxmodelkuan.Text = "";
                textBoxmodelchang.Text = "";
                textBoxmodelname.Text = "";
                textBoxFileName.Text = "";
                m_selectmodelId = "";
            }
            catch
            {
            }
        }

        //模座修改
        private void buttonModify_Click(object sender, EventArgs e)
        {
            // Length, width and height must all parse as numbers; any failure returns without a
            // message.
            if (!cal.isfloat(textBoxmodelchang.Text) )
                return;
            if (!cal.isfloat(textBoxmodelkuan.Text) )
                return;
            if (!cal.isfloat(textBoxmodelgao.Text) )
                return;
            try
            {
                // Builds the spec as length*width*height, for example 120*60*75, the same format
                // pc_MouseDown splits on '*'.
                string sizestring = textBoxmodelchang.Text + "*" + textBoxmodelkuan.Text + "*" + textBoxmodelgao.Text;
                // An empty or non-numeric selected ID makes Convert.ToInt32 throw, which is caught
                // below and shown to the user.
                ImageCom.modifyModel(Convert.ToInt32(m_selectmodelId),
                                     textBoxFileName.Text,
                                     textBoxmodelname.Text,
                                     sizestring);
                showPictures();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK);
            }
        }

        //家具节点改变调用 显示图片
        private void treeViewModel_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A new category means the previously chosen part is gone, so the editor fields and
            // the selected ID are cleared with the refresh.
            showPictures();
            textBoxmodelgao.Text = "";
            textBoxmodelkuan.Text = "";
            textBoxmodelchang.Text = "";
            textBoxmodelname.Text = "";
            textBoxFileName.Text = "";
            m_selectmodelId = "";
        }

        //显示图片
        private void showPictures()
        {
            // Picks the rows for the selected node, replaces all panel children with an 80x60
            // thumbnail plus name label for each part that has both a preview image and a model
            // file, and lays them out column by column.
            if (treeViewModel.SelectedNode != null)
            {
                // The node text is saved on each PictureBox's Tag further below.
                string filelx = treeViewModel.SelectedNode.Text;
                //查询
                ConnAccess sqldata = new ConnAccess();
                DataSet ds;
                DataRow[] drs;
                // A root node shows every part of its master type, filtered in memory by
                // PMTypeName.
                if (treeViewModel.SelectedNode.Parent == null)
                {
                    ds = sqldata.Query("select * from TableParts_View");
                    // Single quotes are doubled for DataTable filter syntax, for example O'Neil
                    // becomes 'O''Neil'.
                    drs = ds.Tables[0].Select("PMTypeName='" + treeViewModel.SelectedNode.Text.Replace("'", "''") + "'");
                }
                else
                {
                    // Under the node named "家具" the query returns parts of all subtypes whose
                    // ParentID is the selected node's ID, that is its child categories, and "1=1"
                    // keeps every returned row.
                    if (treeViewModel.SelectedNode.Parent.Text == "家具")
                    {
                        ds = sqldata.Query("select * from TableParts_View where PSTypeID in (select PSTypeID  from TablePartsSubType where ParentID=" + treeViewModel.SelectedNode.Name + ")");
                        drs = ds.Tables[0].Select("1=1");
                    }
                    else
                    {
                        // Other nodes are matched by subtype name against the whole view.
                        ds = sqldata.Query("select * from TableParts_View ");
                        drs = ds.Tables[0].Select("PSTypeName='" + treeViewModel.SelectedNode.Text.Replace("'", "''") + "'");
                    }
                }
                if (ds.Tables.Count > 0)
                {
                    // Thumbnails are read from the executable's folder, product/xjpg, named by
                    // PartsNumber.
                    string t_filepath = Application.StartupPath + @"/product/xjpg/";
                    //释放旧的图片和控件, 解除对图片文件的占用
                    foreach (Control c in panelModelimg.Controls.Cast<Control>().ToList())
                    {
                        // ToList copies the control list so that disposing each control, which
                        // takes it off the panel, does not disturb the loop.
                        if (c is PictureBox && ((PictureBox)c).Image != null)
                            ((PictureBox)c).Image.Dispose();
                        c.Dispose();
                    }
                    panelModelimg.Controls.Clear();
                    // This first PictureBox only supplies the 80x60 size for the layout
                    // arithmetic; each part gets its own box inside the loop.
                    PictureBox t_pb = new PictureBox();
                    t_pb.Width = 80;
                    t_pb.Height = 60;
                    t_pb.SizeMode = PictureBoxSizeMode.Zoom;
                    int count = 0;
                    // Each slot needs 82 pixels of height, so a 404-pixel panel gives 404 / 82 = 4
                    // items per column; a panel under 82 pixels still gets 1.
                    int everycount = panelModelimg.Height / (t_pb.Height + 22);//每一列可以摆放的个数
                    if (everycount == 0)
                    {
                        everycount = 1;
                    }
                    // Rows are 80 pixels apart: 60 for the image and 20 for the label beneath it.
                    int imgheith = t_pb.Height + 20;
                    for (int i = 0; i < drs.Count(); i++)
                    {
                        DataRow dr = drs[i];
                        t_pb = new PictureBox();
                        t_pb.Width = 80;
                        t_pb.Height = 60;
                        // A .jpg preview is tried first and then a .png; a part with neither is
                        // skipped without taking a layout slot.
                        string t_filename = t_filepath + dr["PartsNumber"].ToString() + ".jpg";
                        if (!File.Exists(t_filename))
                        {
                            t_filename = t_filepath + dr["PartsNumber"].ToString() + ".png";
                            if (!File.Exists(t_filename))
                            {
                                continue;
                            }
                        }
                        // Image.FromFile holds the file open until the image is disposed, which is
                        // why old images are disposed at the start and when a part is skipped
                        // below.
                        Image img = Image.FromFile(t_filename);
                        List<KeyValuePair<string, string>> tags = new List<KeyValuePair<string, string>>();
                        string imgFilePath = "";
                        //dwg路径
                        imgFilePath = Application.StartupPath + @"/product/models/" + dr["PartsNumber"].ToString() + ".dwg";
                        if (!File.Exists(imgFilePath))
                        {
                            //png路径
                            imgFilePath = Application.StartupPath + @"/product/models/" + dr["PartsNumber"].ToString() + ".png";
                            if (!File.Exists(imgFilePath))
                            {
                                //jpg路径
                                imgFilePath = Application.StartupPath + @"/product/maps/" + dr["PartsNumber"].ToString() + ".jpg";
                            }
                        }

                        // Parts with no model file are not shown, and the image loaded above is
                        // released first.
                        if (!File.Exists(imgFilePath))//文件不存在 则继续
                        {
                            img.Dispose();
                            continue;
                        }
                        // The tag order is fixed: 0 path, 1 specs, 2 name, 3 price, 4 PartsID;
                        // pc_MouseDown reads these positions by index.
                        tags.Add(new KeyValuePair<string, string>("imgFilePath", imgFilePath));
                        tags.Add(new KeyValuePair<string, string>("imgSpecs", dr["PartsSpecs"].ToString()));
                        tags.Add(new KeyValuePair<string, string>("imgProName", dr["PartsName"].ToString()));
                        tags.Add(new KeyValuePair<string, string>("imgPrice", dr["PartsPrice"].ToString()));
                        tags.Add(new KeyValuePair<string, string>("PartsID", dr["PartsID"].ToString()));
                        // Part data rides on the Image's Tag, while the PictureBox's own Tag gets
                        // the category text.
                        img.Tag = tags;
                        t_pb.Image = img;
                        t_pb.SizeMode = PictureBoxSizeMode.Zoom;
                        panelModelimg.Controls.Add(t_pb);
                        Label t_lbl = new Label();
                        t_lbl.AutoSize = false;
                        t_lbl.Width = t_pb.Width;
                        t_lbl.Height = 15;
                        t_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        t_lbl.Text = dr["PartsName"].ToString();
                        // The label ends up 60 pixels wide, 20 narrower than the thumbnail above
                        // it.
                        t_lbl.Width = t_pb.Width - 20;
                        // Column is count / everycount and row is count % everycount; with 4 per
                        // column, the sixth shown part (count 5) lands in column 1, row 1 at x =
                        // 1*85+5 = 90, y = 80, and its label at y = 142; column 0 gives x = 5 in
                        // either branch.
                        if (count / everycount == 0)
                        {
                            t_pb.Location = new Point(5, count % everycount * imgheith);
                            t_lbl.Location = new Point(5, count % everycount * imgheith + t_pb.Height + 2);
                        }
                        else
                        {
                            t_pb.Location = new Point(count / everycount * (t_pb.Width + 5) + 5, count % everycount * imgheith);
                            t_lbl.Location = new Point(count / everycount * (t_pb.Width + 5) + 5, count % everycount * imgheith + t_pb.Height + 2);
                        }
                        panelModelimg.Controls.Add(t_lbl);
                        // Count only advances for parts actually placed, so skipped parts leave no
                        // gaps.
                        count++;

                        // Handlers are attached per box; the MouseUp handler has an empty body.
                        t_pb.MouseDown += new MouseEventHandler(pc_MouseDown);
                        t_pb.MouseUp += new MouseEventHandler(pc_MouseUp);
                        t_pb.Tag = filelx;
                    }
                }
            }
        }
        void pc_MouseUp(object sender, MouseEventArgs e)
        {
        }
        //选择图片
        void pc_MouseDown(object sender, MouseEventArgs e)
        {
            // The previous highlight is removed and the clicked box recorded for any mouse button,
            // before the image checks below.
            if (m_lastpicturebox != null)
            {
                m_lastpicturebox.BorderStyle = BorderStyle.None;
            }
            PictureBox c = (PictureBox)sender;
            m_lastpicturebox = c;
            if (c.Image == null)
                return;
            if (c.Image.Tag == null)
                return;

            // Only a left click fills the editor; other buttons just drop the old highlight.
            if (e.Button == MouseButtons.Left)
            {
                c.BorderStyle = BorderStyle.Fixed3D;
                List<KeyValuePair<string, string>> tags = (List<KeyValuePair<string, string>>)c.Image.Tag;
                textBoxmodelchang.Text = "";
                textBoxmodelkuan.Text = "";
                textBoxmodelgao.Text = "";
                // The size boxes are already cleared, so a short tag list leaves them empty and
                // keeps the previous ID, name and file fields.
                if (tags.Count() < 5)
                    return;
                // Specs split on '*', for example "120*60*75" fills length 120, width 60 and
                // height 75, while "120*60" leaves height empty.
                string[] p = tags[1].Value.Split('*');
                if (p.Count() > 0)
                    textBoxmodelchang.Text = p[0];
                if (p.Count() > 1)
                    textBoxmodelkuan.Text = p[1];
                try
                {
                    if (p.Count() > 2)
                        textBoxmodelgao.Text = p[2];
                }
                catch
                {
                }
                // The chosen part's ID, used by the save and delete buttons.
                m_selectmodelId = tags[4].Value;

                // The model path's bare name, for example .../models/A01.dwg gives "A01", goes
                // into the picture-name box that the save button sends as the file name.
                textBoxFileName.Text = Path.GetFileNameWithoutExtension(tags[0].Value);
                
                textBoxmodelname.Text = tags[2].Value;
            }
        }

        //门窗信息初始化
        private void doorinit()
        {
            // Lists every .jpg in the scene's product/dwg folder as a door node; the matching .dwg
            // and size entry share the same base name.
            List<string> doorresources = new List<string>();
            string app = m_systemset.getscene().getAppPath();
            // The handler is attached before the folder check, so it is in place even when no door
            // files exist.
            treeViewdoor.AfterSelect += new TreeViewEventHandler(treeViewdoor_AfterSelect);

            if (Directory.Exists(app + "/product/dwg") == false)
                return;

            string[] allfile = Directory.GetFiles(app + "/product/dwg");
            foreach (string filepath in allfile)
            {
                // EndsWith is case-sensitive here, so files ending in ".JPG" are not listed.
                if (filepath.EndsWith(".jpg"))
                {
                    doorresources.Add(filepath);
                }
            }
            for (int i = 0; i < doorresources.Count; i++)
            {
                TreeNode node = new TreeNode();
                // The name is the text between the last directory separator and the last dot, for
                // example ...\product\dwg\木门.jpg gives "木门".
                int last = doorresources[i].LastIndexOf(Path.DirectorySeparatorChar);
                int lastdot = doorresources[i].LastIndexOf(".");
                string name = doorresources[i].Substring(last + 1, lastdot - last - 1);
                node.Name = name;
                node.Text = name;
                treeViewdoor.Nodes.Add(node);
            }
        }

        //主题节点选择后门信息显示
        void treeViewdoor_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The size entry is looked up by node text; a door without one clears the four boxes.
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            BuildStruoct s = sys.getStructSize(e.Node.Text);
            if (s == null)
            {
                textBoxdoorwidth.Text = "";
                textBoxdoorthickness.Text = "";
                textBoxdoorheight.Text = "";
                textBoxGroundHeigth.Text = "";
            }
            else
            {
                // Field mapping used throughout: width box to m_witdth, thickness box to m_heigth,
                // height box to m_length, ground-height box to m_groundheigth; buttondoorset and
                // buttonnewdooradd write back with the same pairs.
                textBoxdoorwidth.Text = s.m_witdth.ToString();
                textBoxdoorthickness.Text = s.m_heigth.ToString();
                textBoxdoorheight.Text = s.m_length.ToString();
                textBoxGroundHeigth.Text = s.m_groundheigth.ToString();
            }
        }

        //门窗参数设置
        private void buttondoorset_Click(object sender, EventArgs e)
        {
            // All four values must parse, otherwise the handler returns without a message.
            if (treeViewdoor.SelectedNode == null)
                return;
            if (!cal.isfloat(textBoxdoorwidth.Text))
                return;
            if (!cal.isfloat(textBoxdoorthickness.Text))
                return;
            if (!cal.isfloat(textBoxdoorheight.Text))
                return;
            if (!cal.isfloat(textBoxGroundHeigth.Text))
                return;

            systeminfo sys = m_systemset.getscene().getsysteminfo();
            BuildStruoct s = sys.getStructSize(treeViewdoor.SelectedNode.Text);
            //还没有尺寸的门窗: 新建其尺寸
            if (s == null)
            {
                // A door listed from files but with no size entry gets a new one, named after the
                // node, before the values are filled in.
                s = new BuildStruoct();
                s.m_name = treeViewdoor.SelectedNode.Text;
                sys.AddBuildStruoct(s);
            }
            s.m_witdth = float.Parse(textBoxdoorwidth.Text);
            s.m_heigth = float.Parse(textBoxdoorthickness.Text);
            s.m_length = float.Parse(textBoxdoorheight.Text);
            s.m_groundheigth = float.Parse(textBoxGroundHeigth.Text);
            // set() is called on the entry and then save() on systeminfo.
            s.set();
            sys.save();
        }

        //选择添加门窗jpg
        private void buttonnewdoorjpgfind_Click(object sender, EventArgs e)
        {
            // Only the chosen path is recorded; the file is copied when the add button is pressed.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "JPG文件|*.jpg";
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxnewdoorjpgpath.Text = openFileDialog1.FileName;
            }
        }

        //选择添加门窗的dwg
        private void buttonnewdoordwgfind_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "DWG文件|*.dwg";
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxnewdoordwgpath.Text = openFileDialog1.FileName;
            }
        }

        //添加新的门
        private void buttonnewdooradd_Click(object sender, EventArgs e)
        {
            // The name must end in 门, 窗 or 阳台, for example "推拉窗" passes while "推拉" gets the
            // message; the other checks below return silently.
            if (textBoxnewdoorname.Text == "")
                return;
            if (!textBoxnewdoorname.Text.EndsWith("门") && !textBoxnewdoorname.Text.EndsWith("窗") &&  !textBoxnewdoorname.Text.EndsWith("阳台"))
            {
                MessageBox.Show("名称请以“门”“窗”或“阳台”结尾","提示",MessageBoxButtons.OK);
                return;
            }
            // Both source files must exist and all four numbers must parse before anything is
            // changed.
            if (File.Exists(textBoxnewdoordwgpath.Text) == false)
                return;
            if (File.Exists(textBoxnewdoorjpgpath.Text) == false)
                return;
            if (!cal.isfloat(textBoxnewdoorwidth.Text) )
                return;
            if (!cal.isfloat(textBoxnewdoorthickness.Text) )
                return;
            if (!cal.isfloat(textBoxnewdoorheight.Text) )
                return;
            if (!cal.isfloat(textBoxtextBoxGroundHeigth2.Text))
                return;

            // The tree node is added before the files are copied and the entry saved.
            TreeNode node = new TreeNode();
            node.Name = textBoxnewdoorname.Text;
            node.Text = textBoxnewdoorname.Text;
            treeViewdoor.Nodes.Add(node);
            //复制
            if (Directory.Exists(m_systemset.getscene().getAppPath() + "/product/dwg/") == false)
            {
                Directory.CreateDirectory(m_systemset.getscene().getAppPath() + "/product/dwg/");
            }
            // Both files land in product/dwg under the new name, overwriting any existing ones;
            // the .jpg is what doorinit lists on the next load.
            File.Copy(textBoxnewdoordwgpath.Text, m_systemset.getscene().getAppPath() + "/product/dwg/" + textBoxnewdoorname.Text + ".dwg",true);
            File.Copy(textBoxnewdoorjpgpath.Text, m_systemset.getscene().getAppPath() + "/product/dwg/" + textBoxnewdoorname.Text + ".jpg",true);

            // The new size entry uses the same box-to-field mapping as buttondoordel's sibling
            // handlers and is saved right away.
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            BuildStruoct s = new BuildStruoct();
            s.m_name = textBoxnewdoorname.Text;
            s.m_witdth = float.Parse(textBoxnewdoorwidth.Text);
            s.m_heigth = float.Parse(textBoxnewdoorthickness.Text);
            s.m_length = float.Parse(textBoxnewdoorheight.Text);
            s.m_groundheigth = float.Parse(textBoxtextBoxGroundHeigth2.Text);
            sys.AddBuildStruoct(s);
            sys.save();

            // Looking the node up by its Name key and selecting it raises AfterSelect, which
            // reloads the size boxes from the saved entry.
            treeViewdoor.SelectedNode = treeViewdoor.Nodes[textBoxnewdoorname.Text];
            //添加完成清楚数据
            textBoxnewdoorname.Text = "";
            textBoxnewdoordwgpath.Text = "";
            textBoxnewdoorjpgpath.Text = "";
            textBoxnewdoorwidth.Text = "";
            textBoxnewdoorthickness.Text = "";
            textBoxnewdoorheight.Text = "";
        }
        //删除当前门窗信息
        private void buttondoordel_Click(object sender, EventArgs e)
        {
            // The last remaining door cannot be deleted.
            if (treeViewdoor.Nodes.Count == 1)
                return;
            if (treeViewdoor.SelectedNode == null)
                return;
            
            systeminfo sys = m_systemset.getscene().getsysteminfo();

            string dwgpath = m_systemset.getscene().getAppPath() + "/product/dwg/";
            string backpath = m_systemset.getscene().getAppPath() + "/product/back/";
            if (Directory.Exists(backpath) == false)
            {
                Directory.CreateDirectory(backpath);
            }
            // Both files are copied into product/back, overwriting older copies, before being
            // deleted from product/dwg.
            File.Copy(dwgpath + treeViewdoor.SelectedNode.Text + ".jpg", backpath + treeViewdoor.SelectedNode.Text + ".jpg",true);
            File.Copy(dwgpath + treeViewdoor.SelectedNode.Text + ".dwg", backpath + treeViewdoor.SelectedNode.Text + ".dwg",true);
            File.Delete(dwgpath + treeViewdoor.SelectedNode.Text + ".jpg");
            File.Delete(dwgpath + treeViewdoor.SelectedNode.Text + ".dwg");

            textBoxdoorwidth.Text = "";
            textBoxdoorthickness.Text = "";
            textBoxdoorheight.Text = "";
            // The size entry is removed by name, then the node; systeminfo is saved only after the
            // first node is reselected.
            sys.delBuildStruoct(treeViewdoor.SelectedNode.Text);

            treeViewdoor.Nodes.Remove(treeViewdoor.SelectedNode);
            if (treeViewdoor.Nodes[0] != null)
            {
                treeViewdoor.SelectedNode = treeViewdoor.Nodes[0];
            }

            sys.save();
        }
        //-------------------------------------------------
        ////-------------------------------------
        ///样式处理
        //----------------------------------
        //样式初始化
        void styleinit()
        {
            // Lists the house styles by name and wires the style tab's colour panels and trees;
            // the basic tab's colour panels are wired in the designer instead.
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            Dictionary<string, HouseStyle> t_hsd = sys.getHouseStyleList();
            foreach (KeyValuePair<string, HouseStyle > d in t_hsd)
            {
                TreeNode node = new TreeNode();
                node.Text = d.Value.m_name;
                node.Name = d.Value.m_name;
                treeViewstyle.Nodes.Add(node);
            }
            treeViewstyle.AfterSelect += new TreeViewEventHandler(treeViewstyle_AfterSelect);

            panelfillcolor.Click += new EventHandler(panelfillcolor_Click);
            panelbodycolor.Click += new EventHandler(panelbodycolor_Click);
            panellinecolor.Click += new EventHandler(panellinecolor_Click);
            panelinwallcolor.Click += new EventHandler(panelinwallcolor_Click);
            paneloutwallcolor.Click += new EventHandler(paneloutwallcolor_Click);
            panelinwalllinecolor.Click += new EventHandler(panelinwalllinecolor_Click);
            paneloutwalllinecolor.Click += new EventHandler(paneloutwalllinecolor_Click);
            panelcolorstylecolor.Click += new EventHandler(panelcolorstylecolor_Click);
            treeViewcolorstyle.AfterSelect += new TreeViewEventHandler(treeViewcolorstyle_AfterSelect);
        }

        /// <summary>
        /// A colour-style colour needs both a house style and a room entry selected.
        /// </summary>
        void panelcolorstylecolor_Click(object sender, EventArgs e)
        {
            if (treeViewcolorstyle.SelectedNode == null || treeViewstyle.SelectedNode == null)
                return;
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);
            ColorStyle c = h.getColorStyle(treeViewcolorstyle.SelectedNode.Text);
            ColorDialog md = new ColorDialog();
            md.Color = panelcolorstylecolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelcolorstylecolor.BackColor = md.Color;
                // The colour is written into the ColorStyle and set() is called at once, but
                // sys.save() is not called here.
                c.m_Color = panelcolorstylecolor.BackColor;
                c.set();
            }
        }

        //颜色设置---线颜色
        void panellinecolor_Click(object sender, EventArgs e)
        {
            // Only the panel changes here; the colour reaches the house style when buttonstyleOK
            // copies the panels back.
            ColorDialog md = new ColorDialog();
            md.Color = panellinecolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panellinecolor.BackColor = md.Color;
            }
        }

        //颜色设置---body颜色
        void panelbodycolor_Click(object sender, EventArgs e)
        {
            // Stored into m_MouleBodyColr only by buttonstyleOK.
            ColorDialog md = new ColorDialog();
            md.Color = panelbodycolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelbodycolor.BackColor = md.Color;
            }
        }

        //颜色设置---面颜色
        void panelfillcolor_Click(object sender, EventArgs e)
        {
            // Stored into m_MouleFillColor only by buttonstyleOK.
            ColorDialog md = new ColorDialog();
            md.Color = panelfillcolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelfillcolor.BackColor = md.Color;
            }
        }

        //节点选择
        void treeViewstyle_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Loads the selected house style into the basic panels and rebuilds the room colour
            // list.
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            HouseStyle h = sys.getHoueStyle(e.Node.Text);
            panelfillcolor.BackColor = h.m_MouleFillColor;
            panelbodycolor.BackColor = h.m_MouleBodyColr;
            panellinecolor.BackColor = h.m_linecolor;
            textBoxlinewidth.Text = h.m_linewidth.ToString();
            //内墙
            WallStyle w1 = sys.getWallStyleNoClone("内墙");
            textBoxinwalllinewidth.Text = w1.m_linewidth.ToString();
            textBoxinwallwidth.Text = w1.m_Wallwith.ToString();
            panelinwallcolor.BackColor = w1.m_wallcolor;
            panelinwalllinecolor.BackColor = w1.m_linecolor;
            //外墙
            WallStyle w2 = sys.getWallStyleNoClone("外墙");
            textBoxoutwalllinewidth.Text = w2.m_linewidth.ToString();
            textBoxoutwallwidth.Text = w2.m_Wallwith.ToString();
            paneloutwallcolor.BackColor = w2.m_wallcolor;
            paneloutwalllinecolor.BackColor = w2.m_linecolor;
            //图案样式
            treeViewcolorstyle.SelectedNode = null;
            treeViewcolorstyle.Nodes.Clear();
            Dictionary<string, ColorStyle> t_cs = h.getColorStyles();
            foreach (KeyValuePair<string, ColorStyle> d in t_cs)
            {
                TreeNode node = new TreeNode();
                node.Text = d.Value.m_name;
                node.Name = d.Value.m_name;
                treeViewcolorstyle.Nodes.Add(node);
            }
            if (treeViewcolorstyle.Nodes.Count != 0)
            {
                treeViewcolorstyle.SelectedNode = treeViewcolorstyle.Nodes[0];
            }
        }

        //颜色设置---外墙
        void paneloutwallcolor_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = paneloutwallcolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                paneloutwallcolor.BackColor = md.Color;
            }
        }

        //颜色设置---内墙颜色
        void panelinwallcolor_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = panelinwallcolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelinwallcolor.BackColor = md.Color;
            }
        }

        //颜色设置---外墙线颜色
        void paneloutwalllinecolor_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = paneloutwalllinecolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                paneloutwalllinecolor.BackColor = md.Color;
            }
        }

        //颜色设置---内墙线颜色
        void panelinwalllinecolor_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = panelinwalllinecolor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelinwalllinecolor.BackColor = md.Color;
            }
        }

        //图案样式
        void treeViewcolorstyle_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Room entries are looked up inside the currently selected house style.
            if (treeViewstyle.SelectedNode == null)
                return;
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);
            ColorStyle c = h.getColorStyle(e.Node.Text);
            panelcolorstylecolor.BackColor = c.m_Color;
            // A pattern name maps to product/jpg/<name>.jpg; when that file is missing, the
            // pattern box and preview are left unchanged.
            if (c.m_pic != "")
            {
                string picpath = m_systemset.getscene().getAppPath() + "/product/jpg/" + c.m_pic + ".jpg";
                if (File.Exists(picpath))
                {
                    textBoxcolorstylepic.Text = c.m_pic;
                    pictureBoxcolorstyle.SizeMode = PictureBoxSizeMode.StretchImage;
                    // ImageLocation loads the preview from the path, scaled to fill the box.
                    pictureBoxcolorstyle.ImageLocation = picpath;
                }
            }
            else
            {
                textBoxcolorstylepic.Text = "";
                pictureBoxcolorstyle.ImageLocation = "";
                pictureBoxcolorstyle.Image = null;
            }
        }

        //创建新的样式
        void buttonstylenew_Click(object sender, EventArgs e)
        {
            // The new style is a copy of the selected one, so a selection is required.
            if (treeViewstyle.SelectedNode == null)
                return;
            //同名判断
            int count = 0;
            bool ok_i = true;
            while (true)
            {
                // Counts up from 1 until "样式N" matches no node text; with 样式1 and 样式2 present the
                // loop stops at 3, and an empty tree gives 样式1.
                count = count + 1;
                string name = "样式" + count.ToString();

                TreeNodeCollection nodes = treeViewstyle.Nodes;
                foreach (TreeNode n in nodes)
                {
                    if (n.Text == name)
                    {
                        ok_i = false;
                        break;
                    }
                    ok_i = true;
                }
                if (!ok_i)
                { 
                    continue; 
                }
                else
                {
                    break; 
                }
            }

            string new_stylename = "样式" + count.ToString();
            TreeNode node = new TreeNode();
            node.Text = new_stylename;
            node.Name = new_stylename;
            treeViewstyle.Nodes.Add(node);

            //复制

            systeminfo t_systeminfo = m_systemset.getscene().getsysteminfo();
            // The selected style is cloned, renamed and added, then systeminfo is saved.
            HouseStyle t_Hstyle = t_systeminfo.getHoueStyle(treeViewstyle.SelectedNode.Text).Clone();
            t_Hstyle.m_name = new_stylename;
            t_systeminfo.addHouseStyle(t_Hstyle);

            t_systeminfo.save();

            // Selecting the new node raises AfterSelect, which loads the copy into the editors.
            treeViewstyle.SelectedNode = treeViewstyle.Nodes[new_stylename];
        }

        //替换新图片
        void buttoncolorstylepicchange_Click(object sender, EventArgs e)
        {
            // Only a pattern name is stored; the chosen file is not copied, and
            // treeViewcolorstyle_AfterSelect later looks for that name under product/jpg.
            if (treeViewcolorstyle.SelectedNode == null)
                return;
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);

            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "JPG文件|*.jpg";
            openFileDialog1.RestoreDirectory = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                pictureBoxcolorstyle.ImageLocation = openFileDialog1.FileName;

                textBoxcolorstylepic.Text = Path.GetFileNameWithoutExtension(openFileDialog1.FileName);

                ColorStyle c = h.getColorStyle(treeViewcolorstyle.SelectedNode.Text);
                // The name without extension is written to the ColorStyle and set() is called;
                // sys.save() is not called here.
                c.m_pic = textBoxcolorstylepic.Text;
                c.set();
            }
        }

        //保存样式
        void buttonstyleOK_Click(object sender, EventArgs e)
        {
            // All five widths must parse, otherwise nothing is stored.
            if (treeViewstyle.SelectedNode == null)
                return;
            if (!cal.isfloat(textBoxlinewidth.Text))
                return;
            if (!cal.isfloat(textBoxinwallwidth.Text))
                return;
            if (!cal.isfloat(textBoxinwalllinewidth.Text))
                return;
            if (!cal.isfloat(textBoxoutwallwidth.Text))
                return;
            if (!cal.isfloat(textBoxoutwalllinewidth.Text))
                return;

            systeminfo sys = m_systemset.getscene().getsysteminfo();
            HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);
            //基本样式
            h.m_MouleBodyColr = panelbodycolor.BackColor;
            h.m_MouleFillColor = panelfillcolor.BackColor;
            h.m_linecolor = panellinecolor.BackColor;
            h.m_linewidth = float.Parse(textBoxlinewidth.Text);
            h.set();
            //墙体样式
            WallStyle w1 = sys.getWallStyleNoClone("内墙");
            w1.m_Wallwith = float.Parse(textBoxinwallwidth.Text);
            w1.m_linewidth = float.Parse(textBoxinwalllinewidth.Text);
            w1.m_wallcolor = panelinwallcolor.BackColor;
            w1.m_linecolor = panelinwalllinecolor.BackColor;
            w1.set();

            WallStyle w2 = sys.getWallStyleNoClone("外墙");
            w2.m_Wallwith = float.Parse(textBoxoutwallwidth.Text);
            w2.m_linewidth = float.Parse(textBoxoutwalllinewidth.Text);
            w2.m_wallcolor = paneloutwallcolor.BackColor;
            w2.m_linecolor = paneloutwalllinecolor.BackColor;
            w2.set();

            sys.save();
        }

        //删除当前样式
        void buttonstyledel_Click(object sender, EventArgs e)
        {
            // At least one house style is kept.
            if (treeViewstyle.Nodes.Count == 1)
                return;
            if (treeViewstyle.SelectedNode == null)
                return;
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            // The style is removed from systeminfo and saved before the node is taken out of the
            // tree.
            sys.delHouse(treeViewstyle.SelectedNode.Text);
            sys.save();
            treeViewstyle.Nodes.Remove(treeViewstyle.SelectedNode);
            if (treeViewstyle.Nodes[0] != null)
            {
                treeViewstyle.SelectedNode = treeViewstyle.Nodes[0];
            }
        }

        //添加新房间颜色
        private void buttongroundstyleadd_Click(object sender, EventArgs e)
        {
            // The selected room entry is used as the template for the new one, so both selections
            // are required.
            if (treeViewstyle.SelectedNode == null || treeViewcolorstyle.SelectedNode == null)
                return;
            //同名判断
            int count = 0;
            bool ok_i = true;
            while (true)
            {
                // Same name search as for styles: "房间N" with the smallest N not already used as a
                // node text.
                count = count + 1;
                string _name = "房间" + count.ToString();

                TreeNodeCollection nodes = treeViewcolorstyle.Nodes;
                foreach (TreeNode n in nodes)
                {
                    if (n.Text == _name)
                    {
                        ok_i = false;
                        break;
                    }
                    ok_i = true;
                }
                if (!ok_i)
                {
                    continue;
                }
                else
                {
                    break;
                }
            }

            string new_stylename = "房间" + count.ToString();
            TreeNode node = new TreeNode();
            node.Text = new_stylename;
            node.Name = new_stylename;
            treeViewcolorstyle.Nodes.Add(node);
            systeminfo sys = m_systemset.getscene().getsysteminfo();

            HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);
            ColorStyle g = h.getColorStyle(treeViewcolorstyle.SelectedNode.Text).Clone();
            g.m_name = new_stylename;

            // The clone goes into the selected house style; sys.save() is not called in this
            // handler.
            h.addColorStyle(g);

            // Selecting the new node raises AfterSelect to show the cloned colour.
            treeViewcolorstyle.SelectedNode = treeViewcolorstyle.Nodes[new_stylename];
        }

        //删除新房间颜色
        private void buttongroundstyledel_Click(object sender, EventArgs e)
        {
            // At least one room entry is kept, and the deletion is not followed by sys.save()
            // here.
            if (treeViewstyle.SelectedNode == null)
                return;
            if (treeViewcolorstyle.Nodes.Count == 1)
                return;
            if (treeViewcolorstyle.SelectedNode == null)
                return;
            systeminfo sys = m_systemset.getscene().getsysteminfo();
            HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);
            h.delColorStyle(treeViewcolorstyle.SelectedNode.Text);
            treeViewcolorstyle.Nodes.Remove(treeViewcolorstyle.SelectedNode);
            if (treeViewcolorstyle.Nodes[0] != null)
            {
                treeViewcolorstyle.SelectedNode = treeViewcolorstyle.Nodes[0];
            }
        }

        //-------------------------------------------------
        ///--------------------------
        /// 基础设置
        /// --------------------------
        //------------------------------------------

        void standardinit()
        {
            // Copies the grid, frame-style, floor height, background, server and scene values from
            // systeminfo into the basic tab's controls.
            systeminfo sys = m_systemset.getscene().getsysteminfo();

            //网格
            textBoxgridlinewith.Text = sys.Grid.gridlinewith.ToString();
            textBoxGridUint.Text = sys.Grid.GridUint.ToString();
            panelgridcolor1.BackColor = sys.Grid.GridColor1;
            panelgridcolor5.BackColor = sys.Grid.GridColor5;
            panelgridcolor10.BackColor = sys.Grid.GridColor10;


            //全局参数设置
            textBoxlinehousewidth.Text = sys.m_FrameStyle.m_Linehouseswidth.ToString();
            // These frame-style fields sit in a group box that the designer sets invisible.
            textBoxoutlinehousewidth.Text = sys.m_FrameStyle.m_OutLinehouseswidth.ToString();
            textBoxTextLineFont.Text = sys.m_FrameStyle.m_TextLineFont.Name;
            textBoxtextlinefontsize.Text = sys.m_FrameStyle.m_TextLineFont.Size.ToString();
            textBoxTextAreaFont.Text = sys.m_FrameStyle.m_TextAreaFont.Name;
            textBoxtextareafontsize.Text = sys.m_FrameStyle.m_TextAreaFont.Size.ToString();
            textBoxTexthousesFont.Text = sys.m_FrameStyle.m_TexthousesFont.Name;
            textBoxtexthousefontsize.Text = sys.m_FrameStyle.m_TexthousesFont.Size.ToString();
            textBoxTextRoomareaFont.Text = sys.m_FrameStyle.m_TextRoomareaFont.Name;
            textBoxtextroomareafontsize.Text = sys.m_FrameStyle.m_TextRoomareaFont.Size.ToString();
            textBoxTextRoomFont.Text = sys.m_FrameStyle.m_TextRoomFont.Name;
            textBoxtextroomfontsize.Text = sys.m_FrameStyle.m_TextRoomFont.Size.ToString();

            //全局参数设置
            textBoxfloorheigth.Text = sys.m_floorheigth.ToString();
            panelbackColor.BackColor = sys.m_backColor;
            
            textBoxUrl.Text = sys.m_Url;
            
            textBoxFtp.Text = sys.m_Ftp;           
            textBoxusername.Text = sys.m_username;
            textBoxpassword.Text = sys.m_password;

            // Scene size is an integer Size, shown as whole numbers.
            textBoxScenseSizewidth.Text = sys.ScenseSize.Width.ToString();
            textBoxScenseSizeheight.Text = sys.ScenseSize.Height.ToString();
            textBoxscale.Text = sys.scale.ToString();

        }

        /// <summary>
        /// The chosen font goes straight into systeminfo's frame style; it is written to disk only
        /// when the basic tab is saved.
        /// </summary>
        private void buttontextlinefont_Click(object sender, EventArgs e)
        {
            systeminfo sys = this.m_systemset.getscene().getsysteminfo();
            FontDialog fd = new FontDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                sys.m_FrameStyle.m_TextLineFont = fd.Font;
                textBoxTextLineFont.Text = fd.Font.Name;
                textBoxtextlinefontsize.Text = fd.Font.Size.ToString();
            }
        }

        private void buttontextroomfont_Click(object sender, EventArgs e)
        {
            systeminfo sys = this.m_systemset.getscene().getsysteminfo();
            FontDialog fd = new FontDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                sys.m_FrameStyle.m_TextRoomFont = fd.Font;
                textBoxTextRoomFont.Text = fd.Font.Name;
                textBoxtextroomfontsize.Text = fd.Font.Size.ToString();
            }
        }

        private void buttontextroomareafont_Click(object sender, EventArgs e)
        {
            systeminfo sys = this.m_systemset.getscene().getsysteminfo();
            FontDialog fd = new FontDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                sys.m_FrameStyle.m_TextRoomareaFont = fd.Font;
                textBoxTextRoomareaFont.Text = fd.Font.Name;
                textBoxtextroomareafontsize.Text = fd.Font.Size.ToString();
            }
        }

        private void buttontextareafont_Click(object sender, EventArgs e)
        {
            systeminfo sys = this.m_systemset.getscene().getsysteminfo();
            FontDialog fd = new FontDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                sys.m_FrameStyle.m_TextAreaFont = fd.Font;
                textBoxTextAreaFont.Text = fd.Font.Name;
                textBoxtextareafontsize.Text = fd.Font.Size.ToString();
            }
        }

        private void buttontexthousefont_Click(object sender, EventArgs e)
        {
            systeminfo sys = this.m_systemset.getscene().getsysteminfo();
            FontDialog fd = new FontDialog();
            if (fd.ShowDialog() == DialogResult.OK)
            {
                sys.m_FrameStyle.m_TexthousesFont = fd.Font;
                textBoxTexthousesFont.Text = fd.Font.Name;
                textBoxtexthousefontsize.Text = fd.Font.Size.ToString();
            }
        }

        /// <summary>
        /// Eight numeric fields must parse and the user name and password must be non-empty,
        /// otherwise the handler returns without a message.
        /// </summary>
        private void buttonstandardsave_Click(object sender, EventArgs e)
        {
            if (!cal.isfloat(textBoxlinehousewidth.Text))
                return;
            if (!cal.isfloat(textBoxoutlinehousewidth.Text))
                return;
            if (!cal.isfloat(textBoxfloorheigth.Text))
                return;
            if (!cal.isfloat(textBoxScenseSizewidth.Text))
                return;
            if (!cal.isfloat(textBoxScenseSizeheight.Text))
                return;
            if (!cal.isfloat(textBoxscale.Text))
                return;
            if (!cal.isfloat(textBoxgridlinewith.Text))
                return;
            if (!cal.isfloat(textBoxGridUint.Text))
                return;
            if (textBoxusername.Text == "")
                return;
            if (textBoxpassword.Text == "")
                return;

            systeminfo sys = m_systemset.getscene().getsysteminfo();
            sys.m_FrameStyle.m_Linehouseswidth = float.Parse(textBoxlinehousewidth.Text);
            sys.m_FrameStyle.m_OutLinehouseswidth = float.Parse(textBoxoutlinehousewidth.Text);
            sys.m_floorheigth = float.Parse(textBoxfloorheigth.Text);
            sys.m_backColor = panelbackColor.BackColor;
            sys.m_Url = textBoxUrl.Text;
            sys.m_Ftp = textBoxFtp.Text;
            sys.m_username = textBoxusername.Text;
            sys.m_password = textBoxpassword.Text;
            // The scene size is parsed as float and truncated, for example "800.7" becomes 800.
            sys.ScenseSize = new Size((int)float.Parse( textBoxScenseSizewidth.Text),(int)float.Parse( textBoxScenseSizeheight.Text));
            sys.scale = float.Parse(textBoxscale.Text);
            sys.Grid.gridlinewith = float.Parse(textBoxgridlinewith.Text);
            sys.Grid.GridUint = float.Parse(textBoxGridUint.Text);
            sys.Grid.GridColor1 = panelgridcolor1.BackColor;
            sys.Grid.GridColor5 = panelgridcolor5.BackColor;
            sys.Grid.GridColor10 = panelgridcolor10.BackColor;

            // set() then save() persist the values together with any fonts already picked through
            // the font buttons.
            sys.set();
            sys.save();

        }

        /// <summary>
        /// The colour dialogs on this tab only change the panel; buttonstandardsave copies the
        /// panels into systeminfo.
        /// </summary>
        private void panelbackColor_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = panelbackColor.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelbackColor.BackColor = md.Color;
            }
        }

        private void panelgridcolor1_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = panelgridcolor1.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelgridcolor1.BackColor = md.Color;
            }
        }

        private void panelgridcolor5_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = panelgridcolor5.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelgridcolor5.BackColor = md.Color;
            }
        }

        private void panelgridcolor10_Click(object sender, EventArgs e)
        {
            ColorDialog md = new ColorDialog();
            md.Color = panelgridcolor10.BackColor;
            if (md.ShowDialog() == DialogResult.OK)
            {
                panelgridcolor10.BackColor = md.Color;
            }
        }

        //修改节点名称---样式

        void ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The same context menu serves both style trees, so SourceControl tells which tree
                // opened it.
                TreeView treeview = (TreeView)contextMenuStripsetname.SourceControl;
                //修改样式名称
                if (treeview == treeViewstyle)
                {
                    if (treeViewstyle.SelectedNode == null)
                        return;

                    FormName frmName = new FormName();
                    if (frmName.ShowDialog() == DialogResult.OK)
                    {
                        systeminfo sys = m_systemset.getscene().getsysteminfo();
                        HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);
                        // The new name is taken as typed; only the node's Text changes, while its
                        // Name keeps the earlier key used by Nodes[key] lookups.
                        h.m_name = frmName.m_Nodename;
                        h.set();
                        sys.save();
                        treeViewstyle.SelectedNode.Text = frmName.m_Nodename;
                    }
                }
                //修改房间名称
                else if (treeview == treeViewcolorstyle)
                {
                    if (treeViewcolorstyle.SelectedNode == null)
                        return;
                    if (treeViewstyle.SelectedNode == null)
                        return;
                    FormName frmName = new FormName();
                    if (frmName.ShowDialog() == DialogResult.OK)
                    {
                        systeminfo sys = m_systemset.getscene().getsysteminfo();
                        HouseStyle h = sys.getHoueStyle(treeViewstyle.SelectedNode.Text);
                        ColorStyle g = h.getColorStyle(treeViewcolorstyle.SelectedNode.Text);

                        // The room entry is renamed and set(), but sys.save() is not called here.
                        g.m_name = frmName.m_Nodename;
                        g.set();
                        treeViewcolorstyle.SelectedNode.Text = frmName.m_Nodename;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the cast, the dialogs or the style lookups is shown in a
                // message box instead of escaping the handler.
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK);
            }
        }
     }
} 
