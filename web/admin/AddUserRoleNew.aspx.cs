/*
 * Renders a role-assignment screen and applies changes to it. On a first request without a "type"
 * parameter, InitData lists departments as a menu and marks the chosen one "on". It then lists
 * users in that department, marking those who already hold the role given by RoleID as checked. A
 * request with type=checkAll instead goes to RoleConfig, which adds or removes user–role links
 * from the dataID parameter and renders nothing further. Postbacks do no work in Page_Load.
 */
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
using System;
using System.Data;

public partial class admin_AddUserRoleNew : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Only the value "checkAll" triggers an action; any other non-empty type skips both
            // RoleConfig and InitData.
            string type = Request.Params["type"];
            if (!string.IsNullOrEmpty(type))
            {
                if (type == "checkAll")
                {
                    //点击配置的时候做判断
                    RoleConfig(); return;
                }
            }
            else
            {
                InitData();
            }
        }
        


    }
    private void InitData()
    {
        string pleindu = Request.Params["erji"];
        // Users with UserType 4 are left out of every listing this page builds.
        string strWhere = " UserType<>4 ";
        string roleId = Request.Params["RoleID"];
        if (!string.IsNullOrEmpty(roleId))
        {
            hidRoleId.Value = roleId;
        }
        //先获取系部的数据
        DataSet pleindu_ds = new TemplateDA().GetData("部门代码", "部门名称,部门名称", "1=1", "部门名称");
        if (pleindu_ds != null && pleindu_ds.Tables[0].Rows.Count > 0)
        {
            if (!string.IsNullOrEmpty(pleindu))
            {
                pleindu = Server.UrlDecode(pleindu);
                // The URL-decoded department name is put in the filter with single quotes doubled,
                // so A'B becomes A''B.
                strWhere = strWhere + " and ErJiYuanxi='" + pleindu.Replace("'", "''") + "'";
                positionID.Text = "所在位>>" + pleindu;
            }
            else
            {
                positionID.Text = "所在位>>" + pleindu_ds.Tables[0].Rows[0]["部门名称"].ToString();
                // With no erji parameter, the first department row, ordered by name, becomes both
                // the label and the user filter.
                strWhere = strWhere + " and ErJiYuanxi='" + pleindu_ds.Tables[0].Rows[0]["部门名称"].ToString() + "'";
            }
            // The added "class" column lets the repeater mark the active department; at most the
            // matching row, or row 0 by default, gets "on".
            pleindu_ds.Tables[0].Columns.Add("class");
            for (var i = 0; i < pleindu_ds.Tables[0].Rows.Count; i++)
            {
                if (!string.IsNullOrEmpty(pleindu))
                {
                    if (pleindu.Trim() == pleindu_ds.Tables[0].Rows[i]["部门名称"].ToString().Trim())
                    {
                        pleindu_ds.Tables[0].Rows[i]["class"] = "on";
                    }
                }
                else
                {
                    //如果不存在的话  默认第一个选中 
                    {
                        if (i == 0)
                        {
                            pleindu_ds.Tables[0].Rows[i]["class"] = "on";
                        }
                    }
                }
            }
            rptList.DataSource = pleindu_ds.Tables[0];
            rptList.DataBind();
        }

        // This is appended even when no departments came back, leaving only the UserType and
        // login-name filters.
        strWhere += " and LoginName not in ('admin','sadmin','radmin') ";

        DataSet ds = new TemplateDA().GetData("User", "UserID,LoginName,UserName,ErJiYuanxi", strWhere, "UserID asc");
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            ds.Tables[0].Columns.Add("ISCheck");

           
            //定义一个存在与否的标识
            DataSet roid_ds = new LANBEREX.DORTELOR.DA.UserDA().getUserListByRoleID(roleId);
            bool istrue = false;
            if (roid_ds != null && roid_ds.Tables[0].Rows.Count > 0)
            {
                for (var i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    foreach (DataRow item in roid_ds.Tables[0].Rows)
                    {
                        // Every listed user is compared with every role member by the string form
                        // of UserID, trimming only the listed side.
                        if (item["UserID"].ToString() == ds.Tables[0].Rows[i]["UserID"].ToString().Trim())
                        {
                            ds.Tables[0].Rows[i]["ISCheck"] = "checked='checked'";
                            istrue = true;
                        }
                    }
                }
                // The select-all box is ticked when at least one listed user already holds the
                // role, not only when all do.
                if (istrue)
                {
                    checkAll.Checked = true;
                }
                else
                {
                    checkAll.Checked = false;
                }
            }

            rptCheck.DataSource = ds.Tables[0];
            rptCheck.DataBind();
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                cbxAll.Visible = true;
            }
            else
            {
                cbxAll.Visible = false;
            }
        }
    }

    private void RoleConfig()
    {
        string roleId = Request.Params["RoleID"];
        string dataID = Request.Params["dataID"];

        if (!string.IsNullOrEmpty(dataID) && !string.IsNullOrEmpty(roleId))
        {
            //只有第一次修改的时候才能改   重复修改是不能改的
            string[] arraryOne = dataID.Split('@');
            // dataID must hold exactly one '@'; for example, "true@12,15" gives boolstr "true" and
            // the ids 12 and 15, and any other shape does nothing.
            if (arraryOne.Length == 2)
            {
                string boolstr = arraryOne[0].ToString();
                dataID = arraryOne[1].ToString();
                string[] dataIdArrary = dataID.Split(',');
                foreach (var item in dataIdArrary)
                {
                    //获取用户id
                    string userID = item.ToString();
                    if (boolstr == "true")
                    {
                        //添加  先查找有没用户角色表 如果存在的话  肯定是重复操作  如果不存在的话添加用户角色
                        if (!"checkAll".Equals(userID) && !string.IsNullOrEmpty(userID))
                        {
                            //返回个数 如果大于0 就不添加  可能造成重复添加
                            int boolUserRoleCount = new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().BoolUserRoleByUseridandRoleId(userID, roleId);
                            //如果查询出来的记录为0 则执行添加
                            if (boolUserRoleCount <= 0)
                            {
                                // The count check first keeps repeated clicks from inserting the
                                // same user–role pair twice.
                                new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().addUserRole(userID, roleId);
                            }
                        }
                    }
                    else if (boolstr == "false")
                    {
                        // The remove path applies no token filter, so each entry, including
                        // "checkAll" or an empty one, is passed to delUserRole as it is.
                        new LANBEREX.DORTELOR.DA.AdmeasurePurviewDA().delUserRole(userID, roleId);
                    }
                }
            }
        }
    }
}
