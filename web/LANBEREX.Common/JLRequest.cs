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

        /// <summary>
        /// 取表单中的整数值, 没有或不是整数时为 defValue
        /// </summary>
        public static int GetFormInt(string name, int defValue)
        {
            int value;
            return int.TryParse(HttpContext.Current.Request.Form[name], out value) ? value : defValue;
        }
    }
}
