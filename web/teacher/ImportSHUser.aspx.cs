/*
 * Imports reviewer accounts from an uploaded .xls file. The upload is saved under a unique name in
 * an UpLoad folder one level above the page and read with ExcelHelper.Import. Each valid row then
 * becomes a user through DA_BaseManagerDA.ImportSHUserInfo. Failed login names are gathered into
 * one alert, and the saved file is deleted in finally whether the import succeeds or throws.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;


public partial class teacher_ImportSHUser : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
  
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        StringHelper sh = new StringHelper();
        string Filename = this.fu_Files.PostedFile.FileName.Trim();
        if (Filename == "")
        {
            base.alert("请选择文件!");
            return;
        }
        // The folder resolves against the page's parent directory and is created when absent.
        String strPath = Server.MapPath("../") + "UpLoad/";
        if (!System.IO.Directory.Exists(strPath))
        {
            System.IO.Directory.CreateDirectory(strPath);
        }
        // Only names ending in ".xls", compared case-insensitively, pass; ".xlsx" is rejected.
        if (Filename.Length < 1 || !Filename.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
        {
            base.alert("请选择合适的EXCEL表格");
            return;
        }
        System.IO.DirectoryInfo dir;
        dir = new System.IO.DirectoryInfo(strPath);
        if (!dir.Exists)
        {
            dir.Create();
        }

        // The timestamp plus GUID name keeps simultaneous uploads from overwriting each other's
        // file.
        strPath = strPath + Get_ExeclName();
        try
        {
            // If the save throws, its message is shown and no import runs.
            this.fu_Files.PostedFile.SaveAs(strPath);
        }
        catch (Exception ex)
        {
            base.alert(ex.Message.ToString());
            return;
        }

        DA_BaseManagerBL manger = new DA_BaseManagerBL();

        try
        {
        DataTable Dtable = ExcelHelper.Import(strPath);
        string msg = "";
        if (Dtable.Rows.Count > 0)
        {
            for(int i=0;Dtable.Rows.Count>i;i++){
              // Columns are read by position: login name, real name, type, then the fourth and
              // fifth columns used by the type checks.
              string  loginName = Dtable.Rows[i][0].ToString();
              string  realName = Dtable.Rows[i][1].ToString();
              string ShType= Dtable.Rows[i][2].ToString();
              string GZJGID= Dtable.Rows[i][3].ToString();
              string Cengci = Dtable.Rows[i][4].ToString();
                // Rows lacking a login or real name are skipped silently and not reported in msg.
                if(!string.IsNullOrEmpty(loginName)&&!string.IsNullOrEmpty(realName)){
                    // Type "1" needs the fourth column to pass IsGZJG and type "2" needs the fifth
                    // to pass IsErJYX. Both branches make the same call with the same fixed
                    // arguments; only the acceptance test differs.
                    if (!string.IsNullOrEmpty(ShType) && ShType=="1" && sh.IsGZJG(GZJGID))
                    {
                        new DA_BaseManagerDA().ImportSHUserInfo(loginName, realName, "63ee451939ed580ef3c4b6f0109d1fd0", "2", "4", GZJGID, Cengci, ShType);
                    }
                    else if(!string.IsNullOrEmpty(ShType) && ShType=="2" && sh.IsErJYX(Cengci))
                    {
                        new DA_BaseManagerDA().ImportSHUserInfo(loginName, realName, "63ee451939ed580ef3c4b6f0109d1fd0", "2", "4", GZJGID, Cengci, ShType);
                    }
                    else
                    {
                        // Rejected names pile up with a trailing comma, e.g. "a,b,".
                        msg = msg + loginName + ",";
                    }
                }
            }
            if (msg == "")
            {
                base.alert("导入数据成功");
            }
            else
            {
                base.alert("用户名为：["+msg+"] 导入数据失败,请检查数据正确性! ");
            }
        }
        else
        {
            base.alert("请先维护审核人员信息!");
        }
        }
        finally
        {
        // The file is deleted even when the import throws; the exception still propagates after
        // deletion.
        System.IO.File.Delete(strPath);
        }

    }
    /// <summary>
    /// Year, month, day, hour, minute and second are joined without zero-padding, so different
    /// times can yield the same prefix. The 32-digit "N" GUID is what keeps each name distinct.
    /// </summary>
    private string Get_ExeclName()
    {
        string excelName = "";
        excelName = System.DateTime.Now.Year.ToString();
        excelName = excelName + System.DateTime.Now.Month.ToString();
        excelName = excelName + System.DateTime.Now.Day.ToString();
        excelName = excelName + System.DateTime.Now.Hour.ToString();
        excelName = excelName + System.DateTime.Now.Minute.ToString();
        excelName = excelName + System.DateTime.Now.Second.ToString();
        excelName = excelName + "_" + Guid.NewGuid().ToString("N") + ".xls";
        return excelName;
    }
   
}
