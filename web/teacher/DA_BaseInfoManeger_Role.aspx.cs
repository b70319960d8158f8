/*
 * Page for bulk upkeep of role data through Excel: it offers a template link, exports the current
 * role table, clears it, and imports an uploaded sheet. An import saves the upload under a random
 * file name in ../UpLoad and reads it into a DataTable. Every 编辑权限 entry in every row is then
 * checked against a fixed list of form numbers. Only when no row fails is the table passed to
 * setRoleTable. That call returns a "message@ids" string that decides whether listed authority
 * rows are deleted and which message is shown. The saved file is removed in the finally block
 * whether the import succeeds or fails.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using LANBEREX.DORTELOR.BL;
using LANBEREX.DORTELOR.DA;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.Common;
using System.Text;
public partial class teacher_DA_BaseInfoManeger_Role : BasePage
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // The link is set only on the first request; btnClearData_Click sets the same address
        // again after a clear.
        if (!IsPostBack)
        {
            hl_Template.Text = "角色批量维护下载";
            hl_Template.NavigateUrl = "/Template/角色批量维护.xls";
        }

    }

    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        #region 角色excel集合
        DataTable dt = new DA_BaseManagerDA().getRoleTable();
        #endregion
        // An empty role table produces no file and no message.
        if (dt.Rows.Count > 0)
        {
            ExcelHelper.ExportByWeb(dt, "", "角色批量维护.xls");
        }


    }
    protected void btnSave_Click(object sender, EventArgs e)
    {

        #region 角色excel上传
        string path = "";
        try
        {
            // An empty file name means nothing was chosen, so nothing is saved or read.
            if (fu_Files.FileName.Trim() == "")
            {
                alert("请先浏览文件!");
                return;
            }
            #region 创建文件夹
            if (!Directory.Exists(Server.MapPath("../UpLoad")))
            {
                Directory.CreateDirectory(Server.MapPath("../UpLoad"));
            }
            #endregion
            // The extension is lower-cased so that ".XLS" and ".Xlsx" also pass the check.
            string ext = Path.GetExtension(fu_Files.FileName).ToLower();
            if (ext != ".xls" && ext != ".xlsx")
            {
                alert("请上传Excel文件!");
                return;
            }
            // The "N" format gives 32 hex digits without hyphens, so two uploads with the same
            // original name do not overwrite each other.
            path = Server.MapPath("../UpLoad") + "/" + Guid.NewGuid().ToString("N") + ext;
            fu_Files.SaveAs(path);
            #region 数据导入
            DataTable dt = ExcelHelper.Import(path);
            #region 角色授权菜单验证
            // The list starts and ends with '、' so each value can be matched whole as "、value、";
            // "表1.1" is then not found inside "表1.1.1". Repeated entries in the list do not change
            // the result.
            string numberId = "、表1、表1.1、表1.2、表1.3、表1.4、表1.5、表1.6、表2、表2.1、表2.2、表3、表3.1、表3.2、表3.3、表3.4.1、表3.4.2、表3.4.3、表3.5、表3.6、表4、表4.1、表4.1.1、表4.2、表4.2.1、表4.3、表5、表5.1.1、表5.1.1、表5.1.1、表5.1.1、表5.1.2、表5.2、表5.2、表5.2、表5.2、表6、表6.1.1、表6.1.2.1、表6.1.2.2、表6.1.3、表6.2.1、表6.2.2.1、表6.2.2.2、表6.2.3、表6.3.1、表6.3.2.1、表6.3.2.2、表6.4.1、表6.4.2.1、表6.4.2.2、表7、表7.1.1、表7.1.1.1、表7.1.1.2、表7.1.1.3、表7.1.2、表7.1.2.1、表7.1.3、表7.2、表7.3.1、表7.3.2、表7.4、表7.5.1、表7.5.2、表7.6.1、表7.6.2、表7.6.3、表8、表8.1、表8.2、表8.3、表8.4、表8.5、表8.6、表8.7、表8.8、表8.9、表9、表9.1、表9.2、表9.3、表9.4、表9.5、表9.6.1、表9.6.2、表9.6.3、表10、表10.1.1、表10.1.2、表10.2.1、表10.2.2、表10.3、表10.4、表10.5、表11、表11.1、表11.2、表11.3、表11.4、表11.5、表11.6、表11.7、表11.8.1、表11.8.3、表11.8.4、表11.9.1、表11.9.2、表11.10、表11.11、表11.12、表12、表12.1、";
            // Data rows are numbered from 1 in the error text, so the first data row is reported
            // as 第1行.
            int i = 1;
            StringBuilder sb = new StringBuilder();
            foreach (DataRow item in dt.Rows)
            {
                string itemValue = item["编辑权限"].ToString();
                char[] cha = new char[] { '、' };
                string[] Arryids = itemValue.Split(cha); foreach (string Obj in Arryids)
                {
                    string objValue = Obj.ToString();
                    // Empty pieces left by doubled or trailing '、' separators are skipped and are
                    // not treated as errors.
                    if (!numberId.Contains("、" + objValue + "、") && !string.IsNullOrEmpty(objValue))
                    {
                        sb.Append("第" + i + "行" + objValue + "数据不存在角色基础数据中；");
                    }
                }
                i++;
            }
            // A single unknown value stops the whole import, and the data layer is never called.
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                MessageBox.Show(this, sb.ToString());
            }
            else
            {
                string Sh = new DA_BaseManagerDA().setRoleTable(dt);
                #region ()类型
                string splitSh = Sh;
                char[] strchar = new char[] { '@' };
                string[] results = splitSh.Split(strchar);
                // Nothing is shown unless the result splits into exactly two parts. A non-empty
                // first part means the ids in the second part are deleted and the first part is
                // shown as the message. An empty first part shows the success text.
                if (results.Length == 2)
                {
                    if (!string.IsNullOrEmpty(results[0].ToString()))
                    {
                        string ids = results[1].ToString();
                        if (!string.IsNullOrEmpty(ids))
                        {
                            // The ids string goes through StringPlus.DelLastChar with "," before
                            // it is passed to deleteauthouritybyid for DA_Authority and 角色.
                            string idsHow = StringPlus.DelLastChar(ids, ",");
                            new DA_BaseManagerDA().deleteauthouritybyid("DA_Authority", "角色", idsHow);
                        }
                        MessageBox.Show(this, results[0].ToString());
                    }
                    else
                    {
                        MessageBox.Show(this, "数据导入成功");
                    }
                }
                #endregion
                // The finally block checks File.Exists again, so its own delete is skipped after
                // this one.
                File.Delete(path);
            }
          
            #endregion
            #endregion
        }
        catch (Exception ex)
        {
            // Any exception, whether from reading the sheet or from the data layer, is reported
            // only as a template problem.
            MessageBox.Show(this, "请检查模板是否正确");
        }
        finally
        {
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                File.Delete(path);
            }
        }
        #endregion
    }



    protected void btnClearData_Click(object sender, EventArgs e)
    {
        #region 删除角色基础数据
        // After a successful clear the table is read again, and the link is relabelled as a
        // template download only when no role rows remain.
        Result rsl = new DA_BaseManagerDA().Clear_Role();
        if (rsl.Success)
        {
            alert("操作成功!");
            DataTable dt = new DA_BaseManagerDA().getRoleTable();
            if (dt.Rows.Count == 0)
            {
                hl_Template.Text = "角色批量维护模板下载";
                hl_Template.NavigateUrl = "/Template/角色批量维护.xls";
            }
        }
        else
        {
            alert("操作失败!-" + rsl.Message);
        }
        #endregion
    }
}
