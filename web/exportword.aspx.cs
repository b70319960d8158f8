/*
 * Sends the fixed file Document/yxch-sjfx.doc as a download named report.doc. If the file does not
 * exist, nothing is written and the page renders normally.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

public partial class exportword : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            string reportPath = Server.MapPath("~/Document/yxch-sjfx.doc");
            FileInfo fi = new FileInfo(reportPath);

            if (fi.Exists)
            {
                Response.Clear();
                Response.ClearHeaders();
                // With buffering off, the file streams out as it is written, and Content-Length
                // tells the client its full size.
                Response.Buffer = false;
                Response.ContentType = "application/octet-stream";
                Response.AppendHeader("Content-Disposition", "attachment;filename=report.doc");
                Response.AppendHeader("Content-Length", fi.Length.ToString());
                Response.WriteFile(fi.FullName);
                Response.Flush();
                // End aborts the thread with ThreadAbortException, which the empty catch below
                // swallows; any other error is traced and rethrown.
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError("exportword: " + ex);
            throw;
        }

    }
}
