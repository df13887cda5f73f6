/*
 * Wraps the settings file: the constructor loads the XML document and binds this object to its
 * root element. That fills the base fields, the single GridStyle and FrameStyle children, and the
 * lists of door and window sizes, house styles and wall styles. Add and delete methods change the
 * list and the in-memory document together, and set() rewrites the root attributes and both child
 * styles. Nothing reaches the file until save() is called.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace ScenseBase
{
    //系统设置: 读入设置文件(product/systeminfo.xml), 各对象 set() 写入内存中的文档, save() 存入文件
    public class systeminfo : SetNode
    {
        string m_filename = "";
        XmlDocument m_doc = new XmlDocument();
        List<BuildStruoct> m_structs = new List<BuildStruoct>();
        List<HouseStyle> m_houses = new List<HouseStyle>();
        Dictionary<string, WallStyle> m_walls = new Dictionary<string, WallStyle>();

        public GridStyle Grid = new GridStyle();
        public FrameStyle m_FrameStyle = new FrameStyle();
        public float m_floorheigth;
        public float scale;
        public Color m_backColor;
        public string m_Url = "";
        public string m_Ftp = "";
        public string m_username = "";
        public string m_password = "";
        /// <summary>
        /// Stored as two float attributes, ScenseWidth and ScenseHeight; get() truncates them to
        /// ints.
        /// </summary>
        public Size ScenseSize;

        public systeminfo(string filename)
        {
            m_filename = filename;
            // Load throws if the file is missing or is not well-formed XML, so the constructor
            // fails.
            m_doc.Load(filename);
            // A missing numeric or color attribute reads as an empty string, and float.Parse or
            // int.Parse then throws.
            load(this, m_doc.DocumentElement);
        }

        //门窗尺寸, 没有时为 null
        public BuildStruoct getStructSize(string name)
        {
            return m_structs.Find(s => s.m_name == name);
        }

        //添加门窗尺寸, 同名的被替换
        public void AddBuildStruoct(BuildStruoct s)
        {
            // Example: adding a new "door" while one exists removes the old object and its element
            // first, so the list and the document keep one entry per name.
            delBuildStruoct(s.m_name);
            m_structs.Add(s);
            s.addto(m_node);
        }

        public void delBuildStruoct(string name)
        {
            BuildStruoct s = getStructSize(name);
            if (s != null)
            {
                m_structs.Remove(s);
                m_node.RemoveChild(s.m_node);
            }
        }

        public Dictionary<string, HouseStyle> getHouseStyleList()
        {
            return byname(m_houses, h => h.m_name);
        }

        public HouseStyle getHoueStyle(string name)
        {
            return m_houses.Find(h => h.m_name == name);
        }

        //添加样式及其房间
        public void addHouseStyle(HouseStyle h)
        {
            m_houses.Add(h);
            // addto writes the house's own attributes; its rooms are attached afterwards, because
            // they need h.m_node as their parent.
            h.addto(m_node);
            foreach (ColorStyle c in h.m_colorstyles)
            {
                c.addto(h.m_node);
            }
        }

        public void delHouse(string name)
        {
            HouseStyle h = getHoueStyle(name);
            // An unknown name gives h null, and reading h.m_node then throws
            // NullReferenceException.
            m_houses.Remove(h);
            m_node.RemoveChild(h.m_node);
        }

        //内墙或外墙, 返回对象本身
        public WallStyle getWallStyleNoClone(string name)
        {
            // Returns the shared object, so a change to it reaches the document once its set()
            // runs. An unknown name throws KeyNotFoundException.
            return m_walls[name];
        }

        //写入基础设置, 网格和打印页面样式
        public override void set()
        {
            setvalue("floorheigth", m_floorheigth);
            setvalue("scale", scale);
            setvalue("backColor", m_backColor);
            setvalue("Url", m_Url);
            setvalue("Ftp", m_Ftp);
            setvalue("username", m_username);
            setvalue("password", m_password);
            setvalue("ScenseWidth", ScenseSize.Width);
            setvalue("ScenseHeight", ScenseSize.Height);
            // The grid and frame styles write into their own elements, bound in get(); they are
            // not re-created here.
            Grid.set();
            m_FrameStyle.set();
        }

        internal override void get()
        {
            m_floorheigth = getfloat("floorheigth");
            scale = getfloat("scale");
            m_backColor = getcolor("backColor");
            m_Url = getstring("Url");
            m_Ftp = getstring("Ftp");
            m_username = getstring("username");
            m_password = getstring("password");
            // Example: ScenseWidth "1024.7" gives width 1024, because the cast truncates.
            ScenseSize = new Size((int)getfloat("ScenseWidth"), (int)getfloat("ScenseHeight"));
            // SelectSingleNode returns null when there is no GridStyle child, and get() then fails
            // on the null element.
            load(Grid, m_node.SelectSingleNode("GridStyle"));
            load(m_FrameStyle, m_node.SelectSingleNode("FrameStyle"));
            foreach (XmlNode node in m_node.SelectNodes("BuildStruoct"))
            {
                m_structs.Add(load(new BuildStruoct(), node));
            }
            foreach (XmlNode node in m_node.SelectNodes("HouseStyle"))
            {
                m_houses.Add(load(new HouseStyle(), node));
            }
            // Wall elements are keyed by their name attribute; a repeated name keeps the last one.
            foreach (XmlElement node in m_node.SelectNodes("WallStyle"))
            {
                m_walls[node.GetAttribute("name")] = load(new WallStyle(), node);
            }
        }

        //存入设置文件
        public void save()
        {
            // Writes the whole in-memory document, including any add, delete or set() changes made
            // since loading.
            m_doc.Save(m_filename);
        }
    }

    //网格
    public class GridStyle : SetNode
    {
        public float gridlinewith;
        public float GridUint;
        public Color GridColor1;
        public Color GridColor5;
        public Color GridColor10;

        public override void set()
        {
            setvalue("gridlinewith", gridlinewith);
            setvalue("GridUint", GridUint);
            setvalue("GridColor1", GridColor1);
            setvalue("GridColor5", GridColor5);
            setvalue("GridColor10", GridColor10);
        }

        internal override void get()
        {
            gridlinewith = getfloat("gridlinewith");
            GridUint = getfloat("GridUint");
            GridColor1 = getcolor("GridColor1");
            GridColor5 = getcolor("GridColor5");
            GridColor10 = getcolor("GridColor10");
        }
    }

    //打印页面样式: 线宽与字体
    public class FrameStyle : SetNode
    {
        public float m_Linehouseswidth;
        public float m_OutLinehouseswidth;
        public Font m_TextLineFont;
        public Font m_TextAreaFont;
        public Font m_TexthousesFont;
        public Font m_TextRoomareaFont;
        public Font m_TextRoomFont;

        public override void set()
        {
            setvalue("Linehouseswidth", m_Linehouseswidth);
            setvalue("OutLinehouseswidth", m_OutLinehouseswidth);
            // Each font writes two attributes, e.g. TextLineFont and TextLineFontSize.
            setvalue("TextLineFont", m_TextLineFont);
            setvalue("TextAreaFont", m_TextAreaFont);
            setvalue("TexthousesFont", m_TexthousesFont);
            setvalue("TextRoomareaFont", m_TextRoomareaFont);
            setvalue("TextRoomFont", m_TextRoomFont);
        }

        internal override void get()
        {
            m_Linehouseswidth = getfloat("Linehouseswidth");
            m_OutLinehouseswidth = getfloat("OutLinehouseswidth");
            // getfont needs both the name attribute and its Size partner; a missing size throws on
            // parse.
            m_TextLineFont = getfont("TextLineFont");
            m_TextAreaFont = getfont("TextAreaFont");
            m_TexthousesFont = getfont("TexthousesFont");
            m_TextRoomareaFont = getfont("TextRoomareaFont");
            m_TextRoomFont = getfont("TextRoomFont");
        }
    }
}
