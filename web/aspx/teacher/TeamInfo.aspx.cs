/*
 * A page with an empty Page_Load, so it shows its markup unchanged; its only members are typed
 * Profile and ApplicationInstance accessors that cast the current context's objects.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class aspx_teacher_TeamInfo : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected void Page_Load(object sender, EventArgs e) { }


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
