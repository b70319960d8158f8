/*
 * Export page for the school's data. On first load it either answers a progress poll with JSON,
 * when a time parameter is given, or sets up the page. While a UserExcelPort row shows a job in
 * progress the action controls are hidden; otherwise each download link is shown only when its
 * file exists. The export buttons record the job in the database and start the exporter executable
 * under ~/Debug with no arguments; the database writes are the form flags or ImportTotal plus a
 * UserExcelPort row of type 1, 2 or 3. Other handlers back up the database, serve the .xlsm,
 * .xlsx, .bak and zip files, and clear all jobs. File names combine today's date with schoolID.
 */
#region Using Directives
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;
using Wuqi.Webdiyer;
using LANBEREX.Common;
using System.IO;
using System.Data.SqlClient;
using System.Diagnostics;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib;
#endregion

public partial class ExportExcel : BasePage
{
    /// <summary>
    /// The static fields are shared by every request to this page. schoolID, serload, fileUpload
    /// and qlwenjianname are set on a first load and read by later postbacks.
    /// </summary>
    static string path = string.Empty;  
    static string currentSchoolInfo = string.Empty;
    static string schoolID = string.Empty;
    static string year = string.Empty;
    /// <summary>
    /// TotalTable only feeds one progress reply.
    /// </summary>
    int TotalTable = 0;
    static string fileName = string.Empty;
    static string serload = string.Empty;
    static string fileUpload = string.Empty;
    string allServerPath = string.Empty;
    string WenjianName = string.Empty;

