/*
 * Shows records from a fixed source through a paged stored-procedure helper, either bound to a
 * server-side repeater or written as JSON for AJAX calls. It also exports a related error set to
 * Excel. AJAX requests carry a flag and a page index in the form, and only the getlist flag is
 * handled.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Configuration;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;



using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;

public partial class jiance1 : BasePage
{
    TemplateDA T = new TemplateDA();
    
    protected void Page_Load(object sender, EventArgs e)
    {
        int pagesiez = int.Parse(Utils.getConfigValue("pageSize"));
        int count = 0;

        if (!IsPostBack)
        {
            if (CommonTent.IsAjaxRequest())
            {
                string funstion = CommonTent.RequestForm("flag");
                switch (funstion)
                {
                    case "getlist":   //获取列表
                        int current_pageindex = int.Parse(CommonTent.RequestForm("pageindex"));

                        DataSet ds = T.P_GetRecordByPage("教工号与基础数据不相符", "init", pagesiez, current_pageindex, 1, " 1=1", new SqlParameter[0], ref count);
                        string list = ConvertJson.ToJson(ds.Tables[0]);
                        Response.Write(list);
                        // Response.End stops the page here, so only the JSON reaches the client
                        // and not the page markup.
                        Response.End();
                        break;
                }
            }
            else
            {
                int pageindex = 1;
                // A normal, non-AJAX request always binds the first page.
                DataSet ds = T.P_GetRecordByPage("教工号与基础数据不相符", "init", pagesiez, pageindex, 1, " 1=1", new SqlParameter[0], ref count);
                rplist.DataSource = ds;
                rplist.DataBind();
            }
        }
    }
    protected void btnUpload_Click(object sender, EventArgs e)
    {
        DataSet dt = T.getErrorxialasqljiaogonghao();
        ExcelHelper.ExportByWeb(dt.Tables[0], "", "下拉框与基础数据不相符的选项.xls");
    }
}
