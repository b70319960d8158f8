/*
 * Copies data from one or more chosen databases into the current one. getLoad parses the
 * configured connection string into static fields, shows the current database name in ltSQLTotal
 * and binds the list of databases. btnSave_Click reads semicolon-separated database names from
 * hidValue. For each name and each table from getDataBaseTable, it builds an INSERT ... SELECT
 * over the column list from getFiled and runs it through TemplateDA. Results are gathered as HTML
 * into lt_txt, and the list is then reloaded. The target name is read back from ltSQLTotal.Text,
 * not from the static field.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;

using LANBEREX.Common;
using System.Data;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;

public partial class SQLSummary : System.Web.UI.Page
{
    private static string UserIP = string.Empty;
    private static string UserID = string.Empty;
    private static string PassWord = string.Empty;
    private static string DataBase = string.Empty;
    TemplateDA templateda = new TemplateDA();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            getLoad();
        }
    }
    //数据加载
    private void getLoad()
    {
        string strConn = MyConfig.ConnectionString;
        if (!string.IsNullOrEmpty(strConn))
        {
            // The same positional parse as the import page: exactly four parts, and each must
            // split on '=' into two pieces or that field keeps its old value.
            var strCount = strConn.Split(';');
            if (strCount.Length == 4)
            {
                if (strCount[0].Split('=').Length == 2)
                {
                    UserIP = strCount[0].Split('=')[1];
                }
                if (strCount[1].Split('=').Length == 2)
                {
                    DataBase = strCount[1].Split('=')[1];
                }
                if (strCount[2].Split('=').Length == 2)
                {
                    UserID = strCount[2].Split('=')[1];
                }
                if (strCount[3].Split('=').Length == 2)
                {
                    PassWord = strCount[3].Split('=')[1];
                }
            }
        }
        // This displayed name is the INSERT target used later by btnSave_Click.
        ltSQLTotal.Text = DataBase;
        DataSet ds = templateda.getDataBase();
        dataSqlDataBase.DataSource = ds;
        dataSqlDataBase.DataBind();

    }
    //导入所选数据库的数据
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DataSet ds = templateda.getDataBaseTable();
        StringBuilder sb=new StringBuilder();
        #region 表名获取
        StringBuilder sb_temp = new StringBuilder();
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            sb_temp.Append(ds.Tables[0].Rows[i]["TableName"].ToString() + ",");
        }
        // Table names are joined with commas and split again; DelLastChar drops the trailing comma
        // so the last split entry is a real name.
        string[] arrayTableName = StringPlus.DelLastChar(sb_temp.ToString(),",").Split(',');
        #endregion
        string[] arraydatabase = hidValue.Value.Split(new char[] { ';' });
        for (int i = 0; i < arraydatabase.Length; i++)
        {
            StringBuilder sb1 = new StringBuilder();
            // The name is bracket-quoted with any ] doubled, e.g. a]b becomes [a]]b]; an empty
            // entry, such as one left by a trailing semicolon in hidValue, becomes "[]".
            string strdatabase = "[" + arraydatabase[i].ToString().Replace("]", "]]") + "]";
            string strdatabase1 = ltSQLTotal.Text;
            sb1.Append("数据库：" + strdatabase + "<br>");
            // Only the "[]" comparison can reject an entry here, since the bracketed string is
            // never empty.
            if (!string.IsNullOrEmpty(strdatabase) && strdatabase != "[]")
            {
                for (int n = 0; n < arrayTableName.Length; n++)
                {
                    string strCountTableName = arrayTableName[n].ToString();
                    string strTableField = getFiled(strCountTableName);
                    // Example: target T, source [S], table X with columns [a],[b] gives INSERT
                    // T.dbo.X( [a],[b])SELECT [a],[b] FROM [S].dbo.X, with the same column list
                    // and order on both sides.
                    string new_sql = " INSERT " + strdatabase1 + ".dbo." + strCountTableName + "( " + strTableField + ")" + "SELECT " + strTableField + " FROM " + strdatabase + ".dbo." + strCountTableName + " ";

                    // The source row count is read before the insert, and that one number is
                    // printed as both total and imported.
                    int AllCount = templateda.getAllCount(strdatabase + ".dbo." + strCountTableName);
                    try
                    {
                        templateda.TotalSQL(new_sql);
                        sb1.AppendFormat("&nbsp;&nbsp;&nbsp;&nbsp;{0}" + strCountTableName + "-->总共" + AllCount + "-->导入" + AllCount + "条数据<br>", (n + 1) + "、");
                    }
                    catch (Exception ee)
                    {
                        // A failing table is reported inline with the error message, and the loop
                        // moves on to the next table.
                        sb1.Append("数据库：" + strdatabase + "-->" + strCountTableName + ";" + ee.Message);
                    }
                }
                // Only databases that passed the "[]" check add a block to the output.
                sb.Append(sb1 + "<br>");
            }

        }
        lt_txt.Text = sb.ToString();
        // The success box appears even when some tables failed; those failures show only in
        // lt_txt. getLoad then rebinds the database list.
        MessageBox.Show(this, "导入成功");
        getLoad();
    }

    /// <summary>
    /// 根据表名获取字段
    /// </summary>
    /// <param name="TableName">表名</param>
    /// <returns>以逗号分隔的字段列表</returns>
    private string getFiled(string TableName)
    {
        DataSet ds = templateda.getDataBaseTableFild(TableName);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
        {
            // Each value of the "name" column is bracket-quoted and comma-terminated, e.g. id and
            // title give "[id],[title]," before the last comma is removed.
            sb.Append("[" + ds.Tables[0].Rows[i]["name"].ToString() + "],");
        }
        if (!string.IsNullOrEmpty(sb.ToString()))
        {
            return StringPlus.DelLastChar(sb.ToString(), ",");
        }
        // No rows yield an empty string, which leaves empty column lists in the INSERT built from
        // it.
        return "";
    }
   
}
