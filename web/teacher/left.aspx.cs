/*
 * Builds the left-hand navigation for the logged-in user. Page_Load shows or hides menu sections
 * by login name, and only "radmin" runs LoadInfo. LoadInfo gathers the forms allowed to each of
 * the user's roles into one dictionary keyed by form id and writes the role titles into Menu. It
 * then writes a zNodes JavaScript array in which each tree group with at least one allowed form
 * becomes a parent node. Each child of such a node links to ../student/datalist.aspx for the
 * current year and table. CutString shortens role titles by display width.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Collections.Generic;

using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;

public partial class teacher_left : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // When getUser returns null, no section visibility is changed.
        Users user = this.getUser();
        if (user != null)
        {
            switch (user.LoginName)
            {
                case "admin":
                    this.txt_2.Visible = false;
                    this.dataauting.Visible = false;
                    break;
                case "sadmin":
                    this.txt_1.Visible = false;
                    this.txt_2.Visible = true;
                    break;
                case "radmin":
                    LoadInfo();
                    Tbao.Attributes.Add("style", "display:block;");
                    this.txt_1.Visible = false;
                    this.shujuguanli.Visible = false;
                    this.txt_2.Visible = true;
                    break;
                // Any login name other than the three listed gets this reduced menu.
                default:
                    this.txt_1.Visible = false;
                    this.txt_2.Visible = true;
                    this.shujuguanli.Visible = false;
                    this.tianbao.Visible = false;
                    break;

            }
        }
    }


    private void LoadInfo()
    {
        // The user is read from Session["user"] here, separately from the getUser call in
        // Page_Load.
        Users user = (Users)Session["user"];
        if (user == null)
        {
            Response.Write("<script>alert('用户登录失效!')</script>");
            return;
        }

        StringBuilder sb = new StringBuilder();
        GetEditPermissionBL EPB = new GetEditPermissionBL();
        DataTable authDt = EPB.getPermission(user.UserID.ToString());
        CurrentSchool cylist = new DA_BaseManagerBL().Get_CurrentInfo();
        // With no current school info, neither Menu nor the tree script is written.
        if (cylist != null)
        {
            string a = cylist.currentYear;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            if (authDt != null)
            {
                DA_BaseManagerBL aBll = new DA_BaseManagerBL();
                for (int i = 0; i < authDt.Rows.Count; i++)
                {
                    DataTable dt = new GetEditPermissionDA().getFrom(authDt.Rows[i]["角色"].ToString());
                    if (dt != null)
                    {
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            // A form allowed by several roles is stored once, keeping the value
                            // from the first role that lists it.
                            if (!dic.ContainsKey(dt.Rows[j]["id"].ToString()))
                            {
                                // The value has the form "编号 软件显示表单名称$表单名称" and is later split on
                                // '$': part 0 is the node label and part 1 is the table name. For
                                // example, "A X$T" gives label "A X" and table "T".
                                dic.Add(dt.Rows[j]["id"].ToString(), dt.Rows[j]["编号"].ToString()+" "+dt.Rows[j]["软件显示表单名称"].ToString() + "$" + dt.Rows[j]["表单名称"].ToString());
                            }
                        }
                        // The title attribute holds the full 职务 text, and the visible text is cut
                        // to 18 wide characters.
                        sb.Append("<span class=\"list_box_a1\" title=\"" + authDt.Rows[i]["职务"].ToString() + "\">" + CutString(authDt.Rows[i]["职务"].ToString(), 18, "...") + "</span>");
                    }
                    else
                    {
                        // A role whose form table comes back null adds no span and shows Literal1
                        // instead.
                        Literal1.Visible = true;

                    }
                }
            }
            Menu.Text = sb.ToString();



            StringBuilder sb2 = new StringBuilder();
            sb2.Append("var zNodes =[");
            DataTable dtMain = new LANBEREX.DORTELOR.DA.DA_Authority().getFromTree();
            for (int i = 0; i < dtMain.Rows.Count; i++)
            {
                // IDS holds comma-separated form ids, and a group is shown when any of them is in
                // the dictionary.
                string[] ids = dtMain.Rows[i]["IDS"].ToString().Split(',');
                bool contain = false;
                for (int v = 0; v < ids.Length; v++)
                {
                    if (dic.ContainsKey(ids[v]))
                    {
                        contain = true;
                        break;
                    }
                }

                if (contain)
                {
                    
                    sb2.Append("{ name: '" + dtMain.Rows[i]["BH"].ToString() + " " + dtMain.Rows[i]["FTabelName"].ToString() + "', open: true,font:{'color':'white'}," );
                    sb2.Append("children: [");
                    for (int j = 0; j < ids.Length; j++)
                    {
                        if (dic.ContainsKey(ids[j]))
                        {
                            string tableName = dic[ids[j]].Split('$')[1];
                            string theData = dic[ids[j]].Split('$')[0];


                            // Each child ends with a comma, and the Replace before output removes
                            // the last one.
                            sb2.Append("{ name: '" + theData + "', url:'../student/datalist.aspx?year=" + a + "&table=" + tableName + "', target:'mainFrame',font:{'color':'white'}},");
                        }
                    }
                    sb2.Append("]");
                    sb2.Append("},");
                }
            }
            sb2.Append("]");
            // Replacing "},]" with "}]" removes the trailing comma in every children list and in
            // the outer array, so "[{a},{b},]" becomes "[{a},{b}]".
            Response.Write("<script type=\"text/javascript\">" + sb2.ToString().Replace("},]", "}]") + "</script>");
        }
    }
    /// <summary>
    /// Width is counted in units: characters above code 255 count 2 and others count 1, against a
    /// limit of len doubled. With len 18 (36 units) and 20 Chinese characters, the 19th character
    /// brings the total to 38, so the first 18 characters plus symbol are returned. A string that
    /// fits is returned whole, without symbol.
    /// </summary>
    public string CutString(string str, int len, string symbol = "")
    {
        len *= 2;
        int L = 0; string r = "";
        for (int i = 0; i < str.Length; i++)
        {
            //字符串内部字符所占字节数 Abs 不分正负
            if (System.Math.Abs((int)str.Substring(i, 1).ToCharArray()[0]) > 255)
            {
                L += 2;
            }
            else
            {
                L += 1;
            }
            if (L <= len)
            {
                r += str.Substring(i, 1);
            }
            else
            {
                return r + symbol;
            }
        }
        return str;

    }

}
