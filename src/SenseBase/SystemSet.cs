/*
 * Holds the scene passed to its constructor and only returns it.
 */
namespace ScenseBase
{
    //系统设置: 持有场景
    public class SystemSet
    {
        Scense m_scense = null;

        public SystemSet(Scense scense)
        {
            m_scense = scense;
        }

        public Scense getscene()
        {
            return m_scense;
        }
    }
}
