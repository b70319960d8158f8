/*
 * Sends a file from the site to the browser as an attachment. The page given to the constructor
 * supplies the Server used to map the virtual path and the Response used to write the file.
 * DownLoadFile only forwards to DownLoadFile2.
 */
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;

namespace LANBEREX.Common
{
    /// <summary>
    /// 把站点中的文件作为附件发送到浏览器
    /// </summary>
    public class DownLoad
    {
        private Page page;

        public DownLoad(Page page)
        {
            this.page = page;
        }

        /// <summary>
        /// 发送站点中的文件 path(虚拟路径), 附件名为 fileName (同 DownLoadFile2)
        /// </summary>
        public void DownLoadFile(string fileName, string path)
        {
            DownLoadFile2(fileName, path);
        }

        /// <summary>
        /// 发送站点中的文件 path(虚拟路径), 附件名为 fileName
        /// </summary>
        public void DownLoadFile2(string fileName, string path)
        {
            HttpResponse response = page.Response;
            // The whole file is read into memory before the response is touched, so a missing file
            // throws before any headers are cleared or written.
            byte[] content = File.ReadAllBytes(page.Server.MapPath(path));
            response.Clear();
            response.ContentType = "application/octet-stream";
            // The name is URL-encoded as UTF-8 so that non-ASCII names survive in the header; a
            // space becomes '+'.
            response.AddHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName, Encoding.UTF8));
            response.BinaryWrite(content);
            // End stops the request here, so code after the call in the caller does not run.
            response.End();
        }
    }
}
