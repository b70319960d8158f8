/*
 * Builds two links from the table, year and pageIndex request parameters for the markup: one to
 * the data view page and one to the error data page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class teacher_transfer : System.Web.UI.Page
{
    /// <summary>
    /// 进度状态条
    /// </summary>
    protected string url = string.Empty;

    /// <summary>
    /// 错误数据查询
    /// </summary>
    protected string urlerrordata = string.Empty;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            string table = Request.Params["table"];
            string pageIndex = Request.Params["pageIndex"];
            string currentYear = Request.Params["year"];
            // Both links are built only when all three parameters are present. Otherwise url and
            // urlerrordata stay empty.
            if (!string.IsNullOrEmpty(table) && !string.IsNullOrEmpty(currentYear) && !string.IsNullOrEmpty(pageIndex))
            {
                // Each value is URL-encoded, so spaces, an & or non-ASCII table names arrive as a
                // single query value.
                string encYear = HttpUtility.UrlEncode(currentYear);
                string encTable = HttpUtility.UrlEncode(table);
                string encPageIndex = HttpUtility.UrlEncode(pageIndex);
                url = string.Format("Data_LookFor.aspx?year={0}&table={1}&pageIndex={2}", encYear, encTable, encPageIndex);
                urlerrordata = string.Format("error_Data_LookFor.aspx?year={0}&table={1}&pageIndex={2}", encYear, encTable, encPageIndex);
            }
        }

    }
}
