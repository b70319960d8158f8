/*
 * Small file helpers: taking the extension from a file name, and deleting a file only when it
 * exists.
 */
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
            // LastIndexOf takes the final dot, so "a.tar.gz" gives ".gz" and "readme" gives "".
            return dot < 0 ? "" : filename.Substring(dot);
        }

        /// <summary>
        /// 删除文件 (不存在时不做任何事)
        /// </summary>
        public static void FileDel(string path)
        {
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);
        }
    }
}
