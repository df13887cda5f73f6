/*
 * Static helpers that add, rename and delete furniture categories and models in the parts
 * database, each call opening its own ConnAccess. Text values are embedded in the SQL with single
 * quotes doubled by text(). Master types own sub types, a sub type may name a parent sub type
 * through ParentID, and TableParts rows point to a sub type.
 */
using System;
using CXMTDBSQL;

namespace ScenseBase
{
    //家具分类与模型的数据库操作
    public static class ImageCom
    {
        //添加一级节点, 返回 PMTypeID; 只有 PMTypeMemo 不为空的分类才列出, 它也是排序的依据
        public static int AddRootNode(string name)
        {
            ConnAccess sqldata = new ConnAccess();
            int id = insert(sqldata, "insert into TablePartsMasterType (PMTypeName,PMTypeMemo) values ('" + text(name) + "','')");
            // Example: ID 42 gets memo 000042, so a text sort on memo follows ID order up to six
            // digits.
            sqldata.ExecuteSql("update TablePartsMasterType set PMTypeMemo='" + id.ToString("D6") + "' where PMTypeID=" + id);
            return id;
        }

        //添加二级节点, 返回 PSTypeID
        public static int AddSecondNode(string name, int pmTypeId)
        {
            // New sub types get ParentID -1, so they are removed only through their own ID or
            // through their master type.
            return insert(new ConnAccess(), "insert into TablePartsSubType (PSTypeName,PMTypeID,ParentID) values ('" + text(name) + "'," + pmTypeId + ",-1)");
        }

        //添加模型
        public static void AddModel(int psTypeId, string filename, string modelname, string spec)
        {
            new ConnAccess().ExecuteSql("insert into TableParts (PSTypeID,PartsNumber,PartsName,PartsSpecs) values (" + psTypeId + ",'" + text(filename) + "','" + text(modelname) + "','" + text(spec) + "')");
        }

        public static void modifyRootNode(int id, string name)
        {
            new ConnAccess().ExecuteSql("update TablePartsMasterType set PMTypeName='" + text(name) + "' where PMTypeID=" + id);
        }

        public static void modifySecondNode(int id, string name)
        {
            new ConnAccess().ExecuteSql("update TablePartsSubType set PSTypeName='" + text(name) + "' where PSTypeID=" + id);
        }

        //删除一级节点及其下的分类和模型
        public static void delRootNode(int id)
        {
            // Models are deleted first, while their sub types still exist for the subquery, then
            // the sub types, then the master row.
            new ConnAccess().ExecuteSql("delete from TableParts where PSTypeID in (select PSTypeID from TablePartsSubType where PMTypeID=" + id + ");"
                + "delete from TablePartsSubType where PMTypeID=" + id + ";"
                + "delete from TablePartsMasterType where PMTypeID=" + id);
        }

        //删除二级节点及其下的三级节点和模型
        public static void delSecondNode(int id)
        {
            // This covers the node and its direct children only. The first delete leaves
            // TablePartsSubType untouched, so both statements select the same IDs.
            string types = "(select PSTypeID from TablePartsSubType where PSTypeID=" + id + " or ParentID=" + id + ")";
            new ConnAccess().ExecuteSql("delete from TableParts where PSTypeID in " + types + ";"
                + "delete from TablePartsSubType where PSTypeID in " + types);
        }

        public static void modifyModel(int id, string filename, string modelname, string spec)
        {
            new ConnAccess().ExecuteSql("update TableParts set PartsNumber='" + text(filename) + "',PartsName='" + text(modelname) + "',PartsSpecs='" + text(spec) + "' where PartsID=" + id);
        }

        public static void delmodel(int id)
        {
            new ConnAccess().ExecuteSql("delete from TableParts where PartsID=" + id);
        }

        //插入一行, 返回数据库编的号
        static int insert(ConnAccess sqldata, string sql)
        {
            // The insert returns no rows, so the first table holds last_insert_rowid from the same
            // connection.
            return Convert.ToInt32(sqldata.Query(sql + ";select last_insert_rowid()").Tables[0].Rows[0][0]);
        }

        static string text(string value)
        {
            // Example: it's becomes it''s; a null value throws NullReferenceException.
            return value.Replace("'", "''");
        }
    }
}
