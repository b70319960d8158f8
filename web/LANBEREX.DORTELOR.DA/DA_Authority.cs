/*
 * Reads and writes rows of the DA_Authority table, which are keyed by the integer 角色, through the
 * query helpers inherited from BaseDA, and also looks up a few related tables. Write methods build
 * parameterised SQL and return the Result from ExecuteNonQuery. Read methods return a DataSet, a
 * DataTable, a filled entity or a comma-joined string. The string lookups share one shape: each
 * value is followed by a comma, and a leading comma is added when any row exists, so a caller can
 * test membership by searching for ",value,". No state is kept between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    ///DA_Authority 的摘要说明
    /// </summary>
    public class DA_Authority : BaseDA
    {
        #region 构造

        public DA_Authority()
        {
        }

        #endregion
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public Result Add(LANBEREX.DORTELOR.Entity.DA_Authority model)
        {
            // Inserts only the four editable columns, so 角色 and 父角色 are not written here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into DA_Authority(");
            strSql.Append("职务,工作机构,内容,角色职责描述)");
            strSql.Append(" values (");
            strSql.Append("@职务,@工作机构,@内容,@角色职责描述)");
            // A second statement in the same batch selects @@IDENTITY after the insert, and the
            // caller receives whatever Result ExecuteNonQuery builds for the whole batch.
            strSql.Append(";select @@IDENTITY");
            // The array order must match the index assignments below, and each size caps its
            // VarChar; for example, 角色职责描述 allows up to 5500.
            SqlParameter[] parameters = {
					new SqlParameter("@职务", SqlDbType.VarChar,1500),
					new SqlParameter("@工作机构", SqlDbType.VarChar,550),
					new SqlParameter("@内容", SqlDbType.VarChar,2500),
					new SqlParameter("@角色职责描述", SqlDbType.VarChar,5500)};
            parameters[0].Value = model.职务;
            parameters[1].Value = model.工作机构;
            parameters[2].Value = model.内容;
            parameters[3].Value = model.角色职责描述;

            Result obj = base.ExecuteNonQuery(strSql.ToString(), parameters);
            return obj;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public Result Update(LANBEREX.DORTELOR.Entity.DA_Authority model)
        {
            // Overwrites the same four columns as Add on rows whose 角色 matches and leaves 父角色
            // untouched; if no row matches, nothing changes.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update DA_Authority set ");
            strSql.Append("职务=@职务,");
            strSql.Append("工作机构=@工作机构,");
            strSql.Append("内容=@内容,");
            strSql.Append("角色职责描述=@角色职责描述");
            strSql.Append(" where 角色=@角色");
            SqlParameter[] parameters = {
					new SqlParameter("@职务", SqlDbType.VarChar,1500),
					new SqlParameter("@工作机构", SqlDbType.VarChar,550),
					new SqlParameter("@内容", SqlDbType.VarChar,2500),					
					new SqlParameter("@角色职责描述", SqlDbType.VarChar,5500),
					new SqlParameter("@角色", SqlDbType.Int,4)};
            parameters[0].Value = model.职务;
            parameters[1].Value = model.工作机构;
            parameters[2].Value = model.内容;
            parameters[3].Value = model.角色职责描述;
            // @角色 is the fifth parameter and is used only by the where clause.
            parameters[4].Value = model.角色;

            Result obj = base.ExecuteNonQuery(strSql.ToString(), parameters);
            return obj;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public Result Delete(int 角色)
        {

            // Removes the rows whose 角色 equals the argument.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from DA_Authority ");
            strSql.Append(" where 角色=@角色");
            SqlParameter[] parameters = {
					new SqlParameter("@角色", SqlDbType.Int,4)			};
            parameters[0].Value = 角色;

            Result obj = base.ExecuteNonQuery(strSql.ToString(), parameters);
            return obj;
        }


        /// <summary>
        /// 删除指定工作机构下的所有角色
        /// </summary>
        public Result Del_AllAuthority(string[] disID)
        {
            // Builds one numbered placeholder per organisation name, so every value stays a
            // parameter instead of being spliced into the SQL text.
            StringBuilder str_id = new StringBuilder();
            SqlParameter[] parameters = new SqlParameter[disID.Length];
            for (int i = 0; i < disID.Length; i++)
            {
                // A comma goes only between entries; for example, {"A","B"} yields
                // "@工作机构0,@工作机构1".
                if (i > 0) str_id.Append(",");
                str_id.Append("@工作机构" + i);
                parameters[i] = new SqlParameter("@工作机构" + i, SqlDbType.VarChar, 550);
                // A null entry is sent as an empty string, so it matches rows whose 工作机构 is empty.
                parameters[i].Value = disID[i] ?? "";
            }

            // With an empty array the text becomes "in()", which is not valid T-SQL.
            string strSql = "delete from DA_Authority where 工作机构 in(" + str_id.ToString() + ")";

            Result obj = base.ExecuteNonQuery(strSql, parameters);
            return obj;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public LANBEREX.DORTELOR.Entity.DA_Authority GetModel(int 角色)
        {

            // Returns null when no row has this 角色; otherwise it returns an entity filled from the
            // first row.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 角色,职务,工作机构,内容,父角色,角色职责描述 from DA_Authority ");
            strSql.Append(" where 角色=@角色");
            SqlParameter[] parameters = {
					new SqlParameter("@角色", SqlDbType.Int,4)			};
            parameters[0].Value = 角色;

            LANBEREX.DORTELOR.Entity.DA_Authority model = new LANBEREX.DORTELOR.Entity.DA_Authority();
            DataSet ds = base.ExecuteReturnDS(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Each column is copied only when its text is non-empty, and a DBNull value gives
                // an empty ToString, so a NULL column leaves the entity's default in place.
                if (ds.Tables[0].Rows[0]["角色"] != null && ds.Tables[0].Rows[0]["角色"].ToString() != "")
                {
                    // The key is read back as text and parsed with int.Parse.
                    model.角色 = int.Parse(ds.Tables[0].Rows[0]["角色"].ToString());
                }
                if (ds.Tables[0].Rows[0]["职务"] != null && ds.Tables[0].Rows[0]["职务"].ToString() != "")
                {
                    model.职务 = ds.Tables[0].Rows[0]["职务"].ToString();
                }
                if (ds.Tables[0].Rows[0]["工作机构"] != null && ds.Tables[0].Rows[0]["工作机构"].ToString() != "")
                {
                    model.工作机构 = ds.Tables[0].Rows[0]["工作机构"].ToString();
                }
                if (ds.Tables[0].Rows[0]["内容"] != null && ds.Tables[0].Rows[0]["内容"].ToString() != "")
                {
                    model.内容 = ds.Tables[0].Rows[0]["内容"].ToString();
                }
                if (ds.Tables[0].Rows[0]["父角色"] != null && ds.Tables[0].Rows[0]["父角色"].ToString() != "")
                {
                    model.父角色 = ds.Tables[0].Rows[0]["父角色"].ToString();
                }
                if (ds.Tables[0].Rows[0]["角色职责描述"] != null && ds.Tables[0].Rows[0]["角色职责描述"].ToString() != "")
                {
                    model.角色职责描述 = ds.Tables[0].Rows[0]["角色职责描述"].ToString();
                }
                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // strWhere is appended after "where" as raw SQL text; a blank or whitespace-only value
            // returns the whole table, and a null value throws when Trim is called.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select 角色,职务,工作机构,内容,父角色,角色职责描述 ");
            strSql.Append(" FROM DA_Authority ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return base.ExecuteReturnDS(strSql.ToString());
        }

        /// <summary>
        /// 获得文件树角色的模块显示
        /// </summary>
        public DataTable getRoleList()
        {
            // Lists the DA_FormInfo entries whose RoleDisplay is 'block', ordered by orderno, and
            // builds name from 编号, a space and 软件显示表单名称.
            string strSql = "select id,(编号+' '+软件显示表单名称) as 'name',Sign from DA_FormInfo where RoleDisplay='block' order by orderno asc";
            return base.ExecuteReturnDS(strSql).Tables[0];
        }

        /// <summary>
        /// 文档树
        /// </summary>
        /// <returns></returns>
        public DataTable getFromTree()
        {
            // Returns every column and row of FromTree as the first table of the result.
            string strSql = "select * from FromTree";
            return base.ExecuteReturnDS(strSql).Tables[0];
        }

        /// <summary>
        /// 得到所有工作机构
        /// </summary>
        /// <returns></returns>
        public DataSet getAllModel()
        {

            // Grouping by 工作机构 makes each organisation name appear once.
            return base.ExecuteReturnDS("select 工作机构 from DA_Authority where 工作机构<>NULL or 工作机构<>'' group by 工作机构");
        }

        /// <summary>
        /// 获取所有角色
        /// </summary>
        /// <returns></returns>
        public DataSet getAllRoleModel()
        {
            return base.ExecuteReturnDS("select * from DA_Authority where 工作机构<>NULL or 工作机构<>''");
        }
        /// <summary>
        /// 根据表名 获取多个角色
        /// </summary>
        /// <returns></returns>
        public string getRoleByTableName(string tablename)
        {
            StringBuilder StrReturn = new StringBuilder();
            // 内容 holds a comma-separated list of DA_FormInfo IDs; wrapping both the list and the
            // ID in commas makes CHARINDEX match whole entries only, so ID 3 is found in ",3,12,"
            // but not in ",13,".
            string strSql = "select A.角色 from DA_Authority A left join DA_FormInfo B on CHARINDEX(','+CONVERT(varchar(50),B.ID)+',',','+A.内容+',',0)>0 where B.表单名称=@表单名称";
            SqlParameter[] parameters = {
					new SqlParameter("@表单名称", SqlDbType.VarChar,500)			};
            // A null table name is sent as an empty string.
            parameters[0].Value = tablename ?? "";
            DataTable result = base.ExecuteReturnDS(strSql, parameters).Tables[0];
            // Each role is written followed by a comma, so roles 5 and 8 give "5,8,".
            for (int i = 0; i < result.Rows.Count; i++)
            {
                StrReturn.Append((result.Rows[i][0].ToString() + ","));
            }
            if (StrReturn.ToString().Length > 0)
            {
                // The leading comma completes the form ",5,8,", and no matching rows give an empty
                // string.
                return "," + StrReturn.ToString();
            }
            else
                return StrReturn.ToString();

        }

        /// <summary>
        /// 获取所有部门代码
        /// </summary>
        /// <returns></returns>
        public string getbumendaima()
        {
            StringBuilder StrReturn = new StringBuilder();
            // Uses the same comma-joined pattern as getRoleByTableName, reading the first column
            // of each row of 部门代码; an empty table yields "".
            string strSql = "select 部门代码 from 部门代码";
            DataTable result = base.ExecuteReturnDS(strSql).Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                StrReturn.Append((result.Rows[i][0].ToString() + ","));
            }
            if (StrReturn.ToString().Length > 0)
            {
                return "," + StrReturn.ToString();
            }
            else
                return StrReturn.ToString();

        }


        /// <summary>
        /// 获取所有部门名称
        /// </summary>
        /// <returns></returns>
        public string getbumenmingcheng()
        {
            StringBuilder StrReturn = new StringBuilder();
            // Same pattern over 部门名称; names are joined as stored, so a name that contains a comma
            // splits into extra entries for a caller that searches by ",name,".
            string strSql = "select 部门名称 from 部门代码";
            DataTable result = base.ExecuteReturnDS(strSql).Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                StrReturn.Append((result.Rows[i][0].ToString() + ","));
            }
            if (StrReturn.ToString().Length > 0)
            {
                return "," + StrReturn.ToString();
            }
            else
                return StrReturn.ToString();

        }


        /// <summary>
        /// 获取所有试基地编号
        /// </summary>
        /// <returns></returns>
        public string getshijianjididaima()
        {
            StringBuilder StrReturn = new StringBuilder();
            // Same pattern over 基地编号 from DA_BaseCode, with row order as returned by the unordered
            // select.
            string strSql = "select 基地编号 from DA_BaseCode";
            DataTable result = base.ExecuteReturnDS(strSql).Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                StrReturn.Append((result.Rows[i][0].ToString() + ","));
            }
            if (StrReturn.ToString().Length > 0)
            {
                return "," + StrReturn.ToString();
            }
            else
                return StrReturn.ToString();

        }


        /// <summary>
        /// 获取所有试基地名称
        /// </summary>
        /// <returns></returns>
        public string getshijianjidimingcheng()
        {
            StringBuilder StrReturn = new StringBuilder();
            // Same pattern over 基地名称 from DA_BaseCode; its entries line up with
            // getshijianjididaima only if both selects return rows in the same order.
            string strSql = "select 基地名称 from DA_BaseCode";
            DataTable result = base.ExecuteReturnDS(strSql).Tables[0];
            for (int i = 0; i < result.Rows.Count; i++)
            {
                StrReturn.Append((result.Rows[i][0].ToString() + ","));
            }
            if (StrReturn.ToString().Length > 0)
            {
                return "," + StrReturn.ToString();
            }
            else
                return StrReturn.ToString();

        }

        /// <summary>
        /// 根据部门得到该部门所有角色
        /// </summary>
        /// <param name="DepName"></param>
        /// <returns></returns>
        public DataSet getRoleByDepName(string DepName)
        {
            // This empty DataSet is replaced by the query result below.
            DataSet ds = new DataSet();

            // The match on 工作机构 is exact, unlike the in-list used by Del_AllAuthority.
            string strSql = "select * from DA_Authority where 工作机构=@工作机构";
            SqlParameter[] parameters = {
					new SqlParameter("@工作机构", SqlDbType.VarChar,550)			};
            // A null name becomes an empty string, so it returns only rows whose 工作机构 is empty.
            parameters[0].Value = DepName ?? "";
            ds = ExecuteReturnDS(strSql, parameters);
            return ds;
        }

    }
}
