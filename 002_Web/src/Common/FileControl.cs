namespace LANBEREX.Common
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public class FileControl
    {
        /// <summary>
        /// 取文件名的扩展名(含 "."), 没有时为空字符串
        /// </summary>
        public static string GetPostfixStr(string filename)
        {
            int dot = filename.LastIndexOf('.');
            return dot < 0 ? "" : filename.Substring(dot);
        }
    }
}
