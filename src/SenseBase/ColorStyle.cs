/*
 * A room style entry with a name, a color and a picture name, stored as attributes of a ColorStyle
 * element under its house style.
 */
namespace ScenseBase
{
    //房间样式: 颜色与图案(product/jpg 下的图片名, 不含扩展名)
    public class ColorStyle : SetNode
    {
        public string m_name = "";
        public System.Drawing.Color m_Color;
        public string m_pic = "";

        public ColorStyle Clone()
        {
            // The clone is detached: its element is null until addto attaches it.
            return (ColorStyle)copy();
        }

        public override void set()
        {
            setvalue("name", m_name);
            setvalue("Color", m_Color);
            setvalue("pic", m_pic);
        }

        internal override void get()
        {
            m_name = getstring("name");
            m_Color = getcolor("Color");
            m_pic = getstring("pic");
        }
    }
}
