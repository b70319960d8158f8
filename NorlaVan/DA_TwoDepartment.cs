using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

#if WEB
// 网站中此类为 LANBEREX.DORTELOR.DA.DA_TwoDepartemt, DA_TwoDepartemtDA 由它派生
namespace LANBEREX.DORTELOR.DA
#else
namespace NorlaVan
#endif
{
    /// 
    /// 数据操作类:DA_TwoDepartment
    /// 
    public class DA_TwoDepartemt : BaseDA
    {

        /// ID获取二级院系编号
        /// 查询条件
        public System.Data.DataSet getDatsetByID(string ID)
        {
            string commStr = "select 二级代码,二级院系,ID from DA_TwoDepartment where ID=@ID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@ID", ID ?? "", System.Data.DbType.String) };
            System.Data.DataSet ds = ExecuteReturnDS(commStr, paras);
            return ds;
        }

        public System.Data.DataSet getBumenDatsetByID(string ID)
        {
            string commStr = "select 部门代码,部门名称 from 部门代码 where 部门代码=@ID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@ID", ID ?? "", System.Data.DbType.String) };
            System.Data.DataSet ds = ExecuteReturnDS(commStr, paras);
            return ds;
        }
        public string getIDByErjiyuanxi(string Name)
        {
            string id = string.Empty;
            string commStr = "select 二级院系,ID from DA_TwoDepartment where 二级院系=@Name";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Name", Name ?? "", System.Data.DbType.String) };
            System.Data.DataSet ds = ExecuteReturnDS(commStr, paras);
            if (ds.Tables[0].Rows.Count > 0)
            {
                id = ds.Tables[0].Rows[0]["ID"].ToString();
            }
            return id;
        }
        public string getIDByBumen(string Name)
        {
            string id = string.Empty;
            string commStr = "select 部门名称,部门代码 from 部门代码 where 部门名称=@Name";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Name", Name ?? "", System.Data.DbType.String) };
            System.Data.DataSet ds = ExecuteReturnDS(commStr, paras);
            if (ds.Tables[0].Rows.Count > 0)
            {
                id = ds.Tables[0].Rows[0]["部门代码"].ToString();
            }
            return id;
        }
        /// 获取系部编号
        /// 查询条件
        public System.Data.DataSet Get_TwoDepartemt(string strKey)
        {
            if (string.IsNullOrEmpty(strKey))
            {
                string commStr = "select * from DA_TwoDepartment Order By ID";
                return ExecuteReturnDS(commStr);
            }
            string strWhere = "select * from DA_TwoDepartment where 二级代码 LIKE @StrNo OR 二级院系 LIKE @StrName or Id LIKE @Id";
            SqlParameter[] paras = new SqlParameter[]{
                                                          AddSqlParameter("@StrNo","%" + strKey + "%",System.Data.DbType.String),
                                                          AddSqlParameter("@StrName","%" + strKey + "%",System.Data.DbType.String),
                                                          AddSqlParameter("@Id","%" + strKey + "%",System.Data.DbType.String)
                                                      };
            return ExecuteReturnDS(strWhere, paras);
        }

        /// 添加系部编号
        /// 部门代码
        /// 部门名称
        public Result Add_TwoDepartemt(string classCode, string calssName)
        {
            Result r = new Result();
            string SQL = "select 1 from DA_TwoDepartment where 二级院系=@DisName";
            SqlParameter[] checkParas = new SqlParameter[] { AddSqlParameter("@DisName", calssName ?? "", System.Data.DbType.String) };
            System.Data.DataSet ds = ExecuteReturnDS(SQL, checkParas);
            if (ds.Tables[0].Rows.Count > 0)
            {
                r.Message = "已经存在[" + calssName + "]二级院系";
                r.Success = false;
                return r;
            }
            string commStr = "insert into DA_TwoDepartment (二级代码, 二级院系) values (@DisID,@DisName)";
            SqlParameter[] paras = new SqlParameter[]{
											  new SqlParameter("@DisID", System.Data.SqlDbType.VarChar,50),
											  new SqlParameter("@DisName", System.Data.SqlDbType.VarChar,50)};
            paras[0].Value = classCode;
            paras[1].Value = calssName;
            r = ExecuteNonQuery(commStr, paras);
            return r;
        }

        /// 修改系部编号
        /// 部门名称
        /// 参数ID
        public Result Update_DepCode(string calssName,string Id)
        {
            Result r = new Result();
            //修改前第二次验证
            string SQL = "select 1 from DA_TwoDepartment where 二级院系=@DisName and ID!=@Id";//判断记录是否已经存在
            SqlParameter[] checkParas = new SqlParameter[]{
                                                          AddSqlParameter("@DisName", calssName ?? "", System.Data.DbType.String),
                                                          AddSqlParameter("@Id", Id ?? "", System.Data.DbType.String)
                                                      };
            System.Data.DataSet ds = ExecuteReturnDS(SQL, checkParas);
            if (ds.Tables[0].Rows.Count > 0)
            {
                r.Message = "已经存在[" + calssName + "]二级院系";
                r.Success = false;
                return r;
            }
            string commStr = "update DA_TwoDepartment set 二级院系=@DisName where ID=@Id";
            SqlParameter[] paras = new SqlParameter[2];
            paras[0] = AddSqlParameter("@DisName", calssName, System.Data.DbType.String);
            paras[1] = AddSqlParameter("@Id", Id ?? "", System.Data.DbType.String);
            r = ExecuteNonQuery(commStr, paras);
            return r;
        }

        /// 获取部门代码
        public System.Data.DataSet getDatset(string classCode)
        {
            string commStr = "select 1 from DA_TwoDepartment where 二级代码=@classCode";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@classCode", classCode ?? "", System.Data.DbType.String) };
            System.Data.DataSet ds = ExecuteReturnDS(commStr, paras);
            return ds;
        }

        /// 删除参数值
        public Result Del_TwoDepartemt(string id)
        {
            string commStr = "delete from DA_TwoDepartment where 二级院系=@DisID";
            SqlParameter[] paras = new SqlParameter[]{
                                                        new SqlParameter("@DisID",System.Data.SqlDbType.VarChar,50)
                                                    };
            paras[0].Value = id;
            Result r = ExecuteNonQuery(commStr, paras);
            return r;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Data.DataSet getAllModel()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select 二级院系 from DA_TwoDepartment");
            return ExecuteReturnDS(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Data.DataSet getAllModel2()
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select ID,二级院系 from DA_TwoDepartment");
            return ExecuteReturnDS(strSql.ToString());
        }
        /// <summary>
        /// 通过导入模块数据时找不到二级院系是自动添加2级院系
        /// </summary>
        /// <param name="Name"></param>
        public void ImportUserInfo(string Name)
        {
            string sql = "select 1 from [DA_TwoDepartment] where 二级院系=@Name";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Name", Name ?? "", System.Data.DbType.String) };
            if (ExecuteReturnDS(sql, paras).Tables[0].Rows.Count > 0)
            {
                throw new Exception("已经存在用户名" + Name ?? ""); //判断记录是否已经存在
            }
            Result addResult = Add_TwoDepartemt("001", Name);
            if (!addResult.Success)
            {
                throw new Exception(addResult.Message);
            }
        }

        public System.Data.DataSet Get_BaseCode()
        {
            string commStr = "select DA_TwoDepartment from DA_BaseCode";
            return ExecuteReturnDS(commStr);
        }

        public System.Data.DataSet getViewList(string viewTable)
        {
            string commStr = "select * from " + viewTable ?? "";
            return ExecuteReturnDS(commStr);
        }
    }

}
