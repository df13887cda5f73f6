/*
 * Each Query or ExecuteSql call opens and disposes its own connection to the SQLite file, so no
 * connection is held between calls. The constructor runs the creation script only when the file is
 * absent.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace CXMTDBSQL
{
    //零件数据库. 原为 Access 数据库, 其引擎在此不能运行: 这里用程序目录下的 SQLite 文件代替,
    //文件不存在时按 product/parts.sql 建库
    public class ConnAccess
    {
        string m_connstring = "";

        public ConnAccess()
        {
            string dbfile = Application.StartupPath + "/parts.db";
            m_connstring = "Data Source=" + dbfile;
            // Only existence is checked, so a file that is present is used as it is.
            if (!File.Exists(dbfile))
            {
                ExecuteSql(File.ReadAllText(Application.StartupPath + "/product/parts.sql"));
            }
        }

        //查询
        public DataSet Query(string sql)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection conn = new SqliteConnection(m_connstring))
            {
                // Fill opens and closes the connection itself, so no Open call is needed here.
                new SqliteDataAdapter(sql, conn).Fill(ds);
            }
            return ds;
        }

        //执行语句, 返回影响的行数
        public int ExecuteSql(string sql)
        {
            using (SqliteConnection conn = new SqliteConnection(m_connstring))
            {
                conn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, conn))
                {
                    // ImageCom passes several semicolon-separated statements in one string here.
                    return cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
