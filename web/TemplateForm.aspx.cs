/*
 * Builds a form's HTML through TemplateBL.GetHtml from the OperateType, Role, TypesFormID and
 * DataID query values and writes it straight into the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;

public partial class TemplateForm : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Callback requests skip the write.
        if (!IsCallback)
        {
            OperateTypeEnum operateType = Template.GetOperateTypeEnum(Request.QueryString["OperateType"]);
            RoleEnum role = Template.GetRoleEnum(Request.QueryString["Role"]);
            int typeFormID = -1;
            // When the value is missing or not a number, TryParse sets typeFormID to 0, so the -1
            // start value never reaches GetHtml.
            int.TryParse(Request.QueryString["TypesFormID"], out typeFormID);
            string dataID = Request.QueryString["DataID"];
            TemplateBL bl = new TemplateBL();
            string html = bl.GetHtml(operateType, typeFormID, dataID, role);
            Response.Write(html);

        }
    }
}
