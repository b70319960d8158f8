/*
 * Streams a Word report already stored in the TempImageFiles folder to the browser as an
 * attachment. The file is chosen by the userid query value, and the response is left alone when no
 * such file exists. Goo passes its text to RegisterStartupScript with script tags added, so the
 * text must itself be script.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

using LANBEREX.Common;
using System.Data.SqlClient;
using LANBEREX.DORTELOR.Entity;

public partial class aspx_DataAnalyseExportaspx : System.Web.UI.Page
{
    #region Load
    protected void Page_Load(object sender, EventArgs e)
    {
       

        string userid = JLRequest.GetQueryString("userid");
        // If the userid contains any character from Path.GetInvalidFileNameChars, such as a path
        // separator, the request stops before any path is built.
        if (userid != null && userid.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
        {
            return;
        }
        // With no userid the file looked up is "Result.doc".
        string filename = "Result" + userid + ".doc";
        string reportPath = Server.MapPath("~/TempImageFiles/" + filename);
        FileInfo fi = new FileInfo(reportPath);

        if (fi.Exists)
        {
            Response.Clear();
            Response.ClearHeaders();
            Response.Buffer = false;
            Response.ContentType = "application/octet-stream";
            // The download is named with today's date in yyyy-MM-dd form, not with the userid.
            Response.AppendHeader("Content-Disposition", "attachment;filename=Result" + DateTime.Now.ToString("yyyy-MM-dd") + ".doc");
            Response.AppendHeader("Content-Length", fi.Length.ToString());
            Response.WriteFile(fi.FullName);
            Response.Flush();
            Response.End();
        }
    }
    #endregion

    #region 导出Word
    private void ToDownWord()
    {

       
    }
    #endregion
    #region 弹出系统信息方法
    private void Goo(string msg)
    {
        StringBuilder str = new StringBuilder();
        str.Append(msg);
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "goo!", str.ToString(), true);
    }
    #endregion
}
