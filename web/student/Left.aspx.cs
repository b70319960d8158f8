/*
 * Builds the left navigation frame for the logged-in user. LoadInfo takes the user from session
 * and collects the forms allowed by each of the user's roles into a dictionary keyed by form id.
 * It lists each role's work unit, shortened by CutString, in Menu. It then writes a script
 * defining zNodes, where each group from getFromTree lists only its permitted forms, linked to
 * datalist.aspx for the current year.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;

public partial class student_Left : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            LoadInfo();
        }
    }

    private void LoadInfo()
    {
        //获取登录用户
        LANBEREX.DORTELOR.Entity.Users user = (LANBEREX.DORTELOR.Entity.Users)Session["user"];
        if (user == null)
        {
            // Response.Redirect with one argument ends the response, so the code below runs only
            // with a user.
            Response.Redirect("/loginpre.aspx");
        }

        StringBuilder sbMenu = new StringBuilder();

        //获取用户权限
        LANBEREX.DORTELOR.BL.GetEditPermissionBL GetEditPermissionBL = new LANBEREX.DORTELOR.BL.GetEditPermissionBL();
        DataTable dt = GetEditPermissionBL.getPermission(user.UserID.ToString());

        //获取
        string currentYear = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL().Get_CurrentInfo().currentYear;
        // The key is the form id, and the value is "编号 软件显示表单名称$表单名称". When several roles grant
        // the same id, the first role's entry is kept.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        if (dt != null)
        {
            LANBEREX.DORTELOR.BL.DA_BaseManagerBL DA_BaseManagerBL = new LANBEREX.DORTELOR.BL.DA_BaseManagerBL();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataTable dtt = new LANBEREX.DORTELOR.DA.GetEditPermissionDA().getFrom(dt.Rows[i]["角色"].ToString());
                if (dtt != null)
                {
                    for (int k = 0; k < dtt.Rows.Count; k++)
                    {
                        if (!dict.ContainsKey(dtt.Rows[k]["id"].ToString()))
                        {
                            dict.Add(dtt.Rows[k]["id"].ToString(), dtt.Rows[k]["编号"].ToString() + " " + dtt.Rows[k]["软件显示表单名称"].ToString() + "$" + dtt.Rows[k]["表单名称"].ToString());

                        }
                    }
                    sbMenu.Append("<span class=\"list_box_a1\" title=\"" + dt.Rows[i]["工作机构"].ToString() + "\">" + CutString(dt.Rows[i]["工作机构"].ToString(), 18, "...") + "</span>");
                }
                else
                {
                    // A role that returns no form table shows Literal1 instead of adding a
                    // work-unit label.
                    Literal1.Visible = true;
                }
            }

            
        }

        Menu.Text = sbMenu.ToString();

        
        StringBuilder sbTree = new StringBuilder();
        sbTree.Append("var zNodes =[");
        DataTable dtTable = new LANBEREX.DORTELOR.DA.DA_Authority().getFromTree();
        for (int t = 0; t < dtTable.Rows.Count; t++)
        {
            string BDVALUE = dtTable.Rows[t]["IDS"].ToString();
            // IDS holds comma-separated form ids; a group is written only if at least one of them
            // is permitted.
            string[] TableVALUE = BDVALUE.Split(',');
            bool other = false;
            for (int w = 0; w < TableVALUE.Length; w++)
            {
                if (dict.ContainsKey(TableVALUE[w]))
                {
                    other = true;
                    break;
                }
            }
            if (other)
            {
                sbTree.Append("{ name: '" + dtTable.Rows[t]["BH"].ToString() + " " + dtTable.Rows[t]["FTabelName"].ToString() + "', open: true,font:{'color':'white'},");
                sbTree.Append("children: [");


                for (int dd = 0; dd < TableVALUE.Length; dd++)
                {
                    if (dict.ContainsKey(TableVALUE[dd]))
                    {
                        // After the '$' split, part 1 is the table name used in the link and part
                        // 0 is the displayed label.
                        string FormName = dict[TableVALUE[dd]].Split('$')[1];
                        string FormName0 = dict[TableVALUE[dd]].Split('$')[0];
                        sbTree.Append("{ name: '" + FormName0 + "', url:'datalist.aspx?year=" + currentYear + "&table=" + FormName + "', target:'mainFrame',font:{'color':'white'}},");
                    }
                }
                sbTree.Append("]");
                sbTree.Append("},");
            }
        }

        sbTree.Append("]");
        // Each group and child ends with "},", so replacing "},]" with "}]" drops the trailing
        // commas; for example, "[{a},]" becomes "[{a}]".
        Response.Write("<script type=\"text/javascript\">" + sbTree.ToString().Replace("},]", "}]") + "</script>");

    }

    /// <summary>
    /// 截取字符串长度
    /// </summary>
    /// <param name="str"></param>
    /// <param name="len"></param>
    /// <returns></returns>
    public string CutString(string str, int len, string symbol = "")
    {
        // The budget counts characters above code 255 as 2 and the rest as 1. For example, len 18
        // gives a budget of 36, which fits 18 wide characters or 36 narrow ones. Strings that fit
        // are returned unchanged; longer ones return the fitting prefix plus symbol.
        len = len * 2;

        int leng = 0;
        string thing = "";
        for (int i = 0; i < str.Length; i++)
        {
            if (Math.Abs((int)str.Substring(i, 1).ToCharArray()[0]) > 255)
            {
                leng = leng + 2;
            }
            else
            {
                leng = leng + 1;
            }

            if (leng <= len)
            {
                thing = thing + str.Substring(i, 1);
            }
            else
            {
                return thing + symbol;
            }

        }


        return str;
    }


    
}
