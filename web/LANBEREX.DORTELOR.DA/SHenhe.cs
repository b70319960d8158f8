/*
 * Writes audit entries to the ShenHeLog table and reads them back, and fetches one row by its 序号
 * column from a table whose name the caller passes in. addlog stores one log row with the current
 * time, getList returns all log rows for a given table name and data ID, and getIDBytablname
 * returns the record itself. All three hand their SQL and parameters to the BaseDA helpers.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    public class SHenhe : BaseDA
    {
        #region 公共方法
        public Result addlog(string UserID, string TableName, string DataID, string WriteID)
        {
            Result result = new Result();
            string strSql = "insert into ShenHeLog (TableName, UserID,DataID,DateTime,WriteID) values (@TableName,@UserID,@DataID,@DateTime,@WriteID)";
            SqlParameter[] paras ={
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@UserID", SqlDbType.VarChar,50),
					new SqlParameter("@DataID", SqlDbType.VarChar,50),
					new SqlParameter("@DateTime", SqlDbType.VarChar,50),
                    new SqlParameter("@WriteID", SqlDbType.VarChar,50)};
            paras[0].Value = TableName;
            paras[1].Value = UserID;
            paras[2].Value = DataID;
            // The timestamp is stored as text in the current culture's format, so its layout
            // follows the server's regional settings.
            paras[3].Value = DateTime.Now.ToString();
            paras[4].Value = WriteID;
            result = ExecuteNonQuery(strSql, paras);
            return result;
        }
        public DataSet getIDBytablname(string tablename,string dataID)
        {
           string  strSql= "select * from "+tablename+" where 序号=@DataID";
           // A null ID is sent as an empty string, so the query looks for an empty key instead of
           // sending a parameter with no value.
           SqlParameter[] paras = { new SqlParameter("@DataID", (object)dataID ?? string.Empty) };
            DataSet retur = ExecuteReturnDS(strSql, paras);
           return retur;
        }
        public DataSet getList(string tablename,string dataID)
        {
            string strSql = "select * from ShenHeLog where TableName=@TableName and DataID=@DataID";
            SqlParameter[] paras ={
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@DataID", SqlDbType.VarChar,50)};
            // Null arguments become empty strings here too, so the lookup matches rows with empty
            // values rather than failing.
            paras[0].Value = (object)tablename ?? string.Empty;
            paras[1].Value = (object)dataID ?? string.Empty;
            DataSet retur = ExecuteReturnDS(strSql, paras);
            return retur;
        }

        #endregion

    }
}
