using System.Web;

namespace LANBEREX.Common
{
    /// <summary>
    /// 读取请求参数
    /// </summary>
    public class JLRequest
    {
        /// <summary>
        /// 取查询字符串的值, 没有时为空字符串
        /// </summary>
        public static string GetQueryString(string name)
        {
            return HttpContext.Current.Request.QueryString[name] ?? "";
        }
    }
}
