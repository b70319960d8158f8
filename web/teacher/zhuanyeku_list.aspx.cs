/*
 * Lists the rows of a numbered 专业库表 table. The table is named by the type query on a normal load,
 * or by the tablename form field in an Ajax getlist request. Ajax requests get the requested page
 * as JSON, a normal first load binds page 1 to the repeater, and the upload button exports rows to
 * Excel. Every path checks the name with IsSafeTableName first and returns without output if the
 * check fails.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using LANBEREX.Common;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using System.Text.RegularExpressions;

public partial class teacher_zhuanyeku_list : BasePage
{
    /// <summary>
    /// 表名称
    /// </summary>

    protected string context_type = string.Empty;

    private TemplateDA T = new TemplateDA();

    #region 基本Page方法
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            int pageSize = int.Parse(Utils.getConfigValue("pageSize"));
            int outCount = 0;
            if (CommonTent.IsAjaxRequest())
            {
                string falg = CommonTent.RequestForm("flag");
                if (falg == "getlist")
                {
                    int pageIndex = int.Parse(CommonTent.RequestForm("pageindex"));
                    context_type = CommonTent.RequestForm("tablename");
                    // A rejected name ends the request without JSON.
                    if (!IsSafeTableName(context_type))
                    {
                        return;
                    }


                    DataSet ds = T.P_GetRecordByPage(context_type, "ID", pageSize, pageIndex, 1, " 1=1 ", new SqlParameter[0], ref outCount);

                    string jsonResult = ConvertJson.ToJson(ds.Tables[0]);
                    Response.Write(jsonResult);
                    Response.End();
                    return;
                }
            }
            else
            {
                context_type = CommonTent.RequestQuery("type");
                if (!IsSafeTableName(context_type))
                {
                    return;
                }
                int pageIndex = 1;


                DataSet ds = T.P_GetRecordByPage(context_type, "ID", pageSize, pageIndex, 1, " 1=1 ", new SqlParameter[0], ref outCount);
                rplist.DataSource = ds;
                rplist.DataBind();
            }
        }
    }

    #endregion



    protected void btnUpload_Click(object sender, EventArgs e)
    {

        int outCount = 0;
        int pageIndex = 1;
        context_type = CommonTent.RequestQuery("type");
        if (!IsSafeTableName(context_type))
        {
            return;
        }
        // Asking for page 1 with a page size of 10000 limits the export to at most 10000 rows.
        DataSet ds = T.P_GetRecordByPage(context_type, "ID", 10000, pageIndex, 1, " 1=1 ", new SqlParameter[0], ref outCount);
        ExcelHelper.ExportByWeb(ds.Tables[0], "", "专业库表.xls");

    }

    /// <summary>
    /// 表名只允许为专业库表(如 2015_专业库表)
    /// </summary>
    private static bool IsSafeTableName(string tableName)
    {
        // Accepts digits, an underscore and then 专业库表, optionally in square brackets, so 2015_专业库表
        // and [2015_专业库表] pass while 专业库表 and abc_专业库表 fail. A bracket on only one side also
        // passes, as in [2015_专业库表.
        return !string.IsNullOrEmpty(tableName) && Regex.IsMatch(tableName, @"^\[?\d+_专业库表\]?$");
    }
}
