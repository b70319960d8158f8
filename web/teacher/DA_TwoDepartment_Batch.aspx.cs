/*
 * Imports second-level department records from an uploaded .xls file, with one teacher number per
 * row. It also offers a template link, an export of current records and a clear action.
 * btnSave_Click saves the upload under a generated name in the UpLoad folder and reads it into a
 * DataTable. It then calls ImportUserInfo with each row's first column, gathers the numbers that
 * fail, reports them and deletes the file.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;

public partial class teacher_DA_TwoDepartment_Batch : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hl_Template.Text = "二级院系模版下载";
            hl_Template.NavigateUrl = "../Template/二级院系.xls";
        }
    }

    /// <summary>
    /// 更新二级学院
    /// </summary>
    protected void updateUserImportExcel()
    {
        // Writes the role table into the template file at its mapped server path; any failure is
        // alerted rather than thrown.
        try
        {
            string strPath = Server.MapPath("../Template/二级院系.xls");
            DataTable dt = new DA_BaseManagerDA().getRoleTable();
            ExcelHelper.ExportRoleData(strPath, "角色-附件", dt);
        }
        catch (Exception ex)
        {
            base.alert(ex.Message);
            return;
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // PostedFile.FileName is the client-side name; here it is only checked for emptiness and
        // extension, and the saved copy gets a generated name.
        string excelPath = fu_Files.PostedFile.FileName.Trim();
        if (excelPath == "")
        {
            base.alert("请选择文件!");
            return;
        }
        string path = Server.MapPath("../") + "UpLoad/";
        if (!System.IO.Directory.Exists(path))
        {
            System.IO.Directory.CreateDirectory(path);
        }

        // Only the exact lower-case .xls suffix passes, so .XLS or .xlsx names are turned away.
        if (excelPath.Length < 1 || (!excelPath.EndsWith(".xls")))
        {
            base.alert("请选择合适的EXCEL表格");
            return;
        }
        //获取文件夹对象   
        DirectoryInfo fileDir = new DirectoryInfo(path);

        if (!fileDir.Exists)
            fileDir.Create();
        path += Get_ExeclName();     //获取文件名
        try
        {
            fu_Files.PostedFile.SaveAs(path);
        }
        catch (Exception ex)
        {
            base.alert(ex.Message.ToString());
            return;
        }
        DA_BaseManagerBL _da = new DA_BaseManagerBL();
        DataTable dt;
        try
        {
            dt = ExcelHelper.Import(path);
        }
        catch (Exception ex)
        {
            // A file that cannot be read is deleted before returning, so failed uploads do not
            // pile up in UpLoad.
            File.Delete(path);
            base.alert(ex.Message.ToString());
            return;
        }
        string noTeacher = "";
        // Each row is imported on its own, so one failing teacher number does not stop the rest.
        // Failures are joined with trailing commas, for example 1001,1002, for two bad rows.
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            string teacherID = dt.Rows[i][0].ToString();
            try
            {
                new DA_TwoDepartemtDA().ImportUserInfo(teacherID);
            }
            catch (Exception)
            {
                noTeacher += teacherID + ",";
            }
        }
        if (noTeacher == "")
        {
            base.alert("导入数据成功");
        }
        else
        {
            base.alert("教工号为：[" + noTeacher + "] 导入数据失败,请检查数据正确性! ");
        }
        // The upload is removed after processing whether or not any rows failed.
        File.Delete(path);
    }

    /// <summary>
    /// Builds a file name from the current date and time parts without padding, so month 3 adds 3
    /// rather than 03. A dash-free GUID follows, which keeps names unique even within the same
    /// second.
    /// </summary>
    private string Get_ExeclName()
    {
        string strTableName;
        strTableName = DateTime.Now.Year.ToString();
        strTableName += DateTime.Now.Month.ToString();
        strTableName += DateTime.Now.Day.ToString();
        strTableName += DateTime.Now.Hour.ToString();
        strTableName += DateTime.Now.Minute.ToString();
        strTableName += DateTime.Now.Second.ToString();
        strTableName += Guid.NewGuid().ToString("N");
        strTableName += ".xls";
        return strTableName;
    }


    /// <summary>
    /// 清空数据信息
    /// </summary>
    protected void btnClearData_Click(object sender, EventArgs e)
    {
        DA_BaseManagerDA bdap = new DA_BaseManagerDA();
        Result result = bdap.Clear_Manager("8", "0");
        if (result.Success)
        {
            base.alert("操作成功");
        }
        else
        {
            base.alert("操作失败-" + result.Message);
        }
    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        DA_TwoDepartemtDA user = new DA_TwoDepartemtDA();
        DataSet list = user.getAllModel();

        // Sends every record from getAllModel to the browser as an Excel download.
        ExcelHelper.ExportByWeb(list.Tables[0], "", "二级院系.xls");
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("DA_TwoDepartment.aspx");
    }
}
