using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LANBEREX.Common;


/// <summary>
/// When CommonTent.IsAjaxRequest reports true on a first request, the page writes the fixed JSON
/// body {"result":"1"} and ends the response. Otherwise it renders normally. Profile and
/// ApplicationInstance cast the current context's profile and application object to their typed
/// forms.
/// </summary>
public class teacher_datadetection : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e) {
        if (!IsPostBack && CommonTent.IsAjaxRequest()) {
            string cmd = CommonTent.RequestForm("cmd");

            Response.Write("{\"result\":\"1\"}");
            Response.End();
        }
    }

    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}
