/*
 * Restores the system database from an uploaded backup. The file is saved into the configured
 * backup folder under a timestamp-prefixed name, then passed to the data-access restore call, and
 * the result is shown to the user in a browser alert.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Configuration;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
            
using LANBEREX.Common;
using System.Web.Profile;
public partial class teacher_LookData : BasePage
{   
    protected void Page_Load(object sender, EventArgs e)
    {
     
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string dataBase = ConfigurationManager.AppSettings["SysDataBase"];
        string path = ConfigurationManager.AppSettings["BackupPath"];

        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        // The name is built as "[yyyy_MM_dd_hh_mm_ss]" plus the uploaded file name. The folder and
        // file name are joined by plain concatenation, so BackupPath must end with a path
        // separator.
        var fileName = "[" + DateTime.Now.ToString("yyyy_MM_dd_hh_mm_ss") + "]" + BakFile.FileName;
        BakFile.SaveAs(path + fileName);

        BDBackUpDA dal = new BDBackUpDA();
        var res=dal.RestoreDB(path, dataBase, fileName);

        if (!res.Success)
        {
            alert("请检查是否有路径："+path.Replace("\\","/"));
          
        }
        else
        {
            alert("文件还原成功,请重新登录查看数据!");
        }
    }
}
