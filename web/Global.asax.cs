/*
 * Schedules an hourly check that backs up the configured database to a timestamped .bak file while
 * the application-wide "autobackup" flag is the string "true"; startup sets it to "false".
 */
using System;
using LANBEREX.DORTELOR.DA;
using System.Configuration;


namespace ASP {
    public class global_asax: System.Web.HttpApplication {
        void Application_Start(object sender, EventArgs e) {
            // 在应用程序启动时运行的代码
            Application["autobackup"] = "false";
            // 3600000 ms is one hour; AutoReset defaults to true, so Elapsed keeps firing.
            System.Timers.Timer timer = new System.Timers.Timer(3600000);
            timer.Elapsed += new System.Timers.ElapsedEventHandler(setBakUP);
            timer.Enabled = true;
        }

        private void setBakUP(object source, System.Timers.ElapsedEventArgs e) {
            // Only the exact string "true" triggers a backup; the flag is read as text, not
            // parsed.
            if (Application["autobackup"].ToString() == "true") {
                string dbName = ConfigurationManager.AppSettings["SysDataBase"];
                string path = ConfigurationManager.AppSettings["BackupPath"];
                // Colons are not allowed in Windows file names, so the time part uses hyphens.
                string name = System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".bak";
                BDBackUpDA bdbackupda = new BDBackUpDA();
                bdbackupda.BackUpDB(path, dbName, name);
            }
        }
        void Application_End(object sender, EventArgs e) {
            //  在应用程序关闭时运行的代码

        }
        void Application_Error(object sender, EventArgs e) {
            // 在出现未处理的错误时运行的代码

        }
        void Session_Start(object sender, EventArgs e) {
            // 在新会话启动时运行的代码

        }
        void Session_End(object sender, EventArgs e) {
            // 在会话结束时运行的代码。 
            // 注意: 只有在 Web.config 文件中的 sessionstate 模式设置为
            // InProc 时，才会引发 Session_End 事件。如果会话模式 
            // 设置为 StateServer 或 SQLServer，则不会引发该事件。

        }
    }
}
