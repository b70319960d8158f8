/*
 * Pages through the drop-down data check records with TemplateDA.P_GetRecordByPage. A normal first
 * load binds page 1 to the repeater. An Ajax request with flag getlist gets the requested page as
 * JSON and ends the response there. The upload button exports the rows from getErrorxialasqlme as
 * an Excel download.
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
using BD.Common;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;

public partial class teacher_QueryTeacher : BasePage
{
    private TemplateDA T = new TemplateDA();
    protected void Page_Load(object sender, EventArgs e)
    {


        // Both the Ajax and the normal path use the pageSize setting as the page size.
        int pageSize = int.Parse(Utils.getConfigValue("pageSize"));
        int outCount = 0;

        if (!IsPostBack)
        {
            if (CommonTent.IsAjaxRequest())////只用作ajax请求
            {
                string falg = CommonTent.RequestForm("flag");
                switch (falg)
                {
                    case "getlist":

                        // A missing or non-numeric pageindex makes int.Parse throw.
                        int pageIndex = int.Parse(CommonTent.RequestForm("pageindex"));


                        DataSet ds = T.P_GetRecordByPage("所有下拉列表数据校验", "init", pageSize, pageIndex, 1, " 1=1", new SqlParameter[0], ref outCount);

                        string jsonResult = ConvertJson.ToJson(ds.Tables[0]);
                        Response.Write(jsonResult);
                        // Ending the response stops the page markup from being added after the
                        // JSON.
                        Response.End();
                        break;
                }
            }
            else
            {
                int pageIndex = 1;


                DataSet ds = T.P_GetRecordByPage("所有下拉列表数据校验", "init", pageSize, pageIndex, 1, " 1=1", new SqlParameter[0], ref outCount);

                rplist.DataSource = ds;
                rplist.DataBind();

            }
        }


    }

    protected void btnUpload_Click(object sender, EventArgs e)
    {
        DataSet ds = new TemplateDA().getErrorxialasqlme();
        ExcelHelper.ExportByWeb(ds.Tables[0], "", "下拉框与基础数据不相符的选项.xls");
    }
}
