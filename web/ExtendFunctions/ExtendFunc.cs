using System;
using System.Data;

namespace ExtendFunctions
{
    /// <summary>
    /// 常用的数据检查与转换
    /// </summary>
    public static class ExtendFunc
    {
        /// <summary>
        /// 数据集是否有数据(至少一个表且第一个表有行)
        /// </summary>
        public static bool Validy(DataSet ds)
        {
            return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// 转为字符串, null 或 DBNull 时为 defaultValue
        /// </summary>
        public static string SafeToString(object value, string defaultValue)
        {
            if (value == null || value == DBNull.Value)
            {
                return defaultValue;
            }
            return value.ToString();
        }
    }
}
