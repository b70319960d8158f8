/*
 * Empties a folder, zips the top-level files of a folder into one archive, and extracts an archive
 * into a folder, using SharpZipLib for the archive work.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace LANBEREX.Common
{
    /// <summary>
    /// 文件夹的清空与压缩
    /// </summary>
    public class WinZipHelper
    {
        /// <summary>
        /// 删除文件夹中的文件和子文件夹, 保留文件夹本身; 文件夹不存在时不做什么
        /// </summary>
        public static void DeleteDirectory(string dir)
        {
            if (!Directory.Exists(dir))
                return;
            // Files are deleted first, then subfolders recursively, leaving dir itself in place. A
            // file in use makes Delete throw, and that stops the remaining deletions.
            foreach (string file in Directory.GetFiles(dir))
                File.Delete(file);
            foreach (string sub in Directory.GetDirectories(dir))
                Directory.Delete(sub, true);
        }

        /// <summary>
        /// 把文件夹中的文件(不含子文件夹, 不含 zipPath 本身)压缩为 zipPath
        /// </summary>
        public static void ZipFile(string dir, string zipPath)
        {
            // Full paths are compared so that the archive being written is skipped even when
            // zipPath is given relative to dir or written in another form.
            string zipFull = Path.GetFullPath(zipPath);
            // The file list is taken before File.Create, so an archive created inside dir is left
            // out of the list unless it already existed; the full-path check also excludes a
            // pre-existing one.
            string[] files = Directory.GetFiles(dir);
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipPath)))
            {
                foreach (string file in files)
                {
                    if (Path.GetFullPath(file) == zipFull)
                        continue;
                    ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                    // IsUnicodeText marks entry names as UTF-8, so non-ASCII file names keep their
                    // characters.
                    entry.IsUnicodeText = true;
                    zip.PutNextEntry(entry);
                    // Each file is read whole and written as one entry named by its bare file
                    // name, so the archive is flat.
                    byte[] data = File.ReadAllBytes(file);
                    zip.Write(data, 0, data.Length);
                    zip.CloseEntry();
                }
            }
        }

        /// <summary>
        /// 把 zip 文件解压到文件夹 dir (保留其中的子文件夹, 同名文件被覆盖); 不是 zip 文件或解压失败时返回 false
        /// </summary>
        public static bool UnZipFile(string zipFile, string dir)
        {
            try
            {
                new FastZip().ExtractZip(zipFile, dir, "");
                return true;
            }
            catch (System.Exception)
            {
                // Any exception, such as a missing or corrupt archive, becomes false. Files
                // already extracted before the failure stay in dir.
                return false;
            }
        }
    }
}
