/*
 * Serves the teacher's data-management page and, for AJAX calls, runs one maintenance command
 * named by the posted cmd value. 'innit' backs up the configured database and then clears it.
 * 'clear' and 'yijianjisuan' pass fixed strings to GetEditPermissionDA.delallData.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.Common;
using LANBEREX.DORTELOR.DA;

public partial class teacher_DataManagerIndex : BasePage
{
    protected HtmlHead Head1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // This runs before the AJAX test, so plain page views and AJAX commands both execute
            // the procedure call first.
            ImportAndExport exportandimportBd = new ImportAndExport();
            string sqlupdata = "exec Proc_应届毕业生就业情况";
            exportandimportBd.updatauserexcelstate(sqlupdata);
            if (CommonTent.IsAjaxRequest())
            {
                string strType = CommonTent.RequestForm("cmd");
                switch (strType)
                {
                    //系统初始化
                    case "innit":
                        string dataname = System.Configuration.ConfigurationManager.AppSettings["SysDataBase"];
                        string backup = System.Configuration.ConfigurationManager.AppSettings["BackupPath"];
                        string backupName = System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".bak";
                        BDBackUpDA da = new BDBackUpDA();
                        // ClearDB comes after BackUpDB, so if the backup throws, nothing is
                        // cleared; the timestamp gives each backup its own file name.
                        da.BackUpDB(backup, dataname, backupName);
                        da.ClearDB();
                        break;

                    //数据清理
                    case "clear":
                        GetEditPermissionDA gd = new GetEditPermissionDA();
                        gd.delallData("clearDataTable");
                        break;
                    case "yijianjisuan":
                        gd = new GetEditPermissionDA();
                        gd.delallData("一键计算");
                        break;

                }

                // Every cmd, unknown ones included, gets the same reply, and Response.End keeps
                // the page markup out of it.
                Response.Write("{\"result\":\"1\"}");
                Response.End();
            }
        }
    }
}
