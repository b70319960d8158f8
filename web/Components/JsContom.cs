/*
 * Holds site-wide static settings.
 */
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.Sql;

namespace Components
{
    public class SiteWebSetting
    { 
        //网站标题
        private static string _WebSiteTitle = string.Empty;

        public static string WebSiteTitle
        {
            set { _WebSiteTitle = value; }
            get { return _WebSiteTitle; }
        }

        /// <summary>
        /// 取得客户端IP
        /// </summary>
        public static string GetClientIP
        {
            get
            {
                string IP = string.Empty;
                return IP;
            }
        }
      
    }
}
