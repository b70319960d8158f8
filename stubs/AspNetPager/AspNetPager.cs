// Stand-in for the AspNetPager control (Wuqi.Webdiyer.AspNetPager), which can't be had here: only the members the
// pages use. It renders one link a page that posts back; a click sets CurrentPageIndex and raises PageChanged.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { return ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"]; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int RecordCount
        {
            get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null) PageChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only the record count and every page number are written; the library control also offers
        /// first, previous, next and last buttons and caps how many page numbers show.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("共" + RecordCount + "条 ");
            for (int i = 1; i <= PageCount; i++)
            {
                if (i == CurrentPageIndex)
                    writer.Write("<span>" + i + "</span> ");
                else
                    writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, i.ToString()) + "\">" + i + "</a> ");
            }
        }
    }
}
