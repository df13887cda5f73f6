/*
 * The base for settings objects that each own one XML element: set() writes fields as attributes
 * and get() reads them back. load binds an existing element and reads it; addto creates a new
 * element under a parent and writes it. One of the two must run before set or get, since both use
 * m_node. Floats use the invariant culture, and colors use eight hex ARGB digits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace ScenseBase
{
    //设置文件中的一个节点: set() 把成员写入内存中的设置文档, get() 从文档读出成员
    public abstract class SetNode
    {
        internal XmlElement m_node = null;

        public abstract void set();

        internal abstract void get();

        //读入已有的节点
        internal static T load<T>(T item, XmlNode node) where T : SetNode
        {
            item.m_node = (XmlElement)node;
            item.get();
            return item;
        }

        //在父节点下新建本节点并写入
        internal void addto(XmlElement parent)
        {
            // The element name is the runtime class name, so a BuildStruoct object becomes a
            // BuildStruoct element, the name systeminfo.get() selects.
            m_node = parent.OwnerDocument.CreateElement(GetType().Name);
            parent.AppendChild(m_node);
            set();
        }

        //按名称(当前的 m_name)建字典
        internal static Dictionary<string, T> byname<T>(List<T> items, Func<T, string> name)
        {
            Dictionary<string, T> styles = new Dictionary<string, T>();
            foreach (T item in items)
            {
                // Indexer assignment means a repeated name overwrites, so the last item wins.
                styles[name(item)] = item;
            }
            return styles;
        }

        //复制成员, 新对象尚不在文档中
        protected SetNode copy()
        {
            // MemberwiseClone shares reference fields such as lists and fonts; HouseStyle.Clone
            // replaces its list afterwards.
            SetNode item = (SetNode)MemberwiseClone();
            item.m_node = null;
            return item;
        }

        protected string getstring(string name)
        {
            return m_node.GetAttribute(name);
        }

        protected float getfloat(string name)
        {
            return float.Parse(m_node.GetAttribute(name), CultureInfo.InvariantCulture);
        }

        protected Color getcolor(string name)
        {
            // Example: FF0000FF parses to -16776961, that is opaque blue. HexNumber accepts no 0x
            // prefix.
            return Color.FromArgb(int.Parse(m_node.GetAttribute(name), NumberStyles.HexNumber));
        }

        //字体保存名称和大小
        protected Font getfont(string name)
        {
            return new Font(m_node.GetAttribute(name), getfloat(name + "Size"));
        }

        protected void setvalue(string name, string value)
        {
            m_node.SetAttribute(name, value);
        }

        protected void setvalue(string name, float value)
        {
            m_node.SetAttribute(name, value.ToString(CultureInfo.InvariantCulture));
        }

        protected void setvalue(string name, Color value)
        {
            m_node.SetAttribute(name, value.ToArgb().ToString("X8"));
        }

        //字体不存在时 Name 是替代字体的名称, 保存原来指定的名称
        protected void setvalue(string name, Font value)
        {
            m_node.SetAttribute(name, string.IsNullOrEmpty(value.OriginalFontName) ? value.Name : value.OriginalFontName);
            setvalue(name + "Size", value.Size);
        }
    }
}
