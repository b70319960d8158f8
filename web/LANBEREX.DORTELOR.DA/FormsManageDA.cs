/*
 * Reads and edits form definitions for the form-management page. It covers three things: the
 * DA_FormInfo row, the live columns of the form's table merged with per-field settings from
 * DA_FormField, and schema changes that add columns. getTableName resolves a form ID to its table,
 * and hasField checks whether a column exists before addColumn is used. addColumn uses the private
 * hasTable to decide whether the matching 表名_Lin table also gets the column. Every query goes
 * through the BaseDA helpers, and null text arguments are sent as empty strings.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 表单定义(表单管理页): DA_FormInfo 中的表单, 其表(表名即 表单名称)的字段, 字段的设置(表 DA_FormField)
    /// </summary>
    public class FormsManageDA : BaseDA
    {
        /// <summary>
        /// 表单: Tables[0] 为 DA_FormInfo 中的行; Tables[1] 为表的字段(公共列除外), 按设置的排序, 未设置时按列的次序:
        /// ID 列的次序, 真实字段 列名, 字段名称, 数据类型, 数据长度, display(yes/no), 备注, template(数据格式)
        /// </summary>
        public DataSet getFormInfo(int id)
        {
            // The column list comes from INFORMATION_SCHEMA and is left-joined to DA_FormField, so
            // columns with no saved settings still appear with defaults: their own name as 字段名称,
            // display 'yes', and empty 备注 and template. Rows sort by 排序 when it is set and by
            // column position otherwise, with position breaking ties. For example, a column at
            // position 7 with 排序 2 comes before an unset column at position 3.
            string sql = "select * from DA_FormInfo where ID=@ID;"
                + "select C.ORDINAL_POSITION as ID, C.COLUMN_NAME as 真实字段, isnull(F.字段名称, C.COLUMN_NAME) as 字段名称, C.DATA_TYPE as 数据类型,"
                + " C.CHARACTER_MAXIMUM_LENGTH as 数据长度, isnull(F.display, 'yes') as display, isnull(F.备注, '') as 备注, isnull(F.template, '') as template"
                + " from INFORMATION_SCHEMA.COLUMNS C left join DA_FormField F on F.FormID=@ID and F.真实字段=C.COLUMN_NAME"
                + " where C.TABLE_NAME=(select 表单名称 from DA_FormInfo where ID=@ID)"
                + " and C.COLUMN_NAME not in ('序号','学校代码','学年','录入人','二级院系')"
                + " order by isnull(F.排序, C.ORDINAL_POSITION), C.ORDINAL_POSITION";
            SqlParameter[] paras = { AddSqlParameter("@ID", id, DbType.Int32) };
            return ExecuteReturnDS(sql, paras);
        }

        /// <summary>
        /// 表单的表名(表单名称), 无此表单时为空
        /// </summary>
        public string getTableName(int id)
        {
            SqlParameter[] paras = { AddSqlParameter("@ID", id, DbType.Int32) };
            Result r = ExecuteScalar("select 表单名称 from DA_FormInfo where ID=@ID", paras);
            // ExecuteScalar puts the scalar in Tag; a null Tag, meaning no form with that ID,
            // becomes "".
            return r.Tag == null ? "" : r.Tag.ToString();
        }

        /// <summary>
        /// 表中是否有此列
        /// </summary>
        public bool hasField(string table, string field)
        {
            SqlParameter[] paras = {
                AddSqlParameter("@Table", table ?? "", DbType.String),
                AddSqlParameter("@Field", field ?? "", DbType.String)
            };
            return ExecuteScalarCount("select count(1) from syscolumns where id=object_id(@Table) and name=@Field", paras) > 0;
        }

        /// <summary>
        /// 修改表单的显示名称和说明
        /// </summary>
        public Result saveForm(int id, string name, string description)
        {
            SqlParameter[] paras = {
                AddSqlParameter("@Name", name ?? "", DbType.String),
                AddSqlParameter("@Description", description ?? "", DbType.String),
                AddSqlParameter("@ID", id, DbType.Int32)
            };
            return ExecuteNonQuery("update DA_FormInfo set 软件显示表单名称=@Name, 表单说明=@Description where ID=@ID", paras);
        }

        /// <summary>
        /// 给表加一列(type 为列的类型, 如 nvarchar(50)); 有 表名_Lin (导入出错的行) 时也给它加上同名的文本列
        /// </summary>
        public Result addColumn(string table, string field, string type)
        {
            // Names are bracket-quoted and any closing bracket inside them is doubled, so a]b
            // becomes [a]]b]; type is appended exactly as given.
            string col = "[" + field.Replace("]", "]]") + "]";
            Result r = ExecuteNonQuery("alter table [" + table.Replace("]", "]]") + "] add " + col + " " + type);
            // The _Lin table is altered only after the main table succeeds. Its copy of the column
            // is always nvarchar(max), whatever type was, and r then carries the result of this
            // second statement.
            if (r.Success && hasTable(table + "_Lin"))
            {
                r = ExecuteNonQuery("alter table [" + (table + "_Lin").Replace("]", "]]") + "] add " + col + " nvarchar(max)");
            }
            return r;
        }

        /// <summary>
        /// 记下字段的设置(显示名称、是否显示、备注、排序、数据格式)
        /// </summary>
        public Result addField(int formID, string name, string field, string display, string note, int? sn, string template)
        {
            SqlParameter[] paras = {
                AddSqlParameter("@FormID", formID, DbType.Int32),
                AddSqlParameter("@Name", name ?? "", DbType.String),
                AddSqlParameter("@Field", field ?? "", DbType.String),
                AddSqlParameter("@Display", display ?? "", DbType.String),
                AddSqlParameter("@Note", note ?? "", DbType.String),
                AddSqlParameter("@SN", sn.HasValue ? (object)sn.Value : DBNull.Value, DbType.Int32),
                AddSqlParameter("@Template", template ?? "", DbType.String)
            };
            return ExecuteNonQuery("insert into DA_FormField (FormID, 字段名称, 真实字段, display, 备注, 排序, template)"
                + " values (@FormID, @Name, @Field, @Display, @Note, @SN, @Template)", paras);
        }

        private bool hasTable(string table)
        {
            SqlParameter[] paras = { AddSqlParameter("@Table", table, DbType.String) };
            // xtype 'U' limits the match to user tables, so a view or other object with that name
            // does not count.
            return ExecuteScalarCount("select count(1) from sysobjects where name=@Table and xtype='U'", paras) > 0;
        }
    }
}
