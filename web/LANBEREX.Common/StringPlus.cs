namespace LANBEREX.Common
{
    /// <summary>
    /// 字符串处理
    /// </summary>
    public class StringPlus
    {
        /// <summary>
        /// 删除最后结尾的指定字符串 (str 以 strchar 结尾时)
        /// </summary>
        public static string DelLastChar(string str, string strchar)
        {
            if (!string.IsNullOrEmpty(strchar) && str.EndsWith(strchar))
                return str.Substring(0, str.Length - strchar.Length);
            return str;
        }

        /// <summary>
        /// 截取前 length 个字符, 截去了字符时在后面加 tail(如 ...)
        /// </summary>
        public static string CutString(string str, int length, string tail)
        {
            if (str == null || str.Length <= length)
                return str ?? "";
            return str.Substring(0, length) + tail;
        }

        /// <summary>
        /// 去掉换行符、制表符和两端空白
        /// </summary>
        public static string Zhuanghangfu(string str)
        {
            return (str ?? "").Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();
        }
    }
}
