/*
 * Holds one named door or window size and maps its fields to attributes of its own settings
 * element, so systeminfo can load it from the file and write it back.
 */
namespace ScenseBase
{
    //门窗尺寸
    public class BuildStruoct : SetNode
    {
        public string m_name = "";
        public float m_witdth;
        public float m_heigth;
        public float m_length;
        public float m_groundheigth;

        public override void set()
        {
            // Attribute names here must match those read in get(), or saved values will not load
            // back.
            setvalue("name", m_name);
            setvalue("witdth", m_witdth);
            setvalue("heigth", m_heigth);
            setvalue("length", m_length);
            setvalue("groundheigth", m_groundheigth);
        }

        internal override void get()
        {
            m_name = getstring("name");
            m_witdth = getfloat("witdth");
            m_heigth = getfloat("heigth");
            m_length = getfloat("length");
            m_groundheigth = getfloat("groundheigth");
        }
    }
}
