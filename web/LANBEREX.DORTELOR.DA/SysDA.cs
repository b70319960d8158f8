/*
 * Groups system-level data access: writing SysLog entries, running proc_InitData, and executing
 * SQL text kept in the SearchData and 表值统计 tables. getSearchData fetches a stored statement by id.
 * getCascadeUpdate fills that statement's @value placeholder and flattens the result into
 * "first,second;" pairs. The two-argument getSearchData replaces @userid with the ID found for a
 * login name and returns one cell as text. The remaining members pass raw SQL or a procedure name
 * straight to BaseDA.
 */
using System;
using System.Data;
using LANBEREX.DORTELOR.Entity;
using System.Data.SqlClient;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 系统DA
    /// </summary>
    public class SysDA : BaseDA
    {
        #region 操作系统日志表

        /// <summary>
        /// 记录系统日志
        /// </summary>
        /// <param name="log">系统日志</param>
        /// <returns>执行结果</returns>
        public Result Add(SysLog log)
        {
            // Dates comes from DateTime.Now at insert time, not from the log object.
            string sql = @"insert into SysLog(Dates, UserID, Message) values(@Dates, @UserID, @Message)";
            SqlParameter[] pms = {
               AddSqlParameter("@Dates", DateTime.Now, DbType.DateTime),
               AddSqlParameter("@UserID", log.UserID, DbType.Int32),
               AddSqlParameter("@Message", log.Message, DbType.String),
            };
            Result r = ExecuteNonQuery(sql, pms);

            return r;
        }
        #endregion

        #region 初始化数据库
        /// <summary>
        /// 清除所有表中的数据
        /// </summary>
        /// <returns>执行结果</returns>
        public Result InitDataBase()
        {
            // The procedure is always called with @okOrCancel set to 1.
            string sql = @"proc_InitData"; SqlParameter[] pms = {AddSqlParameter("@okOrCancel", 1, DbType.Int32)}; 
            Result r = ExecuteProcNonQuery(sql, pms);
            // The suffix is appended to whatever message the base call already put in the Result.
            if (r.Success)
                r.Message += "清除数据成功";
            else
                r.Message += "清除数据失败";
            return r;
        }

        #endregion
        /// <summary>
        /// 根据ID取得语句，然后补充value，执行获取值
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public string getCascadeUpdate(string sql, string value, string SKNJ="")
        {
            // Has keeps the lookup id, because sql is overwritten with the stored statement and
            // the fallback below checks the id.
            string Has = sql;
            string msg = "";
            // An unknown id, a duplicated id or an empty value skips all querying, and the method
            // returns an empty string.
            sql = getSearchData(sql);
            if (sql != "" && value != "")
            {
                // @value is replaced as text with single quotes doubled, so the stored statement
                // must put quotes around @value itself. Example: O'Neil becomes O''Neil.
                sql = sql.Replace("@value", value.Replace("'", "''"));
                // The grade filter is added only for statements that mention DA_LessionInfo. It is
                // appended as " and ...", so such statements must end inside a WHERE clause.
                if (sql.Contains("DA_LessionInfo"))
                {
                    if (!string.IsNullOrEmpty(SKNJ))
                    {
                        sql = sql + " and 授课年级='" + SKNJ.Replace("'", "''") + "'";
                    }

                } 
                DataSet ds = ExecuteReturnDS(sql);


                //基地需求介绍
                if ((Has == "XNSJJD" || Has == "XWSJJD") && ds.Tables[0].Rows.Count == 0)
                {
                    // For ids XNSJJD and XWSJJD, an empty result falls back to a DA_BaseCode
                    // lookup by department name. Here value is bound as a parameter rather than
                    // substituted.
                    SqlParameter[] pmsBase = { AddSqlParameter("@value", value, DbType.String) };
                    ds = ExecuteReturnDS(" select 基地名称,(基地名称+'-'+基地编号) as '基地名称' from DA_BaseCode where 1=1 and TwoDepartmentID in (select 部门代码 from 部门代码 where 部门名称=@value)", pmsBase);
                }

                // Each row contributes its first two columns. Example: rows (A,1) and (B,2) give
                // "A,1;B,2;". Every result therefore needs at least two columns.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    msg += ds.Tables[0].Rows[i][0].ToString() + "," + ds.Tables[0].Rows[i][1].ToString() + ";";
                }
            }
            return msg;
        }

        /// <summary>
        ///执行sql
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet getCascadeUpdate(string sql)
        { 
                return ExecuteReturnDS(sql);
        }

        /// <summary>
        /// 执行SQL，返回结果集
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public DataSet getsqllist(string sql)
        {
            return ExecuteReturnDS(sql);
        }

        /// <summary>
        /// 根据搜索中符合的查询ID
        /// </summary>
        /// <returns></returns>
        public string getSearchData(string id)
        {
            SqlParameter[] pms = {AddSqlParameter("@id",id,DbType.String)};
            DataSet ds = ExecuteReturnDS("select * from SearchData where id=@id", pms);
            // Exactly one matching row is required; zero or duplicate ids both give an empty
            // string.
            if (ds.Tables[0].Rows.Count != 1)
            {
                return "";
            }
            else
            { 
                return ds.Tables[0].Rows[0]["sql"].ToString();
            }
        }

        /// <summary>
        /// 根据搜索中符合的查询ID
        /// </summary>
        /// <returns></returns>
        public string getSearchData(string id,string userid)
        {
            SqlParameter[] pms = { AddSqlParameter("@id", id, DbType.String) };
            DataSet ds = ExecuteReturnDS("select * from SearchData where id=@id", pms);
            if (ds.Tables[0].Rows.Count != 1)
            {
                return "";
            }
            else
            {
                // The userid argument is a login name, which is resolved to the numeric userid.
                string sql = "select userid from [User] where LoginName = @LoginName";
                SqlParameter[] parameter = { this.AddSqlParameter("@LoginName", userid, DbType.String) };
                string id2 = "";
                DataSet ds2 = ExecuteReturnDS(sql, parameter);
                if (ds2.Tables[0].Rows.Count == 1)
                {
                    id2 = ds2.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    return "";                
                }

                // The whole statement is lowercased before substitution, so @UserID matches in any
                // case, but any literals in it are lowercased too. Example: "WHERE UserID=@UserID"
                // with ID 7 becomes "where userid=7".
                string str = ds.Tables[0].Rows[0]["sql"].ToString().ToLower().Replace("@userid", id2);
                DataSet rs;
                rs=ExecuteReturnDS(str);

                // Reads the first cell of the first row and returns "0" when that cell is blank. A
                // result with no rows makes Rows[0] throw.
                if (rs.Tables[0].Rows[0][0].ToString().Trim() == "")
                {
                    return "0";
                }
                else return rs.Tables[0].Rows[0][0].ToString();

            }
        }

        /// <summary>
        /// 根据表统计过程，自动统计后台数据库的指定项
        /// </summary>
        /// <returns>统计SQL集合</returns>
        public DataSet CountSql()
        {
            return ExecuteReturnDS("select * from 表值统计");
        }

        public Result UpdateCountSql(string no, string sql)
        {
            // Overwrites the stored 统计sql text for one 表编号.
            string strSQL = "update 表值统计 set 统计sql=@统计sql where 表编号=@表编号"; 
            SqlParameter[] pms = {
               AddSqlParameter("@统计sql", sql, DbType.String),
               AddSqlParameter("@表编号", no, DbType.String), 
            };

            Result r = ExecuteNonQuery(strSQL, pms);

            return r;
        }

        /// <summary>
        /// 执行存储过程，返回结果
        /// </summary>
        /// <param name="procName">程序名称</param>
        /// <returns>结果 </returns>
        public DataSet ExecuteProcReturnDS(string procName)
        {
            // base. is required here: this method has the same signature, so an unqualified call
            // would call itself endlessly.
            return base.ExecuteProcReturnDS(procName);
        }
    }
}
