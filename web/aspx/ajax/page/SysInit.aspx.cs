/*
 * Handles an ajax request to initialize the database. It proceeds only when the posted userid is
 * nonzero and equals the logged-in user's id. It then passes a SysLog holding that id to
 * SysBL.InitDataBase and writes a "code|message" reply, with 1 for success and -1 for failure.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LANBEREX.Common;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.Entity;

public partial class aspx_ajax_page_SysInit : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The nonzero test stops the default value 0 from matching a user whose id is 0.
        if (this.getUser().UserID == JLRequest.GetFormInt("userid", 0) && JLRequest.GetFormInt("userid", 0) != 0)
        {
            SysLog model = new SysLog();
            model.UserID = this.getUser().UserID;
            SysBL bl = new SysBL();
            Result resut = bl.InitDataBase(model);
            if (resut.Success == true)
            {
                this.Response.Write("1|执行完毕!");
            }
            else
            {
                // The Result's message follows the prefix so the caller can show why
                // initialization failed.
                this.Response.Write("-1|执行失败：" + resut.Message);
            }
        }
        else
        {
            this.Response.Write("-1|请登陆后在操作！！！");
        }
    }
}
