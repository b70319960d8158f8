/*
 * Reads appSettings values, hashes strings with MD5, and measures the display width of text.
 */
using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace LANBEREX.Common
{
    /// <summary>
    /// 通用工具: 配置读取与加密
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// 读取 appSettings 中的配置值
        /// </summary>
        public static string getConfigValue(string key)
        {
            // Returns null when the key is absent from appSettings.
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// MD5 加密, 32 位小写
        /// </summary>
        public static string MD5(string str)
        {
            using (MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                // The input is UTF-8 encoded before hashing, and each of the 16 hash bytes is
                // written as two lowercase hex digits, giving 32 characters.
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// 字符串的显示长度: 双字节字符(汉字等)算 2, 其余算 1
        /// </summary>
        public static int GetStringLength(string str)
        {
            int len = 0;
            foreach (char c in str ?? "")
                len += c > 255 ? 2 : 1;
            return len;
        }
    }
}
