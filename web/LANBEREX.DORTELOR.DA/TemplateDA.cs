/*
 * Reads and writes the data forms registered in DA_FormInfo. It also serves lookups such as the
 * major catalogue and form defaults, paging, review flags, cross-checks and database summaries.
 * Form rows are keyed by 序号. A data ID shaped like 序号_Lin is redirected by LinTable to 表名_Lin
 * before Add, Edit, ExistsData or Del run. Writes build their column lists from GetFields, so
 * submitted keys that are not real columns are dropped, and column matching ignores case.
 * Sub-table rows point back to their main row through 表名 and 表单数据ID, and EditSub replaces them by
 * calling DelSub and then AddSub. Text values go in as parameters, but several methods append
 * caller-supplied table names, conditions or whole statements verbatim.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 表单模板数据层: 读写 DA_FormInfo 中登记的数据表单(表名即 表单名称)
    /// 数据表单的行以 序号(自增列)为主键, 列表页传来的数据ID即 序号;
    /// 每个数据表单都有 学校代码, 学年, 录入人, 序号, 二级院系 等公共列
    /// </summary>
    public class TemplateDA : BaseDA
    {
        /// <summary>
        /// 数据表单的主键列
        /// </summary>
        private const string KeyField = "序号";

        #region 读取表单数据
        /// <summary>
        /// 按数据ID取得一行表单数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="dataID">数据ID(序号)</param>
        /// <returns>键为小写列名; 无此行时各列的值为空串; 查询失败返回null</returns>
        public Hashtable GetByID(string tableName, string dataID)
        {
            // Only 序号 is matched, so the row is returned whichever school or year it belongs to.
            string sql = "select * from " + Tb(tableName) + " where " + KeyField + "=@DataID";
            SqlParameter[] pms = {
                AddSqlParameter("@DataID", dataID ?? "", DbType.String)
            };
            // A DataSet with no table gives null; a table with no matching row gives a Hashtable
            // whose values are all "".
            return ToHashtable(ExecuteReturnDS(sql, pms));
        }

        /// <summary>
        /// 按数据ID、学校、学年取得一行表单数据
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="dataID">数据ID(序号), 新增时为-1</param>
        /// <param name="schoolID">学校代码</param>
        /// <param name="year">学年</param>
        /// <returns>键为小写列名; 无此行时各列的值为空串; 查询失败返回null</returns>
        public Hashtable GetByIDS(string tableName, string dataID, string schoolID, string year)
        {
            // With a new-form data ID of -1, no row matches, and the result is a Hashtable of the
            // table's columns with "" values.
            string sql = "select * from " + Tb(tableName) + " where " + KeyField + "=@DataID and 学校代码=@学校代码 and 学年=@学年";
            SqlParameter[] pms = {
                AddSqlParameter("@DataID", dataID ?? "", DbType.String),
                AddSqlParameter("@学校代码", schoolID ?? "", DbType.String),
                AddSqlParameter("@学年", year ?? "", DbType.String)
            };
            return ToHashtable(ExecuteReturnDS(sql, pms));
        }

        /// <summary>
        /// 取得子表中属于某条表单数据的各行
        /// 子表以 表名(主表名)、表单数据ID(主表的数据ID) 两列关联主表
        /// </summary>
        /// <param name="subTableName">子表名</param>
        /// <param name="whereTableName">主表名</param>
        /// <param name="dataID">主表数据ID</param>
        public DataSet GetByID(string subTableName, string whereTableName, string dataID)
        {
            // Rows come back in ID order, so the sub-table must have an ID column.
            string sql = "select * from " + Tb(subTableName) + " where 表名=@表名 and 表单数据ID=@表单数据ID order by ID";
            SqlParameter[] pms = {
                AddSqlParameter("@表名", whereTableName ?? "", DbType.String),
                AddSqlParameter("@表单数据ID", dataID ?? "", DbType.String)
            };
            return ExecuteReturnDS(sql, pms);
        }

        /// <summary>
        /// 按数据ID取得表单数据
        /// </summary>
        public DataSet getInfoList(string tableName, string dataID)
        {
            string sql = "select * from " + Tb(tableName) + " where " + KeyField + "=@DataID";
            SqlParameter[] pms = {
                AddSqlParameter("@DataID", dataID ?? "", DbType.String)
            };
            return ExecuteReturnDS(sql, pms);
        }

        /// <summary>
        /// 取得数据(下拉列表等): select 列 from 表 [where 条件] [order by 排序]
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="cols">列, 第一列为值, 第二列为显示文字</param>
        /// <param name="where">条件(不含where), 可为空</param>
        /// <param name="order">排序(不含order by), 可为空</param>
        public DataSet GetData(string table, string cols, string where, string order)
        {
            // table, cols, where and order are all placed in the statement verbatim, with no
            // quoting.
            string sql = "select " + cols + " from " + table;
            if (!string.IsNullOrEmpty(where))
                sql += " where " + where;
            if (!string.IsNullOrEmpty(order))
                sql += " order by " + order;
            return ExecuteReturnDS(sql);
        }
        #endregion

        #region 增删改表单数据
        /// <summary>
        /// 添加一行表单数据
        /// </summary>
        /// <param name="formName">表名</param>
        /// <param name="id">学校代码</param>
        /// <param name="table">列名-值, 不是表中列的键被忽略</param>
        /// <param name="dataID">数据ID(新增时为-1; 形如 序号_Lin 时写入 表名_Lin)</param>
        /// <param name="school">当前学校(学校代码、学年)</param>
        /// <param name="insertID">录入人</param>
        /// <returns>执行结果, Tag为新行的序号</returns>
        public Result Add(string formName, string id, Hashtable table, string dataID, CurrentSchool school, string insertID)
        {
            // LinTable may change both formName and dataID, so it must run before GetFields reads
            // the columns.
            LinTable(ref formName, ref dataID);
            List<string> fields = GetFields(formName);
            StringBuilder cols = new StringBuilder();
            StringBuilder vals = new StringBuilder();
            List<SqlParameter> pms = new List<SqlParameter>();

            //公共列: 学校代码、学年、录入人
            AddCommon(fields, "学校代码", school.currentSchoolID, cols, vals, pms);
            AddCommon(fields, "学年", school.currentYear, cols, vals, pms);
            AddCommon(fields, "录入人", insertID, cols, vals, pms);

            int i = 0;
            foreach (DictionaryEntry de in table)
            {
                string field = FindField(fields, de.Key.ToString());
                // Keys that are not columns of the table are skipped, as are 序号 and the common
                // columns, so a form cannot overwrite them.
                if (field == null || IsSystemField(field))
                    continue;
                cols.Append("," + Col(field));
                vals.Append(",@p" + i);
                // A null value is stored as "", not NULL, and every value is sent as a string for
                // the server to convert.
                pms.Add(AddSqlParameter("@p" + i, de.Value == null ? "" : de.Value.ToString(), DbType.String));
                i++;
            }
            // cols stays empty only when the table has none of the common columns and no key
            // matched a column, for example when the table does not exist.
            if (cols.Length == 0)
            {
                Result none = new Result();
                none.Success = false;
                none.Message = "没有可添加的数据";
                return none;
            }

            // select @@IDENTITY runs in the same batch, so ExecuteScalar returns the identity
            // value just assigned to the new 序号.
            string sql = "insert into " + Tb(formName) + " (" + cols.ToString().Substring(1) + ") values (" + vals.ToString().Substring(1) + ");select @@IDENTITY";
            Result r = ExecuteScalar(sql, pms.ToArray());
            // A null Tag means no identity value came back, and the result is turned into a
            // failure.
            if (r.Tag == null)
            {
                r.Success = false;
                r.Message = "添加失败";
            }
            return r;
        }

        /// <summary>
        /// 修改一行表单数据(学校代码、学年、录入人不变)
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="id">学校代码</param>
        /// <param name="table">列名-值, 不是表中列的键被忽略</param>
        /// <param name="dataID">数据ID(序号, 或 序号_Lin)</param>
        /// <param name="school">当前学校</param>
        /// <param name="insertID">录入人(修改时不用)</param>
        public Result Edit(string tableName, string id, Hashtable table, string dataID, CurrentSchool school, string insertID)
        {
            // The _Lin redirect has to happen before GetFields so the columns of the _Lin table
            // are used.
            LinTable(ref tableName, ref dataID);
            List<string> fields = GetFields(tableName);
            StringBuilder sets = new StringBuilder();
            List<SqlParameter> pms = new List<SqlParameter>();
            int i = 0;
            foreach (DictionaryEntry de in table)
            {
                string field = FindField(fields, de.Key.ToString());
                if (field == null || IsSystemField(field))
                    continue;
                sets.Append("," + Col(field) + "=@p" + i);
                pms.Add(AddSqlParameter("@p" + i, de.Value == null ? "" : de.Value.ToString(), DbType.String));
                i++;
            }
            // With nothing to set, a new Result is returned and no statement runs.
            if (sets.Length == 0)
                return new Result();

            // The row is matched on 序号 and the school only; 学年 is not checked.
            string sql = "update " + Tb(tableName) + " set " + sets.ToString().Substring(1) + " where " + KeyField + "=@DataID and 学校代码=@学校代码";
            pms.Add(AddSqlParameter("@DataID", dataID ?? "", DbType.String));
            pms.Add(AddSqlParameter("@学校代码", school.currentSchoolID ?? "", DbType.String));
            return ExecuteNonQuery(sql, pms.ToArray());
        }

        /// <summary>
        /// 本校是否已有此数据ID的行
        /// </summary>
        public bool ExistsData(string tableName, string id, string dataID, CurrentSchool school)
        {
            // The same _Lin redirect as Add, so an ID like 15_Lin checks row 15 of 表名_Lin.
            LinTable(ref tableName, ref dataID);
            string sql = "select count(1) from " + Tb(tableName) + " where " + KeyField + "=@DataID and 学校代码=@学校代码";
            SqlParameter[] pms = {
                AddSqlParameter("@DataID", dataID ?? "", DbType.String),
                AddSqlParameter("@学校代码", school.currentSchoolID ?? "", DbType.String)
            };
            return ExecuteScalarCount(sql, pms) > 0;
        }

        /// <summary>
        /// 删除本校的一行表单数据
        /// </summary>
        public Result Del(string formName, string id, string dataID, CurrentSchool school)
        {
            LinTable(ref formName, ref dataID);
            // The school condition limits the delete to the current school's row with that 序号.
            string sql = "delete from " + Tb(formName) + " where " + KeyField + "=@DataID and 学校代码=@学校代码";
            SqlParameter[] pms = {
                AddSqlParameter("@DataID", dataID ?? "", DbType.String),
                AddSqlParameter("@学校代码", school.currentSchoolID ?? "", DbType.String)
            };
            return ExecuteNonQuery(sql, pms);
        }
        #endregion

        #region 子表
        /// <summary>
        /// 添加子表数据
        /// content 为子表各单元格: 名=值 以 &amp; 连接(值按URL编码), 名即单元格 $T_cell_ 之后的列名;
        /// 名以逗号开头($T_cell_,列名)或列名在本行已出现时开始新的一行
        /// </summary>
        /// <param name="tableName">主表名</param>
        /// <param name="dataID">主表数据ID</param>
        /// <param name="subtableName">子表名</param>
        /// <param name="content">子表内容</param>
        public Result AddSub(string tableName, string dataID, string subtableName, string content)
        {
            // Column names come from the sub-table, not from the main form.
            List<string> fields = GetFields(subtableName);
            StringBuilder sql = new StringBuilder();
            List<SqlParameter> pms = new List<SqlParameter>();
            pms.Add(AddSqlParameter("@表名", tableName ?? "", DbType.String));
            pms.Add(AddSqlParameter("@表单数据ID", dataID ?? "", DbType.String));
            int i = 0;
            // All rows share one parameter list, and i keeps counting across rows, so @p names
            // stay unique in the whole batch.
            foreach (Dictionary<string, string> row in ParseSubContent(content))
            {
                StringBuilder cols = new StringBuilder("表名,表单数据ID");
                StringBuilder vals = new StringBuilder("@表名,@表单数据ID");
                foreach (KeyValuePair<string, string> kv in row)
                {
                    string field = FindField(fields, kv.Key);
                    // ID and the two link columns are never taken from content; the link columns
                    // always come from the shared @表名 and @表单数据ID parameters.
                    if (field == null || field == "ID" || field == "表名" || field == "表单数据ID")
                        continue;
                    cols.Append("," + Col(field));
                    vals.Append(",@p" + i);
                    pms.Add(AddSqlParameter("@p" + i, kv.Value, DbType.String));
                    i++;
                }
                // Each parsed row becomes its own insert statement, and the statements are joined
                // with semicolons into one command.
                sql.Append("insert into " + Tb(subtableName) + " (" + cols + ") values (" + vals + ");");
            }
            // Empty content returns a new Result without touching the database.
            if (sql.Length == 0)
                return new Result();
            // All the inserts go to the server as a single command.
            return ExecuteNonQuery(sql.ToString(), pms.ToArray());
        }

        /// <summary>
        /// 修改子表数据: 删去原有各行, 再按内容添加
        /// </summary>
        public Result EditSub(string tableName, string dataID, string subtableName, string content)
        {
            // The old rows are deleted first and the new ones inserted in a separate call; if
            // AddSub fails, the deleted rows are not put back.
            Result r = DelSub(tableName, dataID, subtableName);
            if (!r.Success)
                return r;
            return AddSub(tableName, dataID, subtableName, content);
        }

        /// <summary>
        /// 删除子表中属于某条表单数据的各行
        /// </summary>
        public Result DelSub(string tableName, string dataID, string subtableName)
        {
            string sql = "delete from " + Tb(subtableName) + " where 表名=@表名 and 表单数据ID=@表单数据ID";
            SqlParameter[] pms = {
                AddSqlParameter("@表名", tableName ?? "", DbType.String),
                AddSqlParameter("@表单数据ID", dataID ?? "", DbType.String)
            };
            return ExecuteNonQuery(sql, pms);
        }
        #endregion

        #region 初审、复审
        /// <summary>
        /// 取得院系判断结果(受理)数据的ID
        /// </summary>
        /// <param name="dataID">表单数据ID</param>
        public string GetAcceptID(string dataID)
        {
            // Ordering by 提交记录ID desc picks the most recent submission for that data ID; the
            // result is "" when there is none.
            string sql = "select top 1 受理ID from SubmitRecord where 表单数据ID=@表单数据ID order by 提交记录ID desc";
            SqlParameter[] pms = {
                AddSqlParameter("@表单数据ID", dataID ?? "", DbType.String)
            };
            Result r = ExecuteScalar(sql, pms);
            return r.Tag == null ? "" : r.Tag.ToString();
        }

        /// <summary>
        /// 取得本科判断结果(审核)数据的ID
        /// </summary>
        /// <param name="dataID">表单数据ID</param>
        public string GetAuditID(string dataID)
        {
            string sql = "select top 1 审核ID from SubmitRecord where 表单数据ID=@表单数据ID order by 提交记录ID desc";
            SqlParameter[] pms = {
                AddSqlParameter("@表单数据ID", dataID ?? "", DbType.String)
            };
            Result r = ExecuteScalar(sql, pms);
            return r.Tag == null ? "" : r.Tag.ToString();
        }
        #endregion

        #region 控件的值
        /// <summary>
        /// 当前学校、当前学年在校生信息表中在读的学生数(其中在校生总数)
        /// </summary>
        public int getMQZXS()
        {
            // The in subqueries count students for every school and year listed in 当前学校, not just
            // the first row.
            string sql = "select count(1) from 在校生信息表 where 学籍状态='在读'"
                + " and 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)";
            return ExecuteScalarCount(sql);
        }

        /// <summary>
        /// 取得字段的默认值(表中该列声明的默认值)
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="key">列名</param>
        /// <returns>默认值, 没有时为空串</returns>
        public string getMorenzhi(string tableName, string key)
        {
            string sql = "select COLUMN_DEFAULT from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME=@TableName and COLUMN_NAME=@ColumnName";
            SqlParameter[] pms = {
                AddSqlParameter("@TableName", tableName ?? "", DbType.String),
                AddSqlParameter("@ColumnName", key ?? "", DbType.String)
            };
            Result r = ExecuteScalar(sql, pms);
            // No such column, or a column with no default, gives "".
            if (r.Tag == null || r.Tag == DBNull.Value)
                return "";

            //默认值形如 ('文字')、(N'文字')、((0))
            string value = r.Tag.ToString().Trim();
            // Outer parentheses are peeled repeatedly, so ((0)) becomes 0.
            while (value.Length >= 2 && value.StartsWith("(") && value.EndsWith(")"))
                value = value.Substring(1, value.Length - 2).Trim();
            // The N prefix of a Unicode literal is removed: N'abc' becomes 'abc'.
            if (value.StartsWith("N'") || value.StartsWith("n'"))
                value = value.Substring(1);
            // A quoted literal loses its quotes and has doubled quotes undone, so ('it''s') gives
            // it's.
            if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
                return value.Substring(1, value.Length - 2).Replace("''", "'");
            double d;
            // An unquoted value that parses as a number is returned as written.
            if (double.TryParse(value, out d))
                return value;
            // Anything else, such as getdate(), yields "".
            return "";  //getdate() 等函数不作默认值
        }

        /// <summary>
        /// 按课程代码取得课程信息
        /// </summary>
        public DataSet getLessionOneList(string lessionNo)
        {
            string sql = "select * from DA_LessionInfo where 课程代码=@课程代码";
            SqlParameter[] pms = {
                AddSqlParameter("@课程代码", lessionNo ?? "", DbType.String)
            };
            return ExecuteReturnDS(sql, pms);
        }
        #endregion

        #region 执行SQL
        /// <summary>
        /// 执行一条SQL语句(可用参数@ID)
        /// </summary>
        /// <param name="sql">SQL语句</param>
        /// <param name="ID">参数@ID的值, 为空时不加参数</param>
        /// <returns>是否执行成功</returns>
        public bool isExeistsTables(string sql, string ID)
        {
            // sql runs verbatim; @ID is bound only when ID is non-empty, so a statement that uses
            // @ID needs a value.
            Result r = ExecuteNonQuery(sql, IDParameter(ID));
            return r.Success;
        }

        /// <summary>
        /// 执行一条计数的SQL语句(可用参数@ID)
        /// </summary>
        /// <param name="sql">如 select count(1) from 表 where 列=@ID</param>
        /// <param name="ID">参数@ID的值, 为空时不加参数</param>
        /// <returns>第一行第一列的数</returns>
        public int isExeistsTb(string sql, string ID)
        {
            // Returns the first column of the first row as an int through ExecuteScalarCount.
            return ExecuteScalarCount(sql, IDParameter(ID));
        }
        #endregion

        #region 专业库表
        /// <summary>
        /// 专业库表全部数据
        /// </summary>
        public DataSet getzhuanyekubiaolist()
        {
            // The table name starts with a digit, so it has to be bracket-quoted.
            string sql = "select * from [2015_专业库表] order by ID";
            return ExecuteReturnDS(sql);
        }

        /// <summary>
        /// 专业大类(专业大类代码, dalei)
        /// </summary>
        public DataSet getzhuanyekubiao_daleilist()
        {
            string sql = "select distinct 专业大类代码, 专业大类代码+' '+专业大类名称 as dalei from [2015_专业库表] order by 专业大类代码";
            return ExecuteReturnDS(sql);
        }

        /// <summary>
        /// 某大类下的专业小类(专业小类代码, xiaolei)
        /// </summary>
        public DataSet getzhuanyekubiao_xiaoleilist(string daleidaima)
        {
            List<SqlParameter> pms = new List<SqlParameter>();
            // where 1=1 lets ZhuanyeWhere append each filter with a leading "and"; with no
            // filters, every distinct value is listed.
            string sql = "select distinct 专业小类代码, 专业小类代码+' '+专业小类名称 as xiaolei from [2015_专业库表] where 1=1"
                + ZhuanyeWhere(pms, daleidaima, "", "") + " order by 专业小类代码";
            return ExecuteReturnDS(sql, pms.ToArray());
        }

        /// <summary>
        /// 某大类、小类下的专业代码
        /// </summary>
        public DataSet getzhuanyekubiao_zhuanyelist(string daleidama, string xiaoleidama)
        {
            List<SqlParameter> pms = new List<SqlParameter>();
            string sql = "select distinct 专业代码 from [2015_专业库表] where 1=1"
                + ZhuanyeWhere(pms, daleidama, xiaoleidama, "") + " order by 专业代码";
            return ExecuteReturnDS(sql, pms.ToArray());
        }

        /// <summary>
        /// 某大类、小类、专业代码下的专业名称
        /// </summary>
        public DataSet getzhuanyekubiao_zhuanyemingchenglist(string daleidaima, string xiaoleidaima, string zhuanyedaima)
        {
            List<SqlParameter> pms = new List<SqlParameter>();
            string sql = "select distinct 专业名称 from [2015_专业库表] where 1=1"
                + ZhuanyeWhere(pms, daleidaima, xiaoleidaima, zhuanyedaima) + " order by 专业名称";
            return ExecuteReturnDS(sql, pms.ToArray());
        }
        #endregion

        #region 辅助
        /// <summary>
        /// 表名加方括号
        /// </summary>
        private static string Tb(string tableName)
        {
            return "[" + (tableName ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 列名加方括号
        /// </summary>
        private static string Col(string field)
        {
            // Unlike Tb, this does not accept null; every caller passes a column name taken from
            // the table or a constant.
            return "[" + field.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 数据ID形如 序号_Lin 时(课程简明等), 操作 表名_Lin 表中序号为该数的行, 与TemplateBL.GetHtml一致
        /// </summary>
        private static void LinTable(ref string tableName, ref string dataID)
        {
            if (dataID == null)
                return;
            // Any ID with exactly one underscore is redirected: "15_Lin" becomes ID 15 in 表名_Lin.
            // IDs with no underscore, or more than one, are left as they are.
            string[] arr = dataID.Split('_');
            if (arr.Length == 2)
            {
                dataID = arr[0];
                tableName = tableName + "_Lin";
            }
        }

        /// <summary>
        /// 由系统填写、不从表单取值的列(序号自增; 学校代码、学年、录入人在添加时填写, 修改时不变)
        /// </summary>
        private static bool IsSystemField(string field)
        {
            // The comparison is exact and case-sensitive; callers pass names returned by
            // FindField, which are in the table's own spelling.
            return field == KeyField || field == "学校代码" || field == "学年" || field == "录入人";
        }

        /// <summary>
        /// 取得表的所有列名
        /// </summary>
        private List<string> GetFields(string tableName)
        {
            // object_id resolves the name in the current database; a missing table yields no rows,
            // and the method returns an empty list.
            string sql = "select c.name from syscolumns c where c.id=object_id(@TableName) order by c.colid";
            SqlParameter[] pms = {
                AddSqlParameter("@TableName", tableName ?? "", DbType.String)
            };
            List<string> list = new List<string>();
            DataSet ds = ExecuteReturnDS(sql, pms);
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                    list.Add(dr[0].ToString());
            }
            return list;
        }

        /// <summary>
        /// 在列名中找键(不分大小写), 找不到返回null
        /// </summary>
        private static string FindField(List<string> fields, string key)
        {
            foreach (string f in fields)
            {
                // The first column whose name matches the key, ignoring case, is returned in the
                // table's own spelling, so generated SQL uses the real column name.
                if (string.Equals(f, key, StringComparison.OrdinalIgnoreCase))
                    return f;
            }
            return null;
        }

        /// <summary>
        /// 表中有该公共列时, 加入insert的列和值
        /// </summary>
        private void AddCommon(List<string> fields, string field, string value, StringBuilder cols, StringBuilder vals, List<SqlParameter> pms)
        {
            if (FindField(fields, field) == null)
                return;
            cols.Append("," + Col(field));
            // The parameter is named after the column, such as @学年, which keeps it apart from the
            // numbered @p parameters.
            vals.Append(",@" + field);
            pms.Add(AddSqlParameter("@" + field, value ?? "", DbType.String));
        }

        /// <summary>
        /// DataSet第一行转为Hashtable(键为小写列名), 无行时各列为空串
        /// </summary>
        private static Hashtable ToHashtable(DataSet ds)
        {
            // null means there was no result table; a missing row is handled below.
            if (ds == null || ds.Tables.Count == 0)
                return null;
            DataTable dt = ds.Tables[0];
            Hashtable ht = new Hashtable();
            foreach (DataColumn dc in dt.Columns)
            {
                // Keys are lower-cased column names. With a row present, values are the raw cell
                // objects, including DBNull; with no row, every value is "".
                ht[dc.ColumnName.ToLower()] = dt.Rows.Count > 0 ? dt.Rows[0][dc] : "";
            }
            return ht;
        }

        /// <summary>
        /// 解析子表内容为各行(列名-值)
        /// </summary>
        private static List<Dictionary<string, string>> ParseSubContent(string content)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            Dictionary<string, string> row = null;
            // Pairs are split on &, and both name and value have + turned into a space before
            // URL-decoding.
            foreach (string pair in (content ?? "").Split('&'))
            {
                if (pair == "")
                    continue;
                int eq = pair.IndexOf('=');
                string name = Uri.UnescapeDataString((eq < 0 ? pair : pair.Substring(0, eq)).Replace('+', ' '));
                string value = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                // The $T_cell_ prefix is removed, leaving the column name.
                if (name.StartsWith("$T_cell_"))
                    name = name.Substring("$T_cell_".Length);
                bool newRow = name.StartsWith(",");
                name = name.TrimStart(',');
                // A new row starts at the first pair, at a name with a leading comma, or when the
                // name already appears in the current row. For example, "a=1&b=2&a=3" gives rows
                // {a:1,b:2} and {a:3}.
                if (row == null || newRow || row.ContainsKey(name))
                {
                    row = new Dictionary<string, string>();
                    rows.Add(row);
                }
                row[name] = value;
            }
            return rows;
        }

        /// <summary>
        /// 参数@ID, 值为空时无参数
        /// </summary>
        private SqlParameter[] IDParameter(string ID)
        {
            // An empty ID gives an empty array instead of an @ID parameter with an empty value.
            if (string.IsNullOrEmpty(ID))
                return new SqlParameter[0];
            return new SqlParameter[] { AddSqlParameter("@ID", ID, DbType.String) };
        }

        /// <summary>
        /// 专业库表的条件(大类、小类、专业代码), 值为空的不加
        /// </summary>
        private string ZhuanyeWhere(List<SqlParameter> pms, string dalei, string xiaolei, string zhuanye)
        {
            string where = "";
            // Each filter is added only when its value is non-empty, so passing only the
            // major-class code narrows by that code alone.
            if (!string.IsNullOrEmpty(dalei))
            {
                where += " and 专业大类代码=@专业大类代码";
                pms.Add(AddSqlParameter("@专业大类代码", dalei, DbType.String));
            }
            if (!string.IsNullOrEmpty(xiaolei))
            {
                where += " and 专业小类代码=@专业小类代码";
                pms.Add(AddSqlParameter("@专业小类代码", xiaolei, DbType.String));
            }
            if (!string.IsNullOrEmpty(zhuanye))
            {
                where += " and 专业代码=@专业代码";
                pms.Add(AddSqlParameter("@专业代码", zhuanye, DbType.String));
            }
            return where;
        }
        #endregion

        #region 公告、文件、版本、分页
        /// <summary>
        /// 最新的公告或共享文件, top 为 "top N"
        /// </summary>
        public DataSet getNewsAndWenjian(string table, string top)
        {
            // top, for example "top 5", is inserted as given; an empty top returns every row.
            return ExecuteReturnDS("select " + top + " * from [" + table + "] order by ID desc");
        }

        /// <summary>
        /// 版本记录(version 数据库版本, webversion 网站版本), 最新的在前
        /// </summary>
        public DataSet getversion()
        {
            return ExecuteReturnDS("select * from 版本记录 order by ID desc");
        }

        /// <summary>
        /// 执行数据校验语句, 返回其结果
        /// </summary>
        public DataSet getErrorSource(string sql)
        {
            return ExecuteReturnDS(sql);
        }

        /// <summary>
        /// 分页取表的记录: 按 key 排序(orderType 为 1 时倒序), 第 pageIndex 页(从 1 起), 每页 pageSize 条; recordCount 为符合 where 的总数
        /// </summary>
        public DataSet P_GetRecordByPage(string table, string key, int pageSize, int pageIndex, int orderType, string where, SqlParameter[] paras, ref int recordCount)
        {
            // For key ID, pageSize 20 and pageIndex 3, rows whose ID is among the first 40 are
            // excluded, and the next 20 are taken, which are rows 41 to 60. This works only when
            // key values are unique.
            string order = " order by [" + key + "]" + (orderType == 1 ? " desc" : " asc");
            // The count uses where without extra parentheses, so where must be a complete,
            // non-empty condition.
            recordCount = ExecuteScalarCount("select count(1) from [" + table + "] where " + where, paras);
            string sql = "select top " + pageSize + " * from [" + table + "] where (" + where + ")";
            if (pageIndex > 1)
                sql += " and [" + key + "] not in (select top " + (pageIndex - 1) * pageSize + " [" + key + "] from [" + table + "] where " + where + order + ")";
            //参数已属于计数的命令, 查询用其副本
            return ExecuteReturnDS(sql + order, Array.ConvertAll(paras, p => (SqlParameter)((ICloneable)p).Clone()));
        }

        /// <summary>
        /// 分页取表的记录, 条件中无参数
        /// </summary>
        public DataSet P_GetRecordByPage(string table, string key, int pageSize, int pageIndex, int orderType, string where, out int recordCount)
        {
            // A ref argument must be assigned before the call, so recordCount starts at 0 and is
            // then overwritten by the count.
            recordCount = 0;
            return P_GetRecordByPage(table, key, pageSize, pageIndex, orderType, where, new SqlParameter[0], ref recordCount);
        }
        #endregion

        #region 数据检测、数据关系
        /// <summary>
        /// 数据校验规则(表 ErrorSql): isn 规则号, tableName 表单, Sqls 查出出错行的语句, message 错误信息; 按规则号
        /// </summary>
        public DataSet getErrorsqlme()
        {
            return ExecuteReturnDS("select isn, tableName, Sqls, message from ErrorSql order by isn");
        }

        /// <summary>
        /// 列的标题宽度(TableField 列名, TitileWidth 宽度 px), 表中没有此列时没有行
        /// </summary>
        public DataSet getdatasetTableFieldName(string tableName, string columnName)
        {
            SqlParameter[] pms = {
                AddSqlParameter("@Table", tableName ?? "", DbType.String),
                AddSqlParameter("@Column", columnName ?? "", DbType.String)
            };
            return ExecuteReturnDS("select COLUMN_NAME as TableField,'80' as TitileWidth from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME=@Table and COLUMN_NAME=@Column", pms);
        }

        /// <summary>
        /// 教工号与基础数据(人员基本情况信息表)不相符的行(视图 教工号与基础数据不相符): 表名, 序号, 教工号, 姓名
        /// </summary>
        public DataSet getErrorxialasqljiaogonghao()
        {
            return ExecuteReturnDS("select 表名, 序号, 教工号, 姓名 from 教工号与基础数据不相符 order by init");
        }

        /// <summary>
        /// 数据关系: 专业（方向）数(视图 View_Relationaldata, 一行)
        /// </summary>
        public DataSet getTableView_Relationaldata()
        {
            return ExecuteReturnDS("select * from View_Relationaldata");
        }

        /// <summary>
        /// 数据关系: 学生人数(视图 View_Relational_men_data, 一行)
        /// </summary>
        public DataSet getTableView_Relational_men_data()
        {
            return ExecuteReturnDS("select * from View_Relational_men_data");
        }

        /// <summary>
        /// 数据关系: 经费(视图 View_Relational_Jingfei, 一行)
        /// </summary>
        public DataSet getTableView_Relational_Jingfei()
        {
            return ExecuteReturnDS("select * from View_Relational_Jingfei");
        }
        #endregion

        #region 数据库汇总
        /// <summary>
        /// 同一服务器上的其他用户数据库(name)
        /// </summary>
        public DataSet getDataBase()
        {
            // System databases and the current database are left out.
            return ExecuteReturnDS("select name from master..sysdatabases where name not in ('master','tempdb','model','msdb') and name <> db_name() order by name");
        }

        /// <summary>
        /// 当前数据库中各采集表单的表(TableName)
        /// </summary>
        public DataSet getDataBaseTable()
        {
            // Only forms whose table actually exists as a user table are listed.
            return ExecuteReturnDS("select 表单名称 as TableName from DA_FormInfo where 表单名称 in (select name from sysobjects where xtype='U') order by ID");
        }

        /// <summary>
        /// 表的字段(name), 标识列除外
        /// </summary>
        public DataSet getDataBaseTableFild(string tableName)
        {
            SqlParameter[] paras = { AddSqlParameter("@name", tableName, DbType.String) };
            return ExecuteReturnDS("select name from syscolumns where id=object_id(@name) and status & 128 = 0 order by colid", paras);
        }

        /// <summary>
        /// 表(可带库名, 如 [库].dbo.表)的记录数
        /// </summary>
        public int getAllCount(string table)
        {
            // table is used verbatim, which is what allows a database-qualified name.
            return ExecuteScalarCount("select count(1) from " + table);
        }

        /// <summary>
        /// 执行汇总语句, 出错时抛出异常
        /// </summary>
        public void TotalSQL(string sql)
        {
            Result r = ExecuteNonQuery(sql);
            // A failed Result is turned into an exception carrying its message, so callers can
            // stop a summary run with try and catch.
            if (!r.Success)
                throw new Exception(r.Message);
        }
        #endregion

        /// <summary>
        /// 表中是否有数据; tableName 如 部门代码 或 [User], strWhere 为附加条件(以 and 开头, 可为空)
        /// </summary>
        public bool ExistDataByTableName(string tableName, string strWhere)
        {
            // strWhere follows "where 1=1 " and must start with "and" when it is not empty.
            return ExecuteScalarCount("select count(1) from " + tableName + " where 1=1 " + strWhere) > 0;
        }

        /// <summary>
        /// 表单在当前学校、学年的行数
        /// </summary>
        public int getCountByTable(string tableName)
        {
            return ExecuteScalarCount("select count(1) from " + Tb(tableName)
                + " where 学校代码=(select top 1 CurrentSchoolID from 当前学校) and 学年=(select top 1 CurrentYear from 当前学校)");
        }

        #region 审核
        /// <summary>
        /// 行的审核类型(一级审核、二级审核、管理员审核; 未审核为空)
        /// </summary>
        /// <param name="ids">序号, 或其逗号列表(取第一个)</param>
        /// <param name="tableName">表名</param>
        public string getShenHeLeixing(string ids, string tableName)
        {
            // Only the first ID in the list is checked.
            string id = (ids ?? "").Split(',')[0].Trim();
            // Contains is case-sensitive, unlike FindField, and a table without a 审核类型 column
            // gives "".
            if (id == "" || !GetFields(tableName).Contains("审核类型"))
                return "";
            SqlParameter[] pms = { AddSqlParameter("@ID", id, DbType.String) };
            DataSet ds = ExecuteReturnDS("select isnull(审核类型,'') from " + Tb(tableName) + " where " + KeyField + "=@ID", pms);
            return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString() : "";
        }

        /// <summary>
        /// 审核开关(数据填报情况页): 表单在当前学校、学年的全部行的审核状态设为 state(未审核/已审核), 审核类型设为 type(关闭审核时为 一级审核, 开启时为空), 审核人设为 user
        /// </summary>
        public bool UpdateTableShenHe(string tableName, string state, string type, string user)
        {
            SqlParameter[] pms = {
                AddSqlParameter("@State", state ?? "", DbType.String),
                AddSqlParameter("@Type", type ?? "", DbType.String),
                AddSqlParameter("@User", user ?? "", DbType.String)
            };
            // Every row of the current school and year is updated, whatever its current state.
            return ExecuteNonQuery("update " + Tb(tableName) + " set 审核状态=@State,审核类型=@Type,审核人=@User"
                + " where 学校代码=(select top 1 CurrentSchoolID from 当前学校) and 学年=(select top 1 CurrentYear from 当前学校)", pms).Success;
        }

        /// <summary>
        /// 审核一行: 审核类型设为 shlx, 审核状态为 已审核, 审核人为 user, 并记入审核日志(ShenHeLog)
        /// </summary>
        /// <returns>审核了该行时为 true</returns>
        public bool UpdateTableShenhe(string tableName, string user, string shlx, string id)
        {
            SqlParameter[] pms = { AddSqlParameter("@ID", id ?? "", DbType.String) };
            // The row is read first, both to confirm it exists and to get its 录入人 for the log.
            DataSet ds = ExecuteReturnDS("select 录入人 from " + Tb(tableName) + " where " + KeyField + "=@ID", pms);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return false;
            SqlParameter[] sets = {
                AddSqlParameter("@Type", shlx ?? "", DbType.String),
                AddSqlParameter("@User", user ?? "", DbType.String),
                AddSqlParameter("@ID", id ?? "", DbType.String)
            };
            if (!ExecuteNonQuery("update " + Tb(tableName) + " set 审核类型=@Type,审核状态='已审核',审核人=@User where " + KeyField + "=@ID", sets).Success)
                return false;
            // The log entry is written only after the update succeeds.
            new SHenhe().addlog(user, tableName, id, ds.Tables[0].Rows[0][0].ToString());
            return true;
        }

        /// <summary>
        /// 审核列表中的行(dt 的 序号 列), 同 UpdateTableShenhe
        /// </summary>
        /// <returns>列表有行且都已审核时为 true</returns>
        public bool UpdateTableShenheByTableName(string tableName, string user, string shlx, DataTable dt)
        {
            if (dt == null || dt.Columns.IndexOf(KeyField) < 0 || dt.Rows.Count == 0)
                return false;
            foreach (DataRow dr in dt.Rows)
            {
                // The loop stops at the first failure, and rows reviewed before that stay
                // reviewed.
                if (!UpdateTableShenhe(tableName, user, shlx, dr[KeyField].ToString()))
                    return false;
            }
            return true;
        }
        #endregion

        #region 数据表单列表
        /// <summary>
        /// 表单在当前学校、学年已审核(审核类型不为空)的行数; 表单没有 审核类型 列时为 0
        /// </summary>
        public int GetShenhezhuangtaiByTableName(string tableName)
        {
            // A table without the 审核类型 column returns 0 without querying it.
            if (!GetFields(tableName).Contains("审核类型"))
                return 0;
            return ExecuteScalarCount("select count(1) from " + Tb(tableName) + " where isnull(审核类型,'')<>''"
                + " and 学校代码=(select top 1 CurrentSchoolID from 当前学校) and 学年=(select top 1 CurrentYear from 当前学校)");
        }

        /// <summary>
        /// 列表中表单列的标题: 表中有此列时为列名, 否则为空
        /// </summary>
        public string gettableTableFieldName(string tableName, string columnName)
        {
            // The match ignores case, and the table's own spelling of the name is returned.
            string field = FindField(GetFields(tableName), columnName ?? "");
            return field ?? string.Empty;
        }

        /// <summary>
        /// 表单在当前学校、学年的行的录入人(列 录入人)
        /// </summary>
        public DataSet getTableHaveList(string tableName)
        {
            // Rows come in 序号 order, so 录入人 values appear in the order the rows were added.
            return ExecuteReturnDS("select 录入人 from " + Tb(tableName)
                + " where 学校代码=(select top 1 CurrentSchoolID from 当前学校) and 学年=(select top 1 CurrentYear from 当前学校) order by " + KeyField);
        }
        #endregion

        /// <summary>
        /// 用户最后一次点击导出(UserExcelPort 中其请求)的时间; 没有请求时为空表
        /// </summary>
        public DataSet getUserExcelTime(string userID)
        {
            // The user ID is passed as a parameter, and no rows give an empty table.
            return ExecuteReturnDS("select AddDate from UserExcelPort where UserID=@UserID",
                new SqlParameter[] { AddSqlParameter("@UserID", userID ?? "", DbType.String) });
        }
    }
}
