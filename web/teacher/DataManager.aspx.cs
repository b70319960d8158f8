/*
 * Manages database backups kept as .bak files in the configured BackupPath folder. getBakFile
 * lists them in DataList1, leaving out initDB.bak, and hides the table when none remain; it is
 * rerun after each backup or delete. The buttons create a timestamped backup, back up and then
 * clear the database, restore or delete a listed file through the button's CommandArgument, and
 * clear data tables. A checkbox keeps an auto-backup flag in Application state, shared by all
 * sessions, as the string true or false.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Configuration;
using LANBEREX.DORTELOR.DA;
using System.IO;
using System.Data;


using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;


public partial class teacher_DataManager : BasePage
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // Application["autobackup"] must already hold a value, since ToString is called on it
            // directly.
            if (Application["autobackup"].ToString() == "true")
            {
                this.CheckBox1.Checked = true;
            }
            getBakFile();
        }
    }

    #region 自定义的方法

    protected void getBakFile()
    {
        string bakFilePath = System.Configuration.ConfigurationManager.AppSettings["BackupPath"];
        // The backup folder is created when absent, so a fresh deployment shows an empty list
        // instead of failing.
        DirectoryInfo info = new DirectoryInfo(bakFilePath);
        if (!info.Exists)
        {
            info.Create();
        }
            try
            {

                string[] allFile = Directory.GetFiles(bakFilePath, "*.bak");
                DataTable dt = new DataTable();
                dt.Columns.Add("FileName");
                dt.Columns.Add("FilePath");
                for (int i = 0; i < allFile.Length; i++)
                {
                    DataRow dr = dt.NewRow();

                    string path = allFile[i];
                    // Splitting on both separators makes the last segment the file name for either
                    // path style.
                    string[] paths = path.Split('\\', '/');
                    // initDB.bak is left out of the list, so no restore or delete button is bound
                    // to it on this page.
                    if (paths[paths.Length - 1] != "initDB.bak")
                    {
                        dr["FileName"] = paths[paths.Length - 1];
                        dr["FilePath"] = allFile[i];
                        dt.Rows.Add(dr);
                    }
                }
                if (dt.Rows.Count != 0)
                {
                    table1.Visible = true;
                    DataList1.DataSource = dt;
                    DataList1.DataBind();
                }
                else
                {
                    table1.Visible = false;
                }
            }
            catch (Exception)
            {

                // Any listing error is reported as a request to check the path, with backslashes
                // shown as forward slashes.
                base.alert("请检查是否有路径：" + bakFilePath.Replace("\\", "/"));
            }
    }
    #endregion

    protected void BackUpBtn_Click(object sender, EventArgs e)
    {
        string database = System.Configuration.ConfigurationManager.AppSettings["SysDataBase"];
        string bakFilePath =System.Configuration.ConfigurationManager.AppSettings["BackupPath"];
        // The file name is the current time with hyphens in place of colons, since Windows file
        // names cannot contain colons. Two backups in the same second get the same name.
        string bakRemark = System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".bak";
        BDBackUpDA bak = new BDBackUpDA();
        LANBEREX.DORTELOR.Entity.Result resut = bak.BackUpDB(bakFilePath, database, bakRemark);
        if (!resut.Success)
        {
            // Carriage returns and line feeds are stripped so the error stays on one line in the
            // alert.
            base.alert("设置错误：" + resut.Message.ToString().Replace("\r", "").Replace("\n", ""));
        }
        else
        {
            base.alert("文件备份成功! 文件路径：" + bakFilePath.Replace("\\", "/") + bakRemark);
            getBakFile();
        }
    }
    protected void ClearBtn_Click(object sender, EventArgs e)
    {
        string database = System.Configuration.ConfigurationManager.AppSettings["SysDataBase"];
        string bakFilePath = System.Configuration.ConfigurationManager.AppSettings["BackupPath"];
        string bakRemark = System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".bak";
        BDBackUpDA bak = new BDBackUpDA();
        // Clearing runs only if this backup succeeded, so the data removed by ClearDB stays
        // recoverable from the new file.
        LANBEREX.DORTELOR.Entity.Result bakResut = bak.BackUpDB(bakFilePath, database, bakRemark);
        if (!bakResut.Success)
        {
            base.alert("设置错误：" + bakResut.Message.ToString().Replace("\r", "").Replace("\n", ""));
            return;
        }
        // The list is refreshed before clearing, so the new backup shows even if ClearDB fails.
        getBakFile();
        LANBEREX.DORTELOR.Entity.Result resut = bak.ClearDB();
        if (!resut.Success)
        {
            base.alert("执行错误：" + resut.Message.ToString().Replace("\r", "").Replace("\n", ""));
        }
        else
        {
            base.alert("文件备份成功! 文件路径：" + bakFilePath.Replace("\\", "/") + bakRemark);
        }
    }
    protected void RestoreBtn_Click(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        if (btn.CommandArgument != null)
        {
            string database = System.Configuration.ConfigurationManager.AppSettings["SysDataBase"];
            string bakFilePath = System.Configuration.ConfigurationManager.AppSettings["BackupPath"];
            BDBackUpDA bak = new BDBackUpDA();

            // CommandArgument is the value bound to the clicked row's button, and it is passed to
            // RestoreDB with the folder and database name.
            LANBEREX.DORTELOR.Entity.Result resut = bak.RestoreDB(bakFilePath, database, btn.CommandArgument);
            if (!resut.Success)
            {
                base.alert("执行错误：" + resut.Message.ToString().Replace("\r", "").Replace("\n", ""));
            }
            else
            {
                base.alert("文件还原成功!");
            }
        }
    }
    protected void DelRestoreBtn_Click(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        if (btn.CommandArgument != null)
        {
            // Deletes the file named by the button's bound value, then rebuilds the list so the
            // row disappears.
            FileControl.FileDel(btn.CommandArgument);
            getBakFile();
            base.alert("删除成功!");
        }        
    }
    protected void ClearBtn0_Click(object sender, EventArgs e)
    {

        GetEditPermissionDA nn = new GetEditPermissionDA();
        nn.delallData("clearDataTable");
        base.alert("删除成功!");
    }
    protected void CheckBox1_CheckedChanged(object sender, EventArgs e)
    {
        // The flag is stored as lower-case true or false to match the string comparison in
        // Page_Load.
        Application["autobackup"] = this.CheckBox1.Checked.ToString().ToLower();
        if (Application["autobackup"].ToString() == "true")
        {
            string database = System.Configuration.ConfigurationManager.AppSettings["SysDataBase"];
            string bakFilePath = System.Configuration.ConfigurationManager.AppSettings["BackupPath"];
            string bakRemark = System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".bak";
            BDBackUpDA bak = new BDBackUpDA();
            // Turning the flag on takes a backup at once, and if that fails both the checkbox and
            // the flag go back to false. Turning it off only stores false.
            LANBEREX.DORTELOR.Entity.Result resut = bak.BackUpDB(bakFilePath, database, bakRemark);
            if (!resut.Success)
            {
                this.CheckBox1.Checked = false;
                Application["autobackup"] = "false";
                base.alert("设置错误：" + resut.Message.ToString().Replace("\r", "").Replace("\n", ""));
            }
            else
            {
                base.alert("设置成功!");
            }
        }
    }
}
