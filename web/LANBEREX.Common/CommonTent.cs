using System.Web;

namespace LANBEREX.Common
{
    /// <summary>
    /// 请求相关的通用方法
    /// </summary>
    public class CommonTent
    {
        /// <summary>
        /// 是否为 AJAX 请求 (请求头 X-Requested-With: XMLHttpRequest)
        /// </summary>
        public static bool IsAjaxRequest()
        {
            return HttpContext.Current.Request.Headers["X-Requested-With"] == "XMLHttpRequest";
        }

        /// <summary>
        /// 取表单值, 没有时为空字符串
        /// </summary>
        public static string RequestForm(string name)
        {
            return HttpContext.Current.Request.Form[name] ?? "";
        }

        /// <summary>
        /// 取查询字符串的值, 没有时为空字符串
        /// </summary>
        public static string RequestQuery(string name)
        {
            return HttpContext.Current.Request.QueryString[name] ?? "";
        }
    }
}
