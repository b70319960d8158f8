/*
 * Loads application settings lazily from the Web.config one directory above the application base
 * directory and serves them through static string properties. The first property read while the
 * shared static table is null calls Init. Init parses the file into a DataSet, takes the first row
 * of its "DA" table and stores it as a Hashtable from column name to string value. Later reads
 * reuse that table without touching the file. Init throws when no DA rows are found, so any
 * property can throw on first use.
 */
using System;
using System.Collections;

namespace NorlaVan
{
    /// 
    /// 相关参数配置
    /// 
    public class MyConfig
    {
        /// 
        /// 加载配置文件
        /// 
        public static void Init()
        {
            // With a base directory such as X\bin\, the path becomes X\bin\../Web.config, which
            // resolves to X\Web.config.
            String configRealPath = System.AppDomain.CurrentDomain.BaseDirectory + "../Web.config";
            System.Data.DataSet ds = new System.Data.DataSet();
            // ReadXml infers tables from element names, so elements named DA become rows of the
            // "DA" table and their values become its columns.
            ds.ReadXml(configRealPath);
            if (ds != null && ds.Tables["DA"] != null && ds.Tables["DA"].Rows.Count > 0)
            {
                table = DataTableToHashTable(ds.Tables["DA"]);
            }
            else throw new Exception("读取webconfig文件失败！请检查'<appSettings>'节点下是否配置了'<add key=\"CurrentApp\" value=\"xxxxxxxx\"/>'");
        }


        /// 
        /// 数据表的第一行，转化为HashTable的键值对
        /// 
        /// 数据表
        public static Hashtable DataTableToHashTable(System.Data.DataTable dt)
        {
            // Only row 0 is read, so any further DA elements are ignored; Init checks the row
            // count before calling this.
            System.Data.DataRow dr = dt.Rows[0];
            Hashtable ht = new Hashtable();
            for (int i = 0; i < dr.Table.Columns.Count; i++)
            {
                if (!ht.ContainsKey(dr.Table.Columns[i].ColumnName))
                {
                    // Values are stored as strings, so a DBNull cell becomes an empty string; if a
                    // key repeats, the first column keeps it.
                    ht.Add(dr.Table.Columns[i].ColumnName, dr[i].ToString());
                }
            }
            return ht;
        }


        /// 
        /// 当前系统编码
        /// 
        public static string SystemID
        {
            get
            {
                if (table == null) Init();
                return table["SystemID"].ToString();
            }
        }

        /// 
        /// 当前系统名称
        /// 
        public static string SystemTitle
        {
            get
            {
                if (table == null) Init();
                // Only this property checks for a missing key and reports it with the
                // configuration message instead of failing inside ToString.
                if (table["SystemTitle"] != null)
                    return table["SystemTitle"].ToString();
                else
                {
                    throw new Exception("读取webconfig文件失败！请检查'<appSettings>'节点下是否配置了'<add key=\"CurrentApp\" value=\"xxxxxxxx\"/>'");
                }
            }
        }

        /// 
        /// 程序文件夹下一级导航栏的全称
        /// 
        public static string MenuText
        {
            get
            {
                if (table == null) Init();
                return table["MenuText"].ToString();
            }
        }

        /// 
        /// 数据库连接字符
        /// 
        public static string ConnectionString
        {
            get
            {
                if (table == null) Init();
                return table["ConnectionString"].ToString();
            }
        }

        /// <summary>
        /// 管理员模式首页提示信息
        /// </summary>
        public static string AdminHomePageText
        {
            get
            {
                if (table == null) Init();
                return table["AdminHomePageText"].ToString();
            }
        }

        /// <summary>
        /// 用户模式首页第三行内容
        /// </summary>
        public static string TeacherHomePageText
        {
            get
            {
                if (table == null) Init();
                return table["TeacherHomePageText"].ToString();
            }
        }

        /// <summary>
        /// 学生1模式首页第三行内容
        /// </summary>
        public static string StudentHomePageText
        {
            get
            {
                if (table == null) Init();
                return table["StudentHomePageText"].ToString();
            }
        }

        /// <summary>
        /// 首页的功能说明描述
        /// </summary>
        public static string FunctionalDescription
        {
            get
            {
                if (table == null) Init();
                return table["FunctionalDescription"].ToString();
            }
        }

        /// <summary>
        /// Shared by all properties and null until the first property read calls Init; nothing
        /// resets it afterwards, so later edits to the file are not re-read by this class.
        /// </summary>
        private static Hashtable table = null;
    }
}
