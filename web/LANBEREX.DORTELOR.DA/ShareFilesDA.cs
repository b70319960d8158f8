/*
 * Keeps file records in the ShareFiles table. Add inserts the title, name, type, path, size and
 * creation date the caller supplies, GetFiles lists all rows, GetFile returns one row by ID, and
 * Delete removes one. Only these records are handled here; the file at AttachPath is not read or
 * written by this code.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    public class ShareFilesDA : BaseDA
    {
        #region 公共方法
        public Result Add(ShareFiles file)
        {
            Result result = new Result();
            string strSql = "insert into [ShareFiles] (Title, AttachName, AttachType, AttachPath, FileSize, CreatedDate)"+
                "values(@Title,@AttachName,@AttachType,@AttachPath,@FileSize,@CreatedDate)";
            SqlParameter[] paras ={
                    new SqlParameter("@Title",SqlDbType.NVarChar,300),
                    new SqlParameter("@AttachName",SqlDbType.NVarChar,300),
                    new SqlParameter("@AttachType",SqlDbType.NVarChar,10),
                    new SqlParameter("@AttachPath",SqlDbType.NVarChar,400),
                    new SqlParameter("@FileSize",SqlDbType.NVarChar,100),
                    new SqlParameter("@CreatedDate",SqlDbType.DateTime)};

            paras[0].Value = file.Title;
            paras[1].Value = file.AttachName;
            paras[2].Value = file.AttachType;
            paras[3].Value = file.AttachPath;
            // FileSize is sent as text, and CreatedDate comes from the caller, not the server
            // clock.
            paras[4].Value = file.FileSize;
            paras[5].Value = file.CreatedDate;

            result = ExecuteNonQuery(strSql, paras);
            return result;
        }
        public DataSet GetFiles()
        {
            
            string sql = " select * from dbo.ShareFiles ";
            SqlParameter[] paras = { };
            DataSet ds = ExecuteReturnDS(sql, paras);
             return ds;
        }
        public DataRow GetFile(string ID)
        {
            string sql = " select * from dbo.ShareFiles where ID=@ID";
            // The ID is sent as text, and a null becomes an empty string. Returns null when no row
            // matches; otherwise returns the first row of the first table.
            SqlParameter[] paras = { new SqlParameter("@ID", (object)ID ?? string.Empty) };
            DataSet ds = ExecuteReturnDS(sql, paras);
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0].Rows[0];
        }

        public bool Delete(string ID)
        {
            string sql = " delete from dbo.ShareFiles where ID=@ID";
            SqlParameter[] paras = { new SqlParameter("@ID", (object)ID ?? string.Empty) };
           int i= ExecuteSql(sql, paras);
           // Reports success only when ExecuteSql returns a count above zero, so an ID that does
           // not exist gives false.
           if (i > 0)
           {
               return true;
           }
           else
           {
               return false;
           }
        }
        #endregion
    }
}
