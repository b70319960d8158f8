/*
 * Serves the data-entry pages. It finds the roles a user belongs to and the forms those roles may
 * fill, and it reads, counts, totals, copies and deletes rows of the form tables named by
 * DA_FormInfo.表单名称. Form settings are read one column at a time through FormValue, which goes
 * through Value and Table. Every table and column name put into SQL text is bracket-quoted by Tb
 * or Col. The current school and year come from the first row of 当前学校, either through CurrentWhere
 * or inline subqueries. Several methods append caller-built where and order fragments verbatim, so
 * those fragments must already be valid SQL.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 填报权限: 用户的角色, 角色可填报的表单; 数据表单(DA_FormInfo.表单名称)的行的读取、统计与删除
    /// 数据表单的行以 序号 为主键, 以 学校代码、学年、录入人(用户ID) 区分; 表名_Lin 存放导入时出错的行
    /// </summary>
    public class GetEditPermissionDA : BaseDA
    {
        /// <summary>
        /// 用户所属的角色(角色, 职务, 工作机构)
        /// </summary>
        public DataTable getPermission(string userID)
        {
            string commStr = "select A.角色,A.职务,A.工作机构 from DA_Authority A inner join DA_RoleConfig B on A.角色=B.角色 where B.教工编号=@UserID";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@UserID", userID ?? "", DbType.String) };
            // Tables[0] is read without a count check, so this relies on ExecuteReturnDS returning
            // at least one table.
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 角色可填报的表单(id, 编号, 软件显示表单名称, 表单名称)
        /// </summary>
        public DataTable getFrom(string role)
        {
            // A role's 内容 holds form IDs as a comma list. Wrapping both the ID and the list in
            // commas makes CHARINDEX match whole items only. For example, with 内容 "3,12", form 1
            // is not matched because ",1," is not in ",3,12,", but form 12 is.
            string commStr = "select B.ID as id,B.编号,B.软件显示表单名称,B.表单名称 from DA_Authority A inner join DA_FormInfo B on CHARINDEX(','+CONVERT(varchar(50),B.ID)+',',','+A.内容+',',0)>0 where A.角色=@角色 order by B.orderno";
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@角色", role ?? "", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 用户所属各角色可填报的表单(ID, 编号, 软件显示表单名称, 表单名称, 表单类型), 每个表单一行
        /// </summary>
        public DataTable getFromByUser(int userID)
        {
            // exists is used instead of a join, so a form granted by several of the user's roles
            // still yields a single row.
            string commStr = "select F.ID,F.编号,F.软件显示表单名称,F.表单名称,F.表单类型 from DA_FormInfo F where exists (select 1 from DA_Authority A inner join DA_RoleConfig B on A.角色=B.角色"
                + " where B.教工编号=@UserID and CHARINDEX(','+CONVERT(varchar(50),F.ID)+',',','+A.内容+',',0)>0) order by F.orderno";
            return Table(commStr, AddSqlParameter("@UserID", userID, DbType.Int32));
        }

        /// <summary>
        /// 表单的设置(DA_FormInfo 的行: 编号, 软件显示表单名称, 表单类型, 读取基本数据, ...)
        /// </summary>
        public DataTable getAllinfoTableName(string table)
        {
            return Table("select * from DA_FormInfo where 表单名称=@Table", AddSqlParameter("@Table", table ?? "", DbType.String));
        }

        /// <summary>
        /// 学校的填报状态: 当前学校.ReadOnly (r 已停止采集, w 采集中)
        /// </summary>
        public string getSchoolEditFlag(string schoolID)
        {
            return Value("select ReadOnly from 当前学校 where CurrentSchoolID=@SchoolID", AddSqlParameter("@SchoolID", schoolID ?? "", DbType.String));
        }

        /// <summary>
        /// 表单的显示名称(软件显示表单名称)
        /// </summary>
        public string getSNbyTableName(string table)
        {
            return FormValue("软件显示表单名称", table);
        }

        /// <summary>
        /// 表单的编号与显示名称(编号 软件显示表单名称)
        /// </summary>
        public string getSNbyTableName2(string table)
        {
            return Value("select 编号+' '+软件显示表单名称 from DA_FormInfo where 表单名称=@Table", AddSqlParameter("@Table", table ?? "", DbType.String));
        }

        /// <summary>
        /// 表单在导出工作簿中的工作表名(SheelName)
        /// </summary>
        public string getSheetNamebyTableName(string table)
        {
            return FormValue("SheelName", table);
        }

        /// <summary>
        /// 表单类型: 0 单行(每校或每个录入人一行), 1 多行
        /// </summary>
        public string getIsMultirowTable(string table)
        {
            return FormValue("表单类型", table);
        }

        /// <summary>
        /// 是否按录入人管理行: 1 是(单行表单每个录入人一行), 0 否(单行表单全校一行)
        /// </summary>
        public string getISRowUserTable(string table)
        {
            string value = FormValue("行级管理", table);
            // A missing form or an empty setting counts as "0", which is the whole-school mode.
            return value == "" ? "0" : value;
        }

        /// <summary>
        /// 表单在当前学校、学年由该录入人填写的行数
        /// </summary>
        public int getCountIsEditTableByUser(string table, string userID)
        {
            // The user filter is a parameter; the school and year come from CurrentWhere.
            return ExecuteScalarCount("select count(1) from " + Tb(table) + CurrentWhere() + " and 录入人=@UserID",
                new SqlParameter[] { AddSqlParameter("@UserID", userID ?? "", DbType.String) });
        }

        /// <summary>
        /// 表单在当前学校、学年的行数
        /// </summary>
        public int getCountIsEditTable(string table)
        {
            return ExecuteScalarCount("select count(1) from " + Tb(table) + CurrentWhere());
        }

        /// <summary>
        /// 列表的查询字段(itemname 显示, template 列名): 表单的列, 不含公共列
        /// </summary>
        public DataTable getTableField(string table)
        {
            return Table("select COLUMN_NAME as itemname,COLUMN_NAME as template from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME=@Table"
                + " and COLUMN_NAME not in ('序号','学校代码','学年','录入人','二级院系','角色','审核类型','审核状态','审核人','Yanzheng') order by ORDINAL_POSITION",
                AddSqlParameter("@Table", table ?? "", DbType.String));
        }

        /// <summary>
        /// 表单的数值列(TableField 列名, TitileWidth 列宽), 列表的统计行对这些列求和
        /// </summary>
        public DataTable getTableNumField(string table)
        {
            return Table("select COLUMN_NAME as TableField,'80' as TitileWidth from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME=@Table"
                + " and DATA_TYPE in ('int','bigint','smallint','tinyint','decimal','numeric','float','real','money') and COLUMN_NAME<>'序号' order by ORDINAL_POSITION",
                AddSqlParameter("@Table", table ?? "", DbType.String));
        }

        /// <summary>
        /// 统计行: 表单的各数值列在当前学校、条件 where 下的和; 表单没有数值列时为 null
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="where">条件, 如 [学年]='2024' and (录入人='5')</param>
        public DataTable getTableCount(string table, string where)
        {
            DataTable fields = getTableNumField(table);
            // null rather than an empty table signals that there is nothing to total.
            if (fields.Rows.Count == 0)
            {
                return null;
            }
            StringBuilder cols = new StringBuilder();
            foreach (DataRow dr in fields.Rows)
            {
                string col = Col(dr["TableField"].ToString());
                // isnull turns the NULL sum of zero matching rows into 0, and each sum keeps its
                // column's name, e.g. ",isnull(sum([人数]),0) as [人数]".
                cols.Append(",isnull(sum(" + col + "),0) as " + col);
            }
            // Substring(1) drops the leading comma. where follows "and" verbatim, so it must be a
            // non-empty condition.
            string commStr = "select " + cols.ToString().Substring(1) + " from " + Tb(table)
                + " where 学校代码=(select top 1 CurrentSchoolID from 当前学校) and " + where;
            DataSet ds = ExecuteReturnDS(commStr);
            return ds.Tables.Count > 0 ? ds.Tables[0] : null;
        }

        /// <summary>
        /// 列表中 序号 列(OrderWidth) 或 录入人 列(UserWidth) 的宽度, 未设置时为空
        /// </summary>
        public string getTableWidthbyTableName(string type, string table)
        {
            // Only these two setting columns can be read; any other type returns empty without
            // querying.
            if (type != "OrderWidth" && type != "UserWidth")
            {
                return string.Empty;
            }
            return FormValue(type, table);
        }

        /// <summary>
        /// 表单的行(含 学校代码、学年、二级院系、序号、录入人 等全部列)
        /// </summary>
        /// <param name="schoolID">学校代码</param>
        /// <param name="tableSpec">表名; 排序时为 表名@表名.列 asc|desc; 以 _Lin 结尾时读 表名_Lin</param>
        /// <param name="userOrAdmin">admin 读全部录入人的行, 否则为录入人(用户ID)</param>
        /// <param name="year">学年</param>
        /// <param name="where">条件(不含 where), 如 1=1</param>
        public DataTable getDataBySchoolAndTableName(string schoolID, string tableSpec, string userOrAdmin, string year, string where)
        {
            string spec = tableSpec ?? "";
            bool lin = spec.EndsWith("_Lin");
            if (lin)
            {
                spec = spec.Substring(0, spec.Length - 4);
            }
            string table = spec;
            string order = "[序号]";
            int at = spec.IndexOf('@');
            if (at > -1)
            {
                table = spec.Substring(0, at);
                order = spec.Substring(at + 1);
            }
            List<SqlParameter> paras = new List<SqlParameter>();
            paras.Add(AddSqlParameter("@SchoolID", schoolID ?? "", DbType.String));
            paras.Add(AddSqlParameter("@Year", year ?? "", DbType.String));
            // The alias is always the base table name, so order expressions written as 表名.列 also
            // work when the _Lin table is read.
            string commStr = "select * from " + Tb(lin ? table + "_Lin" : table) + " as " + Col(table) + " where 学校代码=@SchoolID and 学年=@Year";
            // Any value other than "admin", including null (sent as ""), becomes the 录入人 filter.
            if (userOrAdmin != "admin")
            {
                commStr += " and 录入人=@UserID";
                paras.Add(AddSqlParameter("@UserID", userOrAdmin ?? "", DbType.String));
            }
            if (!string.IsNullOrEmpty(where))
            {
                // Parentheses keep an or inside where from escaping the school and year
                // conditions.
                commStr += " and (" + where + ")";
            }
            // order is appended verbatim; without an @ in the spec it is [序号].
            commStr += " order by " + order;
            return Table(commStr, paras.ToArray());
        }

        /// <summary>
        /// 删除一行(序号)
        /// </summary>
        /// <returns>删除了一行时为 true</returns>
        public bool delData(string table, string id)
        {
            // ExecuteSql's affected-row count is compared with 0, so a 序号 that matches nothing
            // gives false.
            return ExecuteSql("delete from " + Tb(table) + " where 序号=@ID", AddSqlParameter("@ID", id ?? "", DbType.String)) > 0;
        }

        /// <summary>
        /// 按条件删除行
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="where">接在 where 1=1 后的条件, 如 and [录入人]='5'</param>
        public bool delallData(string table, string where)
        {
            // where follows "where 1=1 " and must begin with "and"; an empty where deletes every
            // row of the table. The result only says the statement ran, not that any rows were
            // removed.
            return ExecuteNonQuery("delete from " + Tb(table) + " where 1=1 " + where).Success;
        }

        /// <summary>
        /// 执行数据处理的存储过程 procName (clearDataTable: 数据清理; 一键计算: 表值统计), 成功时为 true
        /// </summary>
        public bool delallData(string procName)
        {
            // The procedure runs with no parameters, and only its Success flag is returned.
            return ExecuteProcNonQuery(procName, new SqlParameter[0]).Success;
        }

        /// <summary>
        /// 执行语句(表单的 读取数据sql 等)
        /// </summary>
        public bool execProc(string sql)
        {
            return ExecuteNonQuery(sql).Success;
        }

        /// <summary>
        /// 执行 表值统计 中 表编号 1.13 的统计语句(复转军人及退役士兵情况 的列表显示前)
        /// </summary>
        public void excu113Set()
        {
            // Value gives "" when 1.13 has no row, and nothing is run then.
            string sql = Value("select 统计sql from 表值统计 where 表编号='1.13'");
            if (sql != "")
            {
                ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// 把用户在 fromYear 学年填写的行复制到 toYear 学年(当前学校); 只复制用户可填报的表单
        /// </summary>
        /// <param name="fromYear">源学年</param>
        /// <param name="toYear">目标学年</param>
        /// <param name="ids">表单(DA_FormInfo.ID)的逗号列表</param>
        /// <param name="userID">录入人</param>
        /// <returns>复制的行数</returns>
        public int CopyData(string fromYear, string toYear, string ids, string userID)
        {
            int uid;
            // A non-numeric userID or an empty ids list copies nothing and returns 0.
            if (!int.TryParse(userID, out uid) || string.IsNullOrEmpty(ids))
            {
                return 0;
            }
            // IDs are compared as exact strings, so spaces matter: "3, 5" matches form 3 but not
            // form 5.
            List<string> chosen = new List<string>(ids.Split(','));
            int count = 0;
            // Only forms the user may fill are walked, so IDs in ids outside that set are ignored.
            foreach (DataRow form in getFromByUser(uid).Rows)
            {
                if (!chosen.Contains(form["ID"].ToString()))
                {
                    continue;
                }
                string table = form["表单名称"].ToString();
                // 序号 is left out so the identity column gives the copies new keys.
                DataTable fields = Table("select COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME=@Table and COLUMN_NAME<>'序号' order by ORDINAL_POSITION",
                    AddSqlParameter("@Table", table, DbType.String));
                // A form whose table does not exist has no columns and is skipped.
                if (fields.Rows.Count == 0)
                {
                    continue;
                }
                StringBuilder cols = new StringBuilder();
                StringBuilder vals = new StringBuilder();
                foreach (DataRow dr in fields.Rows)
                {
                    string col = Col(dr[0].ToString());
                    cols.Append("," + col);
                    // Every column is copied as is except 学年, which takes @ToYear. For example,
                    // columns 学校代码, 学年, 姓名 give "([学校代码],[学年],[姓名]) select [学校代码],@ToYear,[姓名]".
                    vals.Append("," + (dr[0].ToString() == "学年" ? "@ToYear" : col));
                }
                // Source rows are limited to the current school, fromYear and this user. Rows
                // already in toYear are not checked, so a second call inserts the rows again.
                string commStr = "insert into " + Tb(table) + " (" + cols.ToString().Substring(1) + ") select " + vals.ToString().Substring(1) + " from " + Tb(table)
                    + " where 学校代码=(select top 1 CurrentSchoolID from 当前学校) and 学年=@FromYear and 录入人=@UserID order by 序号";
                // count adds up the rows inserted across all the chosen forms.
                count += ExecuteSql(commStr, AddSqlParameter("@ToYear", toYear ?? "", DbType.String), AddSqlParameter("@FromYear", fromYear ?? "", DbType.String),
                    AddSqlParameter("@UserID", userID, DbType.String));
            }
            return count;
        }

        /// <summary>
        /// 权限查询: mode 1 按用户(姓名或登录名), 2 按表单(编号或名称); 列: 登录名, 姓名, 角色, 表单编号, 表单名称
        /// </summary>
        public DataTable QueryPopedom(string mode, string keyword)
        {
            // The 角色 column shows 职务, or 工作机构 when 职务 is null or empty. Forms are matched to the
            // role's 内容 list with the same comma-wrapped CHARINDEX test used in getFrom.
            string commStr = "select U.LoginName as 登录名,U.UserName as 姓名,case when isnull(A.职务,'')='' then A.工作机构 else A.职务 end as 角色,"
                + "F.编号 as 表单编号,F.软件显示表单名称 as 表单名称 from [User] U inner join DA_RoleConfig C on C.教工编号=U.UserID"
                + " inner join DA_Authority A on A.角色=C.角色"
                + " inner join DA_FormInfo F on CHARINDEX(','+CONVERT(varchar(50),F.ID)+',',','+A.内容+',',0)>0";
            // Any mode other than "2", including null, searches users.
            if (mode == "2")
            {
                commStr += " where F.编号 like @Like or F.软件显示表单名称 like @Like or F.表单名称 like @Like";
            }
            else
            {
                commStr += " where U.UserName like @Like or U.LoginName like @Like";
            }
            commStr += " order by U.LoginName,F.orderno";
            // The keyword is wrapped in % for a contains match; % or _ typed in the keyword still
            // act as LIKE wildcards.
            SqlParameter[] paras = new SqlParameter[] { AddSqlParameter("@Like", "%" + (keyword ?? "") + "%", DbType.String) };
            return ExecuteReturnDS(commStr, paras).Tables[0];
        }

        /// <summary>
        /// 当前采集年度(当前学校.CurrentYear)
        /// </summary>
        public string getCurrentYear()
        {
            return Value("select top 1 CurrentYear from 当前学校");
        }

        /// <summary>
        /// 表单的名称(软件显示表单名称)
        /// </summary>
        public string getTableMingcheng(string table)
        {
            return FormValue("软件显示表单名称", table);
        }

        /// <summary>
        /// 表单类型: 0 单行, 1 多行
        /// </summary>
        public string getTableTypebyTableName(string table)
        {
            return FormValue("表单类型", table);
        }

        /// <summary>
        /// 表单是否读取人员基本数据(读取基本数据: 1 是)
        /// </summary>
        public string getMoRen(string table)
        {
            return FormValue("读取基本数据", table);
        }

        /// <summary>
        /// 单行表单在当前学校、学年是否已有行: 按录入人管理时为该用户的行, 否则为全校的行
        /// </summary>
        public bool getIsEditTable(string table, string userID)
        {
            // Only 行级管理 "1" switches to per-user counting; anything else counts the whole school's
            // rows.
            if (getISRowUserTable(table) == "1")
            {
                return getCountIsEditTableByUser(table, userID) > 0;
            }
            return getCountIsEditTable(table) > 0;
        }

        /// <summary>
        /// 表单的行(含全部列), 不限录入人
        /// </summary>
        /// <param name="schoolID">学校代码</param>
        /// <param name="table">表名; 以 _Lin 结尾时读 表名_Lin</param>
        /// <param name="year">学年</param>
        /// <param name="where">条件(不含 where), 可用表的列, 及录入人的 [User] 列(如 ErJiYuanxi)</param>
        /// <param name="order">排序, 如 排序 或 表名.列 desc; 为空时按 序号</param>
        public DataTable getDataBySchoolAndTableName(string schoolID, string table, int year, string where, string order)
        {
            string name = table ?? "";
            // The alias drops _Lin, so where and order can name the base table whichever table is
            // read.
            string alias = name.EndsWith("_Lin") ? name.Substring(0, name.Length - 4) : name;
            // The left join keeps rows whose 录入人 has no [User] row and lets where use [User]
            // columns through U. UserID is converted to nvarchar(50) to compare with the text 录入人.
            string commStr = "select " + Col(alias) + ".* from " + Tb(name) + " as " + Col(alias)
                + " left join [User] U on convert(nvarchar(50),U.UserID)=" + Col(alias) + ".录入人"
                + " where " + Col(alias) + ".学校代码=@SchoolID and " + Col(alias) + ".学年=@Year";
            if (!string.IsNullOrEmpty(where))
            {
                commStr += " and (" + where + ")";
            }
            // A non-empty order is used verbatim; otherwise rows are ordered by the alias's 序号.
            commStr += " order by " + (string.IsNullOrEmpty(order) ? Col(alias) + ".序号" : order);
            return Table(commStr, AddSqlParameter("@SchoolID", schoolID ?? "", DbType.String), AddSqlParameter("@Year", year.ToString(), DbType.String));
        }

        /// <summary>
        /// 删除所选的行(序号的逗号列表)
        /// </summary>
        /// <param name="table">表名(或 表名_Lin)</param>
        /// <param name="ids">序号的逗号列表</param>
        /// <param name="userID">删除人</param>
        /// <returns>删除了行时为 true</returns>
        public bool delPiliangData(string table, string ids, string userID)
        {
            List<string> keys = new List<string>();
            // Each item is trimmed and parsed as an integer, and items that are not numbers are
            // dropped. For example, "3, x,5" gives the list 3,5, which is why the keys can be
            // written straight into the in clause.
            foreach (string id in (ids ?? "").Split(','))
            {
                int n;
                if (int.TryParse(id.Trim(), out n))
                {
                    keys.Add(n.ToString());
                }
            }
            // With no valid number left, nothing is sent to the database.
            if (keys.Count == 0)
            {
                return false;
            }
            return ExecuteSql("delete from " + Tb(table) + " where 序号 in (" + string.Join(",", keys.ToArray()) + ")") > 0;
        }

        /// <summary>
        /// 删除列表中的行(dt 的 序号 列), 如全部删除时的当前列表
        /// </summary>
        /// <returns>删除成功为 true; dt 没有行时为 false</returns>
        public bool deletaDatasource(string table, DataTable dt)
        {
            // Returns false without deleting when dt is null, has no 序号 column or has no rows.
            if (dt == null || dt.Columns.IndexOf("序号") < 0 || dt.Rows.Count == 0)
            {
                return false;
            }
            List<string> ids = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                ids.Add(dr["序号"].ToString());
            }
            // Deletion goes through delPiliangData, so any 序号 value that is not an integer is
            // dropped there.
            return delPiliangData(table, string.Join(",", ids.ToArray()), "");
        }

        /// <summary>
        /// 管理员的全部删除: 删除列表中的行, 同 deletaDatasource
        /// </summary>
        public bool deletaDatasourceall(string table, DataTable dt)
        {
            return deletaDatasource(table, dt);
        }

        /// <summary>
        /// 修改一行的排序(列 排序)
        /// </summary>
        public bool Updatetableorderbyid(string table, string id, string value)
        {
            return ExecuteSql("update " + Tb(table) + " set 排序=@Value where 序号=@ID",
                AddSqlParameter("@Value", value ?? "", DbType.String), AddSqlParameter("@ID", id ?? "", DbType.String)) > 0;
        }

        #region 辅助

        /// <summary>
        /// 当前学校、学年条件
        /// </summary>
        private static string CurrentWhere()
        {
            // Both conditions read the first row of 当前学校, so they assume it holds a single current
            // school and year.
            return " where 学校代码=(select top 1 CurrentSchoolID from 当前学校) and 学年=(select top 1 CurrentYear from 当前学校)";
        }

        /// <summary>
        /// 表单设置中一列的值, 没有时为空
        /// </summary>
        private string FormValue(string column, string table)
        {
            // The setting's column name is bracket-quoted into the select list, and the form name
            // is passed as a parameter.
            return Value("select " + Col(column) + " from DA_FormInfo where 表单名称=@Table", AddSqlParameter("@Table", table ?? "", DbType.String));
        }

        /// <summary>
        /// 第一行第一列的值, 没有时为空
        /// </summary>
        private string Value(string commStr, params SqlParameter[] paras)
        {
            DataTable dt = Table(commStr, paras);
            // No row gives string.Empty; a DBNull value also turns into "" through ToString.
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : string.Empty;
        }

        /// <summary>
        /// 查询结果的第一个表, 出错时为空表
        /// </summary>
        private DataTable Table(string commStr, params SqlParameter[] paras)
        {
            DataSet ds = ExecuteReturnDS(commStr, paras);
            // A DataSet with no tables becomes an empty DataTable, so callers can read Rows.Count
            // without a null check.
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        private static string Tb(string table)
        {
            // A null name gives "[]"; a closing bracket is doubled, so a]b becomes [a]]b].
            return "[" + (table ?? "").Replace("]", "]]") + "]";
        }

        private static string Col(string column)
        {
            return "[" + (column ?? "").Replace("]", "]]") + "]";
        }

        #endregion
    }
}
