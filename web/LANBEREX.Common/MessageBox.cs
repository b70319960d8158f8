/*
 * Shows browser alerts by building JavaScript strings and registering them on a page as startup
 * scripts. Every Show variant goes through ResponseScript, so each script runs on the client once
 * the rendered page loads.
 */
using System.Web;
using System.Web.UI;

namespace LANBEREX.Common
{
    /// <summary>
    /// 提示框类型
    /// </summary>
    public enum AlertType
    {
        Success,
        /// <summary>
        /// Sucess and Ok are aliases with the same value as Success, so all three compare equal.
        /// The Show overload that takes a type does not use it.
        /// </summary>
        Sucess = Success,
        Ok = Success,
        Warning,
    }

    /// <summary>
    /// 在页面上弹出提示框、输出脚本
    /// </summary>
    public class MessageBox
    {
        /// <summary>
        /// 显示提示框
        /// </summary>
        public static void Show(Page page, string msg)
        {
            // JavaScriptStringEncode escapes quotes and line breaks in msg, so the message stays
            // inside the single-quoted literal.
            ResponseScript(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
        }

        /// <summary>
        /// 显示提示框, 关闭后调用页面上的脚本函数 callback
        /// </summary>
        public static void Show(Page page, string msg, AlertType type, string callback)
        {
            // The typeof check means that a callback name with no matching function on the page is
            // skipped rather than raising a script error.
            ResponseScript(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');if(typeof(" + callback + ")=='function'){" + callback + "();}");
        }

        /// <summary>
        /// 显示提示框后转到 url
        /// </summary>
        public static void ShowAndRedirect(Page page, string msg, string url)
        {
            ResponseScript(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');window.location.href='" + url + "';");
        }

        /// <summary>
        /// 在页面加载后执行脚本
        /// </summary>
        public static void ResponseScript(Page page, string script)
        {
            // The key includes the script's hash, so each different message on one page registers
            // separately; an identical script registered twice shares a key and appears once.
            page.ClientScript.RegisterStartupScript(page.GetType(), "message" + script.GetHashCode(), script, true);
        }
    }
}
