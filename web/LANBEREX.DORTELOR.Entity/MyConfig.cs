/*
 * Loads this application's settings lazily from a configuration section and exposes them as static
 * string properties. Init reads the section name from the appSettings key CurrentApp and stores
 * that section, cast to Hashtable, in a static field shared by the whole process. Every getter
 * calls Init first if that field is still null, then looks up its own key in the table.
 */
namespace LANBEREX.DORTELOR.Entity
{
    using System;
    using System.Collections;
    using System.Configuration;
    /// <summary>
    /// 读取配置工具类,用于程序全局的静态方法。
    /// </summary>
    public class MyConfig
    {
        /// <summary>
        /// Null until Init succeeds; once set, the getters reuse it and do not reread the section.
        /// </summary>
        private static Hashtable table = null;
        /// <summary>
        /// Throws when CurrentApp is missing; if CurrentApp names no section, GetSection gives
        /// null, table stays null and the getter that called Init fails when it indexes the table.
        /// The cast throws InvalidCastException when the section handler returns something other
        /// than a Hashtable.
        /// </summary>
        public static void Init()
        {
            // 从web配置文件中读取当前app的名称
            string curApp_Key = ConfigurationManager.AppSettings["CurrentApp"];
            // 读取节点<节点名称 键="CurrentApp" 值="节点名称"/>
            if (curApp_Key != null)
            {
                // 根据节点名称取出配置对象
                table = (Hashtable)ConfigurationManager.GetSection(curApp_Key);
            }
            else
                throw new Exception("读取webconfig文件失败！请检查'<appSettings>'节点下是否配置了'<add key=\"CurrentApp\" value=\"xxxxxxxx\"/>'");
        }
        /// <summary>
        /// 程序代码号
        /// </summary>
        public static string SystemID
        {
            get
            {
                if (table == null)
                    Init();
                // A missing key yields null from the Hashtable, so ToString throws here; only
                // SystemTitle checks for that case.
                return table["SystemID"].ToString();
            }
        }
        /// <summary>
        /// 程序名称
        /// </summary>
        public static string SystemTitle
        {
            get
            {
                if (table == null)
                    Init();
                // Unlike the other getters, a missing SystemTitle key raises an Exception with the
                // same CurrentApp message Init uses.
                if (table["SystemTitle"] != null)
                    return table["SystemTitle"].ToString();
                else
                    throw new Exception("读取webconfig文件失败！请检查'<appSettings>'节点下是否配置了'<add key=\"CurrentApp\" value=\"xxxxxxxx\"/>'");
            }
        }
        /// <summary>
        /// 菜单页面名称
        /// </summary>
        public static string MenuText
        {
            get
            {
                if (table == null)
                    Init();
                return table["MenuText"].ToString();
            }
        }
        /// <summary>
        /// 数据库连接
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                if (table == null)
                    Init();
                return table["ConnectionString"].ToString();
            }
        }
        /// <summary>
        /// 管理员首页(待办)
        /// </summary>
        public static string AdminHomePageText
        {
            get
            {
                if (table == null)
                    Init();
                return table["AdminHomePageText"].ToString();
            }
        }
        /// <summary>
        /// 老师首页(待办 课程)
        /// </summary>
        public static string TeacherHomePageText
        {
            get
            {
                if (table == null)
                    Init();
                return table["TeacherHomePageText"].ToString();
            }
        }
        /// <summary>
        /// 学生首页(待办 课程)
        /// </summary>
        public static string StudentHomePageText
        {
            get
            {
                if (table == null)
                    Init();
                return table["StudentHomePageText"].ToString();
            }
        }
        /// <summary>
        /// 功能说明
        /// </summary>
        public static string FunctionalDescription
        {
            get
            {
                if (table == null)
                    Init();
                return table["FunctionalDescription"].ToString();
            }
        }

    }

}