    static string qlwenjianname = string.Empty;
    string UserExcelID = string.Empty;
    string ExcelType = string.Empty;  
    ImportAndExport importAndExport = new ImportAndExport();  
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip this block and use the static values set on an earlier first load.
        if (!IsPostBack) //页面第一次加载
        {
             ///取得下载路径和路径名称
             serload = "/UpLoad/";
             //本地服务器的路径
             fileUpload = Server.MapPath(serload);
           
             // The stored procedure comes before the time check, so it runs on each first load,
             // progress polls included.
             string sqlmodel = "exec proc_update_复转军人及退役士兵情况";
             importAndExport.updatauserexcelstate(sqlmodel);
             // checkLogining in OnInit has already ended anonymous requests, so the session user
             // is present here.
             string UserID = (Session["user"] as LANBEREX.DORTELOR.Entity.Users).UserID.ToString();
            
            LANBEREX.DORTELOR.DA.TemplateDA temp = new TemplateDA();           
            // getBakFile runs on each first load to set the backup link and layout.
            getBakFile();
             // time picks the mode. "excel" polls the zip export, any other value is a user ID
             // whose form export is polled, and empty renders the page.
             string Time = Request.Params["time"];

           

            if (!string.IsNullOrEmpty(Time))
            {
                if (Time == "excel")
                {
                    //Excel模式下
                    TotalTable = importAndExport.getImportALLTotalList().Rows.Count;                   
                    DataTable hasNotImport = importAndExport.getNoImportTotalList();
                    int NotTable = hasNotImport.Rows.Count;
                    // Progress is handled over total: with 10 tables and 4 still pending, 6/10
                    // shows as 60.00%. A total of 0 gives 0/0, so the text reads NaN.
                    int HaveTable = TotalTable - NotTable;
                    string jindu = "目前处理进度：" + (((Convert.ToDouble(HaveTable) / Convert.ToDouble(TotalTable)) * 100).ToString("0.00")) + "%";
                    // The reply is a hand-built one-element JSON array of strings. jindu carries
                    // the formatted percentage.
                    string json = @"[{""TotalTalbe"":""" + TotalTable + @""",""HvaeTable"":""" + HaveTable + @""",""NotTalbe"":""" + NotTable + @""",""jindu"":""" + jindu + @"""}]";
                    Response.Write(json);
                    // Response.End ends the request so only the JSON is sent.
                    Response.End();

                }
                else
                {
                    // Here the total is all DA_FormInfo rows, and the pending count is what
                    // remains for this user ID.
                    UserExcelID = Time.ToString();
                    //所有的表
                    TotalTable = importAndExport.getDA_FormInfoList().Rows.Count;

                    //根据上传用户ID决定哪些表还未处理
                    DataTable hasNotImport = importAndExport.getDA_FormInfoListByUserID(UserExcelID);
                    int NotTable = hasNotImport.Rows.Count;
                    int HaveTable = TotalTable - NotTable;
                    string jindu = "目前处理进度：" + (((Convert.ToDouble(HaveTable) / Convert.ToDouble(TotalTable)) * 100).ToString("0.00")) + "%";
                    string json = @"[{""TotalTalbe"":""" + TotalTable + @""",""HvaeTable"":""" + HaveTable + @""",""NotTalbe"":""" + NotTable + @""",""jindu"":""" + jindu + @"""}]";
                    Response.Write(json);
                    Response.End();
                }

            }
            else
            {


                if (!string.IsNullOrEmpty(UserID))
                {
                    //取得用户最后一次点击导出的时间
                    temp.getUserExcelTime(UserID);
                    //获取当前的园所信息
                    currentSchoolInfo = importAndExport.getCurrentSchool();
                    // schoolID is the first comma-separated part of the current school string.
                    schoolID = currentSchoolInfo.Split(',')[0];
                    DateTime sk = DateTime.Now;
                    // The expected names use today's date, so a file made on an earlier day is not
                    // linked.
                    WenjianName = sk.ToString("yyyyMMdd") + "_" + schoolID  + "V2.19" + ".xlsm";
                    qlwenjianname = DateTime.Now.ToString("yyyyMMdd") + "_" + schoolID + "2019导出版"+ ".xlsx";
                   
                    //是否有另外的Excel在导出
                    
                       // 导出Excel
                       DataSet DSS = importAndExport.GetUserExcelPort("UserExcelPort");
                       // A UserExcelPort row means a job exists. The controls are hidden and
                       // hidTime set from the first row: type 1 gets that row's user ID, while
                       // types 2 and 3 both get excel.
                       if (DSS != null && DSS.Tables[0].Rows.Count > 0)
                       {
                           ExcelType = DSS.Tables[0].Rows[0]["ExcelType"].ToString();
                           Button1.Attributes.Add("style", "display:none");
                           blUrl.Attributes.Add("style", "display:none");
                           Button2.Attributes.Add("style", "display:none");
                           linkQL.Attributes.Add("style", "display:none");
                           lbBak.Attributes.Add("style", "display:none");
                           btnBak.Attributes.Add("style", "display:none");
                           btnExcel.Attributes.Add("style", "display:none");
                           UserExcelID = DSS.Tables[0].Rows[0]["UserID"].ToString();
                           // 判断点击的Excel类型
                           if (ExcelType == "1")
                           {
                               hidTime.Value = UserExcelID;
                           }
                           else
                           {
                               hidTime.Value = "excel";
                           }                           
                       }                       
                       else
                       {
                           #region
                           // With no job running, each download link depends on its file being
                           // present under UpLoad.
                           allServerPath = fileUpload + WenjianName;
                           //判断文件是否存在
                           if (File.Exists(allServerPath))
                           {
                               blUrl.Visible = true;
                           }
                           else
                           {
                               blUrl.Visible = false;
                               // When a link is hidden, the remaining block is recentred at 41%.
                               divWFlo.Attributes.Add("style", "position: absolute; left: 41%;");

                           }
                           if (File.Exists(fileUpload + qlwenjianname))
                           {
                               linkQL.Visible = true;
                           }
                           else
                           {
                               linkQL.Visible = false;
                               divWFlo.Attributes.Add("style", "position: absolute; left: 41%;");
                           }
                           //压缩包链接
                           Directory.CreateDirectory(Server.MapPath("~/UpLoad/Excel/"));
                           String[] file = Directory.GetFiles(Server.MapPath("~/UpLoad/Excel/"));
                           if (file.Length > 0)
                           {
                               linkExcel.Visible = true;
                           }
                           else
                           {
                               linkExcel.Visible = false;
                           }
                           #endregion
                           // hidTime is cleared since no job row exists.
                           hidTime.Value = "";
                       }                
                 

                }
            }
        }
       
    }

    //导出Excel用的存储过程
    protected void Button1_Click(object sender, EventArgs e)
    {
        //Excel
        string UserID = (Session["user"] as LANBEREX.DORTELOR.Entity.Users).UserID.ToString();
        if (!string.IsNullOrEmpty(UserID))
        {
            // The exporter gets no arguments. The UserExcelPort row below, holding the site root
            // as FilePath and the type, is written before it starts.
            Process p = new Process();
            ProcessStartInfo s = new ProcessStartInfo();
            s.FileName = Server.MapPath("~/Debug/NorlaVan.exe");
            s.UseShellExecute = false; //不使用shell启动   
            s.RedirectStandardInput = false; //不重定向输入
            s.RedirectStandardOutput = true; //重定向输出
            s.CreateNoWindow = false; //不创建窗口
            s.RedirectStandardError = false;
            p.StartInfo = s;


            // The user ID is appended after a comma to ExcelImportUserID of every form marked
            // ExcelImport='1'.
            string sqlmodel = "update DA_FormInfo set ExcelImportUserID=convert(varchar(max),ExcelImportUserID)+'," + UserID.Replace("'", "''") + "' where ExcelImport='1'";
            importAndExport.updatauserexcelstate(sqlmodel);

            //插入 UserExcelPort表
            string path = Server.MapPath("~/");
            // Type 1 is this form export, 2 the zip package and 3 the workbook export. Page_Load
            // reads the type to choose the poll mode.
            sqlmodel = "insert into dbo.UserExcelPort(UserID,FilePath,AddDate,ExcelType)values(@UserID,@FilePath,@AddDate,1)";
            SqlParameter[] sqlParam = new SqlParameter[]
                {
                    AddSqlParameter("@UserID", UserID, DbType.String),
                    AddSqlParameter("@FilePath", path,DbType.String),
                    AddSqlParameter("@AddDate", DateTime.Now, DbType.DateTime)
                };
            importAndExport.Add_UserExcelPort(sqlmodel, sqlParam);
            p.Start();
            // Dispose only releases this handle; the exporter keeps running and the request
            // returns at once.
            p.Dispose();

            // hidTime gets the user ID, the same value Page_Load sets for a type 1 job.
            hidTime.Value = UserID;//id

            // The controls are hidden here as Page_Load hides them while a job row exists.
            Button1.Attributes.Add("style", "display:none");
            blUrl.Visible = false;       
            Button2.Attributes.Add("style", "display:none");
            linkQL.Visible = false;
            lbBak.Attributes.Add("style", "display:none");
            btnBak.Attributes.Add("style", "display:none");
            btnExcel.Attributes.Add("style", "display:none");
            linkExcel.Attributes.Add("style", "display:none");
        }
    }
    //数据库备份按钮
    protected void btnBak_Click(object sender, EventArgs e)
    {
        try
        {
            string strConnectString = System.Configuration.ConfigurationManager.AppSettings["SysDataBase"];

            string savePath = Server.MapPath("/UpLoad/bak/");

            // Earlier files are deleted first, clearing read-only flags so File.Delete succeeds.
            // This leaves the folder with one .bak, which is the case where getBakFile shows the
            // link.
            if ((Directory.GetFileSystemEntries(savePath)).Length > 0)
            {
                //如果目录下存有文件，在生成备份文件之前先删除以前的文件
                foreach (string d in Directory.GetFiles(savePath))
                {
                    if (File.Exists(d))
                    {
                        FileInfo cfile = new FileInfo(d);
                        if (cfile.Attributes.ToString().IndexOf("ReadOnly") >= 0)
                        {
                            cfile.Attributes = FileAttributes.Normal;
                        }
                        File.Delete(d);//直接删除其中的文件                        
                    }
                }
            }
            //定义保存的文件名
            string fileName = DateTime.Now.ToString("yyyy-MM-dd") + "_" + schoolID;
            //定义备份设备名称
            string BackFolderName = fileName + ".bak";
            Result result = new BDBackUpDA().BackUpDB(savePath, strConnectString, BackFolderName);
            if (!result.Success)
            {
                // Line breaks are removed so the message stays on one line inside the alert
                // script.
                alert("设置错误：" + result.Message.ToString().Replace("\r", "").Replace("\n", ""));
            }
            else
            {
                getBakFile();
                alert("导出成功！");
            }
        }
        catch (Exception)
        {
            // Any exception here, whatever its cause, shows the folder-permission alert.
            alert("文件夹权限不够！");
        }
    }
    protected void getBakFile()
    {
        //首先创建保存路径目录
        string Bakpath = Server.MapPath("/UpLoad/bak/");
        DirectoryInfo dir = new DirectoryInfo(Bakpath);
        // The folder is created if missing, so GetFiles below has a folder to read.
        if (!dir.Exists)
        {
            dir.Create();
        }
        try
        {
            #region
            //判断文件夹是否有文件是否存在
            string[] Downloadfiles1 = System.IO.Directory.GetFiles(Bakpath, "*.bak");
            // Exactly one .bak shows the download link and shifts the layout. With none or
            // several, lbBak's visibility is left as it is.
            if (Downloadfiles1.Length == 1)
            {
                lbBak.Visible = true;
                divWFlo.Attributes.Add("style", "position: absolute; left: 50%;");
                divFlo.Attributes.Add("style", "position: absolute; left: 31%;");
            }
            else
            {
                divFlo.Attributes.Add("style", "position: absolute; left: 41%;");
            }
            #endregion
        }
        catch (Exception)
        {
            alert("请检查是否有路径：" + Bakpath.Replace("\\", "/"));
        }
    }
    //压缩引用方法
    public static void PackFiles(string filename, string directory)
    {
        try
        {
            FastZip fz = new FastZip();
            fz.CreateEmptyDirectories = true; //是否包含空文件夹

            // Adds the folder recursively, keeping empty subfolders.
            fz.CreateZip(filename, directory, true, "");
            fz = null;
        }
        catch (Exception)
        {
            throw;
        }
    }

    protected SqlParameter AddSqlParameter(string parameterName, object value, DbType dbType)
    {
        return new SqlParameter() { ParameterName = parameterName, Value = value, DbType = dbType };
    }


    //点击下载Excel
    protected void blUrl_Click(object sender, EventArgs e)
    {
        // The name is rebuilt for today, so only today's workbook is offered. A missing file does
        // nothing.
        WenjianName = DateTime.Now.ToString("yyyyMMdd") + "_" + schoolID+ "V2.19" + ".xlsm";
        allServerPath = fileUpload + WenjianName;
        string relativePath = serload + WenjianName;
        if (File.Exists(allServerPath))
        {
            DownLoad d = new DownLoad(this);
            d.DownLoadFile2(WenjianName, relativePath);
        }
    }

    //点击下载Bak
    protected void lbBak_Click(object sender, EventArgs e)
    {
        string Bakpath = Server.MapPath("~/UpLoad/bak/");
        // Same name scheme as btnBak_Click, so only a backup made today is found.
        string BakName = DateTime.Now.ToString("yyyy-MM-dd") + "_" + schoolID+".bak";
        string fullname =Bakpath + BakName;
        if (File.Exists(fullname))
        {
            DownLoad d = new DownLoad(this);
            d.DownLoadFile(BakName, "/UpLoad/bak/" + BakName);
        }
        else
        {
            alert("文件不存在!");
        }
    }
    //压缩Excle5张表
    protected void btnExcel_Click(object sender, EventArgs e)
    {
        string UserID = (Session["user"] as LANBEREX.DORTELOR.Entity.Users).UserID.ToString();
        if (!string.IsNullOrEmpty(UserID))
        {
            //压缩的文件夹
            path = Server.MapPath("~/UpLoad/Excel/");           
            //判断文件夹是存存在，存在删除里面的文件
            WinZipHelper.DeleteDirectory(path);
            Process p = new Process();
            ProcessStartInfo s = new ProcessStartInfo();
            s.FileName = Server.MapPath("~/Debug/NorlaVan.exe");
            s.UseShellExecute = false; //不使用shell启动   
            s.RedirectStandardInput = false; //不重定向输入
            s.RedirectStandardOutput = true; //重定向输出
            s.CreateNoWindow = false; //不创建窗口
            s.RedirectStandardError = false;
            p.StartInfo = s;


            //将要导出的5白表状态变为正在导出
            string sqlmodel = "update ImportTotal set ImportType=1 ";
            importAndExport.updatauserexcelstate(sqlmodel);

            string rootPath = Server.MapPath("~/");
            // Type 2 marks the zip package job.
            sqlmodel = "insert into dbo.UserExcelPort(UserID,FilePath,AddDate,ExcelType)values(@UserID,@FilePath,@AddDate,2)";
            SqlParameter[] sqlParam = new SqlParameter[]
                {
                    AddSqlParameter("@UserID", UserID, DbType.String),
                    AddSqlParameter("@FilePath", rootPath,DbType.String),
                    AddSqlParameter("@AddDate", DateTime.Now, DbType.DateTime)
                };
            importAndExport.Add_UserExcelPort(sqlmodel, sqlParam);
            p.Start();
                        
            p.Dispose();
            // hidTime "excel" selects the zip progress poll, as Page_Load does for type 2 and 3
            // jobs.
            hidTime.Value = "excel";//id

            Button1.Attributes.Add("style", "display:none");
            blUrl.Visible = false;
            Button2.Attributes.Add("style", "display:none");
            linkQL.Visible = false;
            lbBak.Attributes.Add("style", "display:none");
            btnBak.Attributes.Add("style", "display:none");
            btnExcel.Attributes.Add("style", "display:none");
            linkExcel.Attributes.Add("style", "display:none");
        }
    }

    //下载压缩包
    protected void linkExcel_Click(object sender, EventArgs e)
    {
        try
        {
            // Looks for today's yyyy-MM-dd_WLB_{schoolID}.zip. Any exception while serving it
            // shows the still-compressing alert.
            string dataExcel = DateTime.Now.ToString("yyyy-MM-dd") + "_WLB_" + schoolID + ".zip";
            string Bakpath = Server.MapPath("~/UpLoad/Excel/");
            string fullname = Bakpath + dataExcel;
            if (File.Exists(fullname))
            {
                DownLoad d = new DownLoad(this);
                d.DownLoadFile(dataExcel, "/UpLoad/Excel/" + dataExcel);
            }
            else
            {
                alert("文件不存在!");
            }
        }
        catch (Exception)
        {
            alert("数据正在压缩请稍后!");
        }
    }
    //点击删除
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        try
        {
            //删除Excel导出表 
            string remodel = "delete from UserExcelPort";
            // Deleting every UserExcelPort row clears all users' jobs, so Page_Load shows the
            // controls again.
            importAndExport.updatauserexcelstate(remodel);

            //关闭进程
            KillProcess("NorlaVan.exe");

            // Response.Redirect ends the request with a ThreadAbortException. The catch lets that
            // one pass without an alert, and it is rethrown at the end of the block.
            Response.Redirect("/ExportExcel.aspx");
        }
        catch (Exception ex)
        {
            if (!(ex is System.Threading.ThreadAbortException))
            {
                alert("操作失败！");
            }

        }
    }
    //关闭进程
    private void KillProcess(string processName)
    {
        //获取进程实例 
        System.Diagnostics.Process myproc = new System.Diagnostics.Process();

        //得到所有打开的进程 
        try
        {
            Process[] thisproc = Process.GetProcesses();

            // 获取有该进程名的进程 
            foreach (Process Proc in thisproc)
            {
                string cmdline = "/proc/" + Proc.Id + "/cmdline";//Mono 中托管程序的进程名为 mono-sgen, 程序名在命令行中
                // The first test uses a fixed name and only the second uses processName. The
                // second reads /proc/{id}/cmdline where that file exists.
                if (Proc.ProcessName.Contains("NorlaVan") || (File.Exists(cmdline) && File.ReadAllText(cmdline).Contains(processName)))
                {
                    //杀死进程
                    Proc.Kill();
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, including a refused kill, is rethrown wrapped with an empty message
            // after the GC run in finally.
            throw new Exception("", ex);
        }
        finally
        {
            //立即清除GC.Collect();
            GC.Collect();
        }
    }
    protected void linkQL_Click(object sender, EventArgs e)
    {
        // The checked path uses the static qlwenjianname from the last first load, while the
        // download name is rebuilt for today.
        allServerPath = fileUpload + qlwenjianname;
        WenjianName = DateTime.Now.ToString("yyyyMMdd") + "_" + schoolID + "2019导出版" + ".xlsx";
        string relativePath = serload + WenjianName;
        if (File.Exists(allServerPath))
        {
            DownLoad d = new DownLoad(this);
            d.DownLoadFile2(WenjianName, relativePath);
        }
    }

    //导出Excel（2019导出版）
    protected void Button2_Click(object sender, EventArgs e)
    {
        //Excel
        string UserID = (Session["user"] as LANBEREX.DORTELOR.Entity.Users).UserID.ToString();
        if (!string.IsNullOrEmpty(UserID))
        {
            allServerPath = fileUpload + qlwenjianname;
            WenjianName = DateTime.Now.ToString("yyyyMMdd") + "_" + schoolID + "2019导出版" + ".xlsx";
            string relativePath = serload + WenjianName;
            // Today's workbook is deleted and UpLoad/Excel cleared before the new job, so an old
            // file is not offered.
            if (File.Exists(allServerPath))
            {
                File.Delete(allServerPath);
            }
            path = Server.MapPath("~/UpLoad/Excel/");
            WinZipHelper.DeleteDirectory(path);
            Process p = new Process();
            ProcessStartInfo s = new ProcessStartInfo();
            s.FileName = Server.MapPath("~/Debug/NorlaVan.exe");
            s.UseShellExecute = false; //不使用shell启动   
            s.RedirectStandardInput = false; //不重定向输入
            s.RedirectStandardOutput = true; //重定向输出
            s.CreateNoWindow = false; //不创建窗口
            s.RedirectStandardError = false;
            p.StartInfo = s;


            // Forms are flagged for this user as in Button1_Click. The row's type 3 marks the
            // workbook export.
            string sqlmodel = "update DA_FormInfo set ExcelImportUserID=convert(varchar(max),ExcelImportUserID)+'," + UserID.Replace("'", "''") + "' where ExcelImport='1'";
            importAndExport.updatauserexcelstate(sqlmodel);

            //插入 UserExcelPort表
            string rootPath = Server.MapPath("~/");
            sqlmodel = "insert into dbo.UserExcelPort(UserID,FilePath,AddDate,ExcelType)values(@UserID,@FilePath,@AddDate,3)";
            SqlParameter[] sqlParam = new SqlParameter[]
                {
                    AddSqlParameter("@UserID", UserID, DbType.String),
                    AddSqlParameter("@FilePath", rootPath,DbType.String),
                    AddSqlParameter("@AddDate", DateTime.Now, DbType.DateTime)
                };
            importAndExport.Add_UserExcelPort(sqlmodel, sqlParam);
            p.Start();
            p.Dispose();

            // hidTime gets the user ID here, although on a reload Page_Load gives a type 3 job
            // excel.
            hidTime.Value = UserID;//id

            Button1.Attributes.Add("style", "display:none");
            Button2.Attributes.Add("style", "display:none");
            blUrl.Visible = false;
            linkQL.Visible = false;
            lbBak.Attributes.Add("style", "display:none");
            btnBak.Attributes.Add("style", "display:none");
            btnExcel.Attributes.Add("style", "display:none");
            linkExcel.Attributes.Add("style", "display:none");

        }
    }
}
