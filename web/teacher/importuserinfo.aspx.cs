/*
 * Imports staff records from an uploaded .xls workbook. The upload is saved under a generated name
 * in an UpLoad folder and read into a DataTable by ExcelHelper.Import. Each row's sixteen columns
 * are copied into a usermanagerinfo object and checked through YanzhengZiduan, StringHelper and
 * usermanagerinfo lookups. Rows that pass are inserted at once and their returned numbers
 * collected. If any row fails, those numbers are deleted again, so the import is kept only when
 * every row passes, and all error messages are shown together in one alert.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Net.NetworkInformation;
using System.IO;
using System.Text;
using System.Web.SessionState;

using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;

using LANBEREX.Common;
public partial class teacher_importuserinfo : BasePage
{
    protected System.Web.UI.WebControls.FileUpload fu_Files;
    protected System.Web.UI.WebControls.Button btnImport;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
        }
    }

    protected void btnImport_Click(object sender, EventArgs e)
    {
        string DTcolname = String.Empty;
        #region 数据验证
        // The browser's file name serves only the empty and extension checks; the stored copy gets
        // its name from Get_ExeclName.
        String fname = fu_Files.PostedFile.FileName.Trim();//上传文件名称
        if (fname == "")
        {
            alert("请选择文件!");
            return;
        }

        // MapPath("../") resolves the parent of this page's folder, so uploads land in an UpLoad
        // folder beside the teacher folder.
        String FtpPath = System.Web.HttpContext.Current.Server.MapPath("../") + "UpLoad/";

        if (!System.IO.Directory.Exists(FtpPath))
        {
            System.IO.Directory.CreateDirectory(FtpPath);
        }

        String NewFileName = string.Empty;

        string Type = string.Empty;

        // EndsWith is case-sensitive here, so names ending in .XLS or .xlsx are rejected and only
        // a lowercase .xls ending passes.
        if (fname.Length < 1 || !(fname.EndsWith(".xls")))
        {
            alert("请选择合适的EXCEL表格");
            return;
        }

        System.IO.DirectoryInfo dir = new DirectoryInfo(FtpPath);
        if (!dir.Exists) dir.Create();

        FtpPath += Get_ExeclName();

        try
        {
            // A save failure shows the exception message and returns before any database work.
            fu_Files.PostedFile.SaveAs(FtpPath);
        }
        catch (Exception ex)
        {
            alert(ex.Message.ToString());
            return;
        }
        LANBEREX.DORTELOR.BL.DA_BaseManagerBL admin = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL();    //当前操作管理员可以管理的权限范围


        DataTable dt;
        try
        {
            dt = ExcelHelper.Import(FtpPath);
        }
        catch (Exception ex)
        {
            // When the workbook cannot be read, the saved copy is deleted before the message is
            // shown; after a successful read the file stays in the folder.
            File.Delete(FtpPath);
            alert(ex.Message.ToString());
            return;
        }
        // i numbers the data rows from 1 for the error messages and advances for valid and invalid
        // rows alike.
        int i = 1;
        StringBuilder sbsuccessuserinfo = new StringBuilder();
        StringBuilder sbstugong = new StringBuilder();
        foreach (DataRow row in dt.Rows)
        {

            // Any non-empty value marks the row as failed; every later check still runs, so one
            // row can add several messages.
            string hasError = string.Empty;///判断条件
            LANBEREX.DORTELOR.DA.usermanagerinfo addusermanagerinfo = new LANBEREX.DORTELOR.DA.usermanagerinfo();
            // Columns are read by position, so the workbook must keep this order of sixteen
            // columns; a table with fewer columns throws IndexOutOfRangeException here.
            addusermanagerinfo.bumen = row[0].ToString();
            addusermanagerinfo.jiaogonghao = row[1].ToString();
            addusermanagerinfo.xingming = row[2].ToString();
            addusermanagerinfo.sex = row[3].ToString();
            addusermanagerinfo.chushengnianyue = row[4].ToString();
            addusermanagerinfo.minzu = row[5].ToString();
            addusermanagerinfo.xueli = row[6].ToString();
            addusermanagerinfo.xuewei = row[7].ToString();
            addusermanagerinfo.dengji = row[8].ToString();
            addusermanagerinfo.mingcheng = row[9].ToString();
            addusermanagerinfo.行政所属专业代码主要 = row[10].ToString();
            addusermanagerinfo.行政所属专业名称主要 = row[11].ToString();
            addusermanagerinfo.行政所属专业代码次要 = row[12].ToString();
            addusermanagerinfo.行政所属专业名称次要 = row[13].ToString();
            addusermanagerinfo.行政所属专业代码其他 = row[14].ToString();
            addusermanagerinfo.行政所属专业名称其他 = row[15].ToString();

            //验证系部名称
            int  bumencount = new YanzhengZiduan().getbumenmingcheng(addusermanagerinfo.bumen.Trim());
            if (bumencount == 0)
            {
                sbstugong.Append("第" + i + "行所属系部名称系统中不存在,");
                hasError = "error";
            }
            //验证教工号
            int jiaogonghlaocount = new usermanagerinfo().getjiaogonghao(addusermanagerinfo.jiaogonghao.Trim(),"");
            // Because passing rows are inserted as the loop goes, a teacher number repeated later
            // in the same file is found by this lookup and reported as already existing.
            if (jiaogonghlaocount > 0)
            {
                sbstugong.Append("第" + i + "行教工号已经存在,");
                hasError = "error";
            }
            //性别
            if (addusermanagerinfo.sex.Trim() != "男" && addusermanagerinfo.sex.Trim() != "女")
            {
                // Reached for any trimmed value other than 男 or 女, an empty cell included.
                sbstugong.Append("第" + i + "行性别错误,");
                hasError = "error";

            }

            //判断出生日期
            bool his8 = new StringHelper().IsYearBirth(addusermanagerinfo.chushengnianyue);
            if (his8 == false)
            {
                sbstugong.Append("第" + i + "行出生日期不符合规定,");
                hasError = "error";
            }
            // bumen and minzu are trimmed before lookup, while xueli and dengji below are passed
            // as read.
            int minzucount = new YanzhengZiduan().getminzucount(addusermanagerinfo.minzu.Trim());
            if (minzucount == 0)
            {
                sbstugong.Append("第" + i + "行民族系统中不存在,");
                hasError = "error";
            }
            int xuelicount = new YanzhengZiduan().getxuelicount(addusermanagerinfo.xueli);
            if (xuelicount == 0)
            {
                sbstugong.Append("第" + i + "行学历系统中不存在,");
                hasError = "error";
            }

            // xuewei is optional: an empty cell skips its lookup, while the other lookups run even
            // on empty values.
            if (!string.IsNullOrEmpty(addusermanagerinfo.xuewei))
            {
                int xueweicount = new YanzhengZiduan().getxeweicount(addusermanagerinfo.xuewei);
                if (xueweicount == 0)
                {
                    sbstugong.Append("第" + i + "行学位系统中不存在,");
                    hasError = "error";
                }

            }
            int dengjicount = new YanzhengZiduan().getdengjicount(addusermanagerinfo.dengji);
            if (dengjicount == 0)
            {
                sbstugong.Append("第" + i + "行专业技术职务等级系统中不存在,");
                hasError = "error";
            }

            //代码和名称只填写了一个
            if (( !string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码主要) && string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称主要)) || ( string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码主要) && !string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称主要)) )
            {
                // For each of the three code/name pairs, filling exactly one side is an error;
                // both empty is accepted, and both filled goes on to the base-data check below.
                sbstugong.Append("第" + i + "行政所属专业代码/名称(主要)不能只填写一个,");
                hasError = "error";
            }
            if ((!string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码次要) && string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称次要)) || (string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码次要) && !string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称次要)))
            {
                sbstugong.Append("第" + i + "行政所属专业代码/名称(次要)不能只填写一个,");
                hasError = "error";
            }

            if ((!string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码其他) && string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称其他)) || (string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码其他) && !string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称其他)))
            {
                sbstugong.Append("第" + i + "行政所属专业代码/名称(其他)不能只填写一个,");
                hasError = "error";
            }

            // Only a pair with both sides filled is looked up, code and name together; a count of
            // 0 is reported, so a half-filled pair gets only the message above.
            if (!string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码主要) && !string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称主要))
            {
                //判断对应的行政所属专业代码
                int dainmingch = new YanzhengZiduan().getZhuanyeDaiMaMingchengcount(addusermanagerinfo.行政所属专业代码主要,addusermanagerinfo.行政所属专业名称主要);
                if (dainmingch == 0)
                {
                    sbstugong.Append("第" + i + "行政所属专业代码/名称(主要)与基础数据不符合,");
                    hasError = "error";
                }
            }

            if (!string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码次要) && !string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称次要))
            {
                //判断对应的行政所属专业代码
                int dainmingch = new YanzhengZiduan().getZhuanyeDaiMaMingchengcount(addusermanagerinfo.行政所属专业代码次要, addusermanagerinfo.行政所属专业名称次要);
                if (dainmingch == 0)
                {
                    sbstugong.Append("第" + i + "行政所属专业代码/名称(次要)与基础数据不符合,");
                    hasError = "error";
                }
            }

            if (!string.IsNullOrEmpty(addusermanagerinfo.行政所属专业代码其他) && !string.IsNullOrEmpty(addusermanagerinfo.行政所属专业名称其他))
            {
                //判断对应的行政所属专业代码
                int dainmingch = new YanzhengZiduan().getZhuanyeDaiMaMingchengcount(addusermanagerinfo.行政所属专业代码其他, addusermanagerinfo.行政所属专业名称其他);
                if (dainmingch == 0)
                {
                    sbstugong.Append("第" + i + "行政所属专业代码/名称(其他)与基础数据不符合,");
                    hasError = "error";
                }
            }
            // A passing row is written immediately, and the number adduserinfo returns is appended
            // with a comma, so numbers 12 and 13 build "12,13,".
            if (string.IsNullOrEmpty(hasError))//导入用户
            {
              int  successuserinfobianhao=  addusermanagerinfo.adduserinfo(addusermanagerinfo);
              sbsuccessuserinfo.Append(successuserinfobianhao + ",");
            }
            i = i + 1;
        }

        #endregion
        // Any error text rejects the whole file: rows already inserted in this run are deleted
        // before the alert.
        if (!string.IsNullOrEmpty(sbstugong.ToString()))
        {
            if (!string.IsNullOrEmpty(sbsuccessuserinfo.ToString()))
            {
                // With inserted numbers 12 and 13 the argument becomes "12,13,,0"; when no row was
                // inserted the delete is skipped.
                new usermanagerinfo().piliangdeleteuserinfo(sbsuccessuserinfo.ToString() + ",0");
            }
           
            alert(sbstugong.ToString());
            return;
        }
        else
        {
            // Success runs the page script sucessinfo() instead of showing an alert.
            MessageBox.ResponseScript(this.Page,"sucessinfo()");
        }
    }
    private string Get_ExeclName()
    {
        // The date and time parts are joined without padding, and the 32-hex-digit GUID without
        // hyphens keeps names apart even for two uploads in the same second.
        string xlName = DateTime.Now.Year.ToString();
        xlName += DateTime.Now.Month.ToString();
        xlName += DateTime.Now.Day.ToString();
        xlName += DateTime.Now.Hour.ToString();
        xlName += DateTime.Now.Minute.ToString();
        xlName += DateTime.Now.Second.ToString();
        xlName += Guid.NewGuid().ToString("N");
        xlName += ".xls";
        return xlName;
    }
}
