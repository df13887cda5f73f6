/*
 * A house style with fill, body and line colors, a line width and a list of room ColorStyles kept
 * as child elements of its own element. The add and delete methods change the list and the XML
 * children together, and get() rebuilds the list from the ColorStyle children.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ScenseBase
{
    //房子样式: 颜色, 线宽及各房间样式
    public class HouseStyle : SetNode
    {
        public string m_name = "";
        public Color m_MouleFillColor;
        public Color m_MouleBodyColr;
        public Color m_linecolor;
        public float m_linewidth;
        internal List<ColorStyle> m_colorstyles = new List<ColorStyle>();

        public Dictionary<string, ColorStyle> getColorStyles()
        {
            return byname(m_colorstyles, c => c.m_name);
        }

        public ColorStyle getColorStyle(string name)
        {
            // Returns the first match by name, or null.
            return m_colorstyles.Find(c => c.m_name == name);
        }

        public void addColorStyle(ColorStyle c)
        {
            m_colorstyles.Add(c);
            // m_node must already be bound, so the house style has to be loaded or added first.
            c.addto(m_node);
        }

        public void delColorStyle(string name)
        {
            ColorStyle c = getColorStyle(name);
            m_colorstyles.Remove(c);
            // An unknown name leaves c null, and reading c.m_node then throws.
            m_node.RemoveChild(c.m_node);
        }

        //复制样式及其房间
        public HouseStyle Clone()
        {
            HouseStyle h = (HouseStyle)copy();
            // The copied rooms are detached too; systeminfo.addHouseStyle attaches them under the
            // copy's new element.
            h.m_colorstyles = m_colorstyles.ConvertAll(c => c.Clone());
            return h;
        }

        public override void set()
        {
            setvalue("name", m_name);
            setvalue("MouleFillColor", m_MouleFillColor);
            setvalue("MouleBodyColr", m_MouleBodyColr);
            setvalue("linecolor", m_linecolor);
            setvalue("linewidth", m_linewidth);
        }

        internal override void get()
        {
            m_name = getstring("name");
            m_MouleFillColor = getcolor("MouleFillColor");
            m_MouleBodyColr = getcolor("MouleBodyColr");
            m_linecolor = getcolor("linecolor");
            m_linewidth = getfloat("linewidth");
            foreach (System.Xml.XmlNode node in m_node.SelectNodes("ColorStyle"))
            {
                m_colorstyles.Add(load(new ColorStyle(), node));
            }
        }
    }
}
