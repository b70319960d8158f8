/*
 * Lists the resources whose Author is the logged-in user and deletes the ones checked on the page.
 * Page_Load binds the list only on the first request. btnDel_Click parses the posted ids and keeps
 * only integers. It then queries again to keep only ids the user authored, deletes those through
 * ResourceDA.dels and rebinds the list through LoadInfo, so the repeater shows the state after the
 * delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;

/// <summary>
/// 教学资源: 当前用户添加的资源(查看、修改转到 AddResource.aspx), 删除所选的资源
/// </summary>
public partial class teacher_ResourceCenter : BasePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            LoadInfo();
        }
    }

    /// <summary>
    /// 加载当前用户的资源
    /// </summary>
    private void LoadInfo()
    {
        int userID = getUser().UserID;
        // The fragment begins with " and " and carries its own order by clause, so it can only
        // stand after an existing condition. It is built from the numeric UserID, so no quoting is
        // involved.
        DataSet ds = new ResourceBL().GetResource(" and Author=" + userID + " order by ResourceID", userID);
        repResource.DataSource = ds.Tables[0];
        repResource.DataBind();
    }

    /// <summary>
    /// 删除所选的资源(复选框 rid 的值为 ResourceID, 以逗号分隔)
    /// </summary>
    protected void btnDel_Click(object sender, EventArgs e)
    {
        string ids = Request.Form["rid"];
        if (string.IsNullOrEmpty(ids))
        {
            alert("请选择资源");
            return;
        }
        int userID = getUser().UserID;
        List<string> idList = new List<string>();
        foreach (string s in ids.Split(','))
        {
            int id;
            // Pieces that are not integers are dropped. For example, "a, 5,7" yields 5 and 7, so
            // only digits from int.ToString reach the SQL text built below.
            if (int.TryParse(s.Trim(), out id))
            {
                idList.Add(id.ToString());
            }
        }
        List<string> ownIds = new List<string>();
        if (idList.Count > 0)
        {
            // Filtering by Author as well as by id narrows the posted ids to the user's own
            // resources. Ids belonging to anyone else drop out without a message.
            DataSet ds = new ResourceBL().GetResource(" and Author=" + userID + " and ResourceID in (" + string.Join(",", idList.ToArray()) + ")", userID);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                ownIds.Add(Convert.ToInt32(row["ResourceID"]).ToString());
            }
        }
        // Empty when no posted piece parsed as an integer or when none of the ids belongs to the
        // user. The same prompt as an empty selection is shown, and nothing is deleted.
        if (ownIds.Count == 0)
        {
            alert("请选择资源");
            return;
        }
        Result r = new ResourceDA().dels(string.Join(",", ownIds.ToArray()));
        alert(r.Success ? "删除成功" : "删除失败," + r.Message);
        LoadInfo();
    }
}
