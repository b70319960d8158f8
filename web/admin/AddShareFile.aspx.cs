/*
 * Handles the upload of one shared file. It first checks that a title and a non-empty file were
 * given and that the file's extension is on a fixed allow-list. The file is then saved under
 * ~/upload with a GUID name, its size is formatted for display, and a ShareFiles record is added
 * through ShareFilesBL. On success the browser is sent to the AddShareFiles.aspx list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using System.IO;
using LANBEREX.Common;
using LANBEREX.DORTELOR.DA;

public partial class admin_AddShareFile : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void btnClose_Click(object sender, EventArgs e)
    {
        Response.Redirect("TeacherList.aspx");
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (this.txtTitle.Text.Trim() == "")
        {
            base.alert("请填写标题!");
            return;
        }
        if (this.FileUpload1.FileName.Trim() == "")
        {
            base.alert("请浏览附件");
            return;
        }


        // A file with an empty name or zero bytes falls through to the final else.
        if (!string.IsNullOrEmpty(FileUpload1.FileName) && FileUpload1.FileContent.Length > 0)
        {
            string dirPath = Server.MapPath("~/upload");

            // The upload folder is created the first time it is needed.
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }

            string[] arrTemp = { ".zip", ".rar", ".doc", ".xls", ".ppt", ".docx", ".xlsx", ".pptx", ".pdf", ".png", ".gif", ".jpg" };

            //先得到文件格式
            string filename = this.FileUpload1.FileName;
            // The extension must include its leading dot to match the list. The comparison below
            // ignores case, so ".PDF" is accepted.
            string extName = FileControl.GetPostfixStr(filename);
            //判断是不是正确文件格式
            bool blnIsExist = false;
            for (int j = 0; j < arrTemp.Length; j++)
            {
                if (arrTemp[j].ToLower() == extName.ToLower())
                {
                    blnIsExist = true;
                }
            }

            if (blnIsExist == false)
            {
                base.alert("请上传合法的文件格式！");
                return;
            }

            //增加使用GUID文件名
            string newFilename = Guid.NewGuid().ToString() + extName;
            //增加获取文件路径，准备保存文件
            string filePath = dirPath + "/" + newFilename;
            FileUpload1.SaveAs(filePath);
            string fileSize = "";

            //计算文件大小
            decimal d = this.FileUpload1.PostedFile.ContentLength;

            // Size text steps by 1024. For example, 500 bytes gives "500 B", 1536 bytes gives 1.5
            // and "1.50 KB", and 3145728 bytes gives "3.00 MB".
            if (d < 1024)
            {
                fileSize = d.ToString() + " B";
            }
            else if (d >= 1024 && d < 1024 * 1024)
            {
                d = d / 1024;
                fileSize = d.ToString("0.00") + " KB";
            }
            else
            {
                d = d / (1024 * 1024);
                fileSize = d.ToString("0.00") + " MB";
            }

            ShareFiles entity = new ShareFiles();
            entity.Title = this.txtTitle.Text.ToString();
            entity.AttachName = filename;
            // The path is stored relative to the site root; the list page maps it back with "~/"
            // for download and delete.
            entity.AttachPath = "upload/" + newFilename;
            entity.AttachType = extName;
            entity.FileSize = fileSize;
            // Round-tripping the time through a string drops its fractional seconds.
            entity.CreatedDate = DateTime.Parse(DateTime.Now.ToString());
            ShareFilesBL bl = new ShareFilesBL();
            LANBEREX.DORTELOR.Entity.Result rs = bl.Add(entity);

            if (!rs.Success)
            {
                base.alert(rs.Message);
            }
            else
            {
                base.alert("文件上传成功!");
                // After the alert, the startup script sends the browser back to the file list.
                string script = "<script type='text/javascript'>window.location='AddShareFiles.aspx';</script>";
                Page.ClientScript.RegisterStartupScript(Page.GetType(), "", script);
            }
        }
        else
        {
            base.alert("必须上传文件!");
        }
    }
}
