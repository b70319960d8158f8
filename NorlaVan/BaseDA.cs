using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using LANBEREX.DORTELOR.Entity;
#if WEB
// 网站与 NorlaVan 共用此数据访问基类: 网站中为 LANBEREX.DORTELOR.DA.BaseDA, 读取 Entity.MyConfig 的连接串
using NorlaVan = LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.DA
#else
namespace NorlaVan
#endif
{
    public class BaseDA
    {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string connString = MyConfig.ConnectionString;
        #region 构造
        protected BaseDA()
        {
        }
        #endregion

        #region 执行操作
        protected Result ExecuteNonQuery(string commStr, SqlParameter[] paras)
        {
            Result r = new Result();
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connString);
                conn.Open();
                SqlCommand cmd = new SqlCommand(commStr, conn);
                cmd.Parameters.AddRange(paras);
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                r.Success = false;
                r.Message = ex.Message;
                NorlaVan.BaseDA.log.Info(commStr);
                NorlaVan.BaseDA.log.Error(ex.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            return r;
        }
        #region 返回查询结果
        public SqlDataReader ExecuteReader(string strSQL)
        {
            SqlConnection connection = new SqlConnection(connString);
            SqlCommand cmd = new SqlCommand(strSQL, connection);
            try
            {
                connection.Open();
                SqlDataReader myReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                return myReader;
            }
            catch (SqlException e)
            {
                connection.Dispose();
                throw e;
            }
        }


        public object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    try
                    {
                        PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                        object obj = cmd.ExecuteScalar();
                        cmd.Parameters.Clear();
                        if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch (SqlException ex)
                    {
                        log.Info(SQLString);
                        log.Error(ex.Message);
                        return null;
                    }
                }
            }
        }


        public int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    try
                    {
                        PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                        int rows = cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();
                        return rows;
                    }
                    catch (SqlException ex)
                    {
                        log.Info(SQLString);
                        log.Error(ex.Message);
                        return 0;
                    }
                }
            }
        }
        #endregion


        #region//执行函数(对数据库操作)
        protected Result ExecuteNonQuery(string commStr)
        {
            Result r = new Result();
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connString);
                conn.Open();

                SqlCommand cmd = new SqlCommand(commStr, conn);
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                r.Success = false;
                r.Message = ex.Message;
                NorlaVan.BaseDA.log.Info(commStr);
                NorlaVan.BaseDA.log.Error(ex.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            return r;
        }
        #region 返回SqlDataReader

        /// 给定连接的数据库执行一个sql命令（不返回数据集）
        /// 执行命令所影响的行数
        public int ExecuteSql(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                using (SqlCommand cmd = new SqlCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        int rows = cmd.ExecuteNonQuery();
                        return rows;
                    }
                    catch (SqlException ex)
                    {
                        connection.Close();
                        log.Info(SQLString);
                        log.Error(ex.Message);
                        return 0;
                    }
                }
            }
        }
        public object GetSingle(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connString))
            {
                using (SqlCommand cmd = new SqlCommand(SQLString, connection))
                {
                    try
                    {
                        connection.Open();
                        object obj = cmd.ExecuteScalar();
                        if ((object.Equals(obj, null)) || (object.Equals(obj, System.DBNull.Value)))
                        {
                            return null;
                        }
                        else
                        {
                            return obj;
                        }
                    }
                    catch (SqlException ex)
                    {
                        connection.Close();
                        log.Info(SQLString);
                        log.Error(ex.Message);
                        return null;
                    }
                }
            }
        }

        protected DataSet ExecuteReturnDS(string commStr, SqlParameter[] paras)
        {

            DataSet ds = new DataSet();

            try
            {
                SqlConnection conn = new SqlConnection(connString);
                SqlCommand cmd = new SqlCommand(commStr, conn);
                cmd.Parameters.AddRange(paras);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                log.Info(commStr);
                log.Error(ex.Message);
            }
            return ds;
        }


        /// 执行多条SQL语句，实现数据库事务。
        /// 多条SQL语句; 返回影响的行数, 出错时返回 -(出错语句的序号, 从1起)
        public int ExecuteSqlTran(List<string> SQLStringList)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                SqlTransaction tx = conn.BeginTransaction();
                cmd.Transaction = tx;
                string txSQL = "";
                int erroIndex = 0;
                try
                {
                    int count = 0;
                    for (int n = 0; n < SQLStringList.Count; n++)
                    {
                        erroIndex = n;
                        txSQL = SQLStringList[n];
                        if (txSQL.Trim().Length > 1)
                        {
                            cmd.CommandText = txSQL;
                            count += cmd.ExecuteNonQuery();

                        }
                    }
                    tx.Commit();
                    return count;
                }
                catch (Exception ex)
                {
                    log.Error("Index=" + erroIndex + "SQL=" + txSQL + " " + ex.Message);
                    tx.Rollback();
                    return -(erroIndex + 1);
                }
            }
        }

        protected DataSet ExecuteReturnDS(string commStr)
        {


            DataSet ds = new DataSet();

            try
            {
                SqlConnection conn = new SqlConnection(connString);
                SqlCommand cmd = new SqlCommand(commStr, conn);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);
                log.Info(commStr);
            }
            return ds;
        }
        #endregion
        #region 根据SQL执行，返回结果

        protected Result ExecuteScalar(string commStr, SqlParameter[] paras)
        {
            Result r = new Result();
            object tag = null;
            try
            {
                tag = ExecuteScalarObject(commStr, paras);
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.Message = ex.Message;
                NorlaVan.BaseDA.log.Error(ex.Message);
                log.Info(commStr);
            }
            r.Tag = tag;
            return r;
        }

        protected object ExecuteScalarObject(string commStr, SqlParameter[] paras)
        {
            object tag = null;
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connString);
                conn.Open();
                SqlCommand comm = new SqlCommand(commStr, conn);
                comm.Parameters.AddRange(paras);
                tag = comm.ExecuteScalar();
            }
            catch (Exception ex)
            {
                NorlaVan.BaseDA.log.Error(ex.Message);
                log.Info(commStr);
                throw;
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            return tag;
        }

        protected object ExecuteScalar(string commStr)
        {
            object tag = null;
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connString);
                conn.Open();
                SqlCommand comm = new SqlCommand(commStr, conn);
                tag = comm.ExecuteScalar();
            }
            catch (Exception ex)
            {
                log.Info(commStr);
                NorlaVan.BaseDA.log.Error(ex.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            return tag;
        }

        protected int ExecuteScalarCount(string commStr, SqlParameter[] paras)
        {
            Result r = ExecuteScalar(commStr, paras);
            int count = 0;
            if (r.Tag != null)
                int.TryParse(r.Tag.ToString(), out count);
            return count;

        }

        protected int ExecuteScalarCount(string commStr)
        {
            object r = ExecuteScalar(commStr);
            int count = 0;
            if (r != null)
                int.TryParse(r.ToString(), out count);
            return count;
        }
        #endregion
        #endregion

        #region 操作存储过程
        protected DataSet ExecuteProcReturnDS(string procName, SqlParameter[] paras)
        {
            DataSet ds = new DataSet();
            try
            {
                SqlConnection conn = new SqlConnection(connString);
                SqlCommand cmd = new SqlCommand(procName, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(paras);
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                NorlaVan.BaseDA.log.Error(ex.Message);
                throw;
            }
            return ds;
        }

        protected DataSet ExecuteProcReturnDS(string procName)
        {
            DataSet ds = new DataSet();
            try
            {
                SqlConnection conn = new SqlConnection(connString);
                SqlCommand cmd = new SqlCommand(procName, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                NorlaVan.BaseDA.log.Error(ex.Message);
            }
            return ds;
        }

        protected Result ExecuteProcNonQuery(string procName, SqlParameter[] paras)
        {
            Result r = new Result();
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connString);
                conn.Open();
                SqlCommand cmd = new SqlCommand(procName, conn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(paras);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                r.Success = false;
                r.Message = ex.Message;
                NorlaVan.BaseDA.log.Info(procName);
                NorlaVan.BaseDA.log.Error(ex.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            return r;
        }

        #endregion
        #region 辅助功能

        /// 添加参数至SqlParameter
        protected SqlParameter AddSqlParameter(string parameterName, object value, DbType dbType)
        {
            SqlParameter sqlParameter = new SqlParameter();
            sqlParameter.ParameterName = parameterName;
            sqlParameter.Value = value;
            sqlParameter.DbType = dbType;
            return sqlParameter;
        }
        protected DataSet TableFieldQuery(string tablename, string field = null)
        {
            string SQL = "select object_name(c.id) as 表名,c.name as '字段名',t.name '数据类型',c.length '长度'"
          + "from syscolumns c inner join systypes t on c.xusertype=t.xusertype left join syscomments m on c.cdefault=m.id"
          + " where objectproperty(c.id,'IsUserTable')=1 and object_name(c.id)=@tablename and (@field='' or c.name=@field)";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@tablename", tablename ?? "", DbType.String),
                                                          AddSqlParameter("@field", field ?? "", DbType.String)
                                                      };
            return ExecuteReturnDS(SQL, paras);
        }
        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;

            if (trans != null)
                cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) &&
                        (parameter.Value == null))
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }
        #endregion
        #endregion


    }
}
