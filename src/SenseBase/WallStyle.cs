/*
 * A wall drawing style with wall width, line width, fill color and line color. systeminfo keys
 * each style by its element's name attribute, which this class does not write.
 */
using System.Drawing;

namespace ScenseBase
{
    //墙体样式: 内墙或外墙
    public class WallStyle : SetNode
    {
        public float m_Wallwith;
        public float m_linewidth;
        public Color m_wallcolor;
        public Color m_linecolor;

        public override void set()
        {
            setvalue("Wallwith", m_Wallwith);
            setvalue("linewidth", m_linewidth);
            setvalue("wallcolor", m_wallcolor);
            setvalue("linecolor", m_linecolor);
        }

        internal override void get()
        {
            m_Wallwith = getfloat("Wallwith");
            m_linewidth = getfloat("linewidth");
            m_wallcolor = getcolor("wallcolor");
            m_linecolor = getcolor("linecolor");
        }
    }
}
