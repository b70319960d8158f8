/*
 * Handles form definitions: it reads a form with its fields, renames a form, and adds a field to a
 * form. Adding a field first adds the column to the form's data table and then records the field's
 * settings. Each write first turns the form ID into its table name through FormsManageDA, and an
 * empty table name means the form does not exist. Each bool result is the Success flag of the data
 * layer's Result.
 */
using System.Data;
using LANBEREX.DORTELOR.DA;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 表单定义(表单管理页 teacher/Forms.aspx、teacher/FormsAdd.aspx)
    /// </summary>
    public class FormsManageBL
    {
        private FormsManageDA dal = new FormsManageDA();

        /// <summary>
        /// 表单(Tables[0], DA_FormInfo 的行)与其字段(Tables[1]: ID, 真实字段, 字段名称, 数据类型, 数据长度, display, 备注, template)
        /// </summary>
        public DataSet getFormInfo(int ID)
        {
            return dal.getFormInfo(ID);
        }

        /// <summary>
        /// 修改表单的显示名称和说明; 无此表单或名称为空时不改
        /// </summary>
        public bool saveForm(int ID, string name, string description)
        {
            // A blank name is refused before any database call. An empty table name from
            // getTableName means there is no form with this ID, so nothing is saved.
            if (string.IsNullOrEmpty(name) || dal.getTableName(ID) == "")
            {
                return false;
            }
            return dal.saveForm(ID, name, description).Success;
        }

        /// <summary>
        /// 给表单加一个字段: 表中加一列 trueField, 并记下其设置.
        /// dbType: nvarchar (长度 dataLength, 空时为 50), int, decimal (18,2), datetime; display yes/no; colSN 排序(数字);
        /// dataFormat 数据格式(如 validate:number).
        /// 无此表单、列名为空或已有此列、类型或长度不对时不加
        /// </summary>
        public bool AddFormsField(int ID, string name, string trueField, string dbType, string display, string note, string colSN, string dataLength, string dataFormat)
        {
            string table = dal.getTableName(ID);
            // The table lookup runs first so that hasField can be asked about that table. The
            // column name must be non-empty and must not already be a column of the table.
            if (table == "" || string.IsNullOrEmpty(trueField) || dal.hasField(table, trueField))
            {
                return false;
            }
            string type;
            switch (dbType)
            {
                case "nvarchar":
                    int length = 50;
                    // An empty dataLength keeps 50. A given length must parse and lie in 1..4000,
                    // so "100" gives nvarchar(100), while "0", "4001" or "abc" refuses the whole
                    // field.
                    if (!string.IsNullOrEmpty(dataLength) && (!int.TryParse(dataLength, out length) || length < 1 || length > 4000))
                    {
                        return false;
                    }
                    type = "nvarchar(" + length + ")";
                    break;
                case "int":
                    type = "int";
                    break;
                case "decimal":
                    type = "decimal(18,2)";
                    break;
                case "datetime":
                    type = "datetime";
                    break;
                default:
                    return false;
            }
            int sn;
            // A colSN that is not numeric stores no order (null) and does not refuse the field;
            // "3" stores 3.
            int? order = int.TryParse(colSN, out sn) ? sn : (int?)null;
            // The column is added to the table before its settings row is written, so a failed
            // column add records no setting.
            if (!dal.addColumn(table, trueField, type).Success)
            {
                return false;
            }
            // A blank display name falls back to the column name trueField.
            return dal.addField(ID, string.IsNullOrEmpty(name) ? trueField : name, trueField, display, note, order, dataFormat).Success;
        }
    }
}
