/*
 * Builds editable or read-only HTML form pages from template files that carry curly-brace tags
 * such as {text:Field,style:...}, and passes submitted form and sub-table data on to the
 * TemplateDA data layer. Each page builder follows the same steps. It reads a GB2312 template,
 * finds tags with one regular expression, fills each tag from a Hashtable record fetched by table
 * name and record id, and swaps the tag for markup from a GetControl overload. It then injects
 * scripts before </head>, hidden fields before </form>, and finally expands a repeating sub-table
 * through GetSubTable. SubmitData and SubmitSubData dispatch on the operation type to add, edit or
 * delete methods, and return null for any other type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LANBEREX.DORTELOR.DA;
using System.Data;
using LANBEREX.DORTELOR.Entity;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Web;
namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// Holds no page state between calls apart from the da field: every page builder reads the
    /// template, form definition and record again on each call and returns a finished HTML string.
    /// </summary>
    public class TemplateBL
    {
        /// <summary>
        /// Data-access object shared by the instance methods. GetSubTable and the static GetControl
        /// overloads create their own TemplateDA instead of using this field.
        /// </summary>
        TemplateDA da = new TemplateDA();
        /// <summary>
        /// Role-dependent entry point: 校级初审 gets the first-review page and 校级复审 the second-review
        /// page, while every other role gets the plain fill-in page built in the else branch.
        /// typesFormID selects the template URL and data table through the form definition, and
        /// dataID selects the record whose column values fill the tags.
        /// </summary>
        public string GetHtml(OperateTypeEnum operateType, int typesFormID, string dataID, RoleEnum role)
        {
            if (role == RoleEnum.校级初审)
            {
                return GetHtmlAccept(operateType, typesFormID, dataID);

            }
            else if (role == RoleEnum.校级复审)
            {
                return GetHtmlAudit(operateType, typesFormID, dataID);
            }
            else
            {
                //院级填报时的页面显示
                //1、取得静态页面
                //1.1、取得表单对应的静态页面URL
                TypesBL typesBL = new TypesBL();
                // Only the first row of the form definition is read; when nothing comes back, url
                // stays empty and the method returns an empty string before touching the file
                // system.
                DataSet ds = typesBL.GetTypesForm(typesFormID);
                string url = "";
                string tableName = "";
                string TypesID = "";
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // The Url column is taken as a path relative to the application base
                    // directory, and TableName names both the record's table and the table written
                    // into the hidden TableName field.
                    url = ds.Tables[0].Rows[0]["Url"].ToString();
                    tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
                    TypesID = ds.Tables[0].Rows[0]["TypesID"].ToString();
                }
                if (url == "")
                    return "";
                //1.2、根据URL读取静态页面

                string filePath = AppDomain.CurrentDomain.BaseDirectory + url;
                // A missing template returns a visible message string here, while GetHtmlAccept
                // and GetHtmlAudit return an empty string in the same case.
                if (!System.IO.File.Exists(filePath))
                    return "静态页面不存在！！！";

                // The template is decoded as GB2312, so its Chinese text and tags only read
                // correctly if the file was saved in that encoding.
                string htmlContent = File.ReadAllText(filePath, Encoding.GetEncoding("GB2312"));

                //2、替换标签
                //2.1、找到标签
                string pattern = @"{(span|text|select|date|textarea|radio|checkbox):(.*?)(,validate:(.*?))*(,style:(.*?))*(,cols:(.*?))*(,rows:(.*?))*(,items:(.*?))*(,class:(.*?))*}";
                // Group 1 is the control type and group 2 the field key. The optional parts must
                // follow the order validate, style, cols, rows, items, class, and their values
                // land in groups 4, 6, 8, 10, 12 and 14. For {text:Name,style:width:80px}, group 2
                // is Name and group 6 is width:80px. A part written out of this order is swallowed
                // by the lazy capture of the part before it; with ,class:x,style:y the class value
                // becomes x,style:y.
                MatchCollection tagCollection = Regex.Matches(htmlContent, pattern);

                //2.2、取得表单数据
                Hashtable formData = da.GetByID(tableName, dataID);

                // Without a record the template is returned with its tags still in place and
                // without hidden fields, scripts or sub-table rows.
                if (formData == null)
                    return htmlContent;

                //2.3、替换
                bool dateSign = false;
                // Each match is handled on its own; a tag whose key has no column in the record is
                // skipped and remains in the page as literal text.
                foreach (Match m in tagCollection)
                {
                    //控件类型

                    string controlType = m.Groups[1].Value;

                    //数据字段key
                    string key = m.Groups[2].Value;

                    // The lookup uses the lower-cased key, so a tag is filled only when the record
                    // holds that lower-cased name.
                    if (!formData.ContainsKey(key.ToLower()))
                        continue;

                    string value;
                    value = value = formData[key.ToLower()].ToString();

                    TagEntity tag = new TagEntity();

                    // Each optional part becomes a ready-made attribute fragment with a leading
                    // space, or an empty string, so GetControl can concatenate them
                    // unconditionally. The validate value is written without quotes, exactly as it
                    // appears in the tag.
                    tag.Validate = m.Groups[4].Value == "" ? "" : " validate=" + m.Groups[4].Value;
                    tag.Style = m.Groups[6].Value == "" ? "" : " style=\"" + m.Groups[6].Value + "\"";
                    tag.Cols = m.Groups[8].Value == "" ? "" : " cols=\"" + m.Groups[8].Value + "\"";
                    tag.Rows = m.Groups[10].Value == "" ? "" : " rows=\"" + m.Groups[10].Value + "\"";
                    // ItemsStr keeps the raw items text: for a select it is a data query spec, for
                    // a radio a list of value|label pairs.
                    tag.ItemsStr = m.Groups[12].Value;
                    tag.Class = m.Groups[14].Value == "" ? "" : " class=\"" + m.Groups[14].Value + "\"";

                    //二级菜单Items为空时，读取数据库
                    if (tag.ItemsStr != "")
                    {
                        if (controlType == "select")
                        {
                            // The select items text is split on ':' into table, columns, where
                            // clause and order for GetData.
                            // {select:Dept,items:T_Dept:Code,Name:1=1:Code} gives T_Dept,
                            // Code,Name, 1=1 and Code. Fewer than four parts makes the indexing
                            // throw, and a colon inside the where clause shifts the later parts.
                            string[] itemsSqlArr = m.Groups[12].Value.Split(':');
                            DataSet dsTemp = GetData(itemsSqlArr[0], itemsSqlArr[1], itemsSqlArr[2], itemsSqlArr[3]);
                            if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                            {
                                // The list is created only when rows come back and filled only
                                // when there are at least two columns. Each entry becomes first
                                // column, '|', second column, which is the value|label form
                                // GetControl splits again.
                                tag.Items = new List<string>();
                                if (dsTemp.Tables[0].Columns.Count >= 2)
                                {
                                    foreach (DataRow dr in dsTemp.Tables[0].Rows)
                                    {
                                        tag.Items.Add(dr[0] + "|" + dr[1]);
                                    }
                                }
                            }
                        }
                        else if (controlType == "radio")
                        {
                            // Radio items are written inline, so items:1|Yes:0|No gives the two
                            // entries 1|Yes and 0|No.
                            tag.Items = tag.ItemsStr.Split(':').ToList<string>();
                        }
                    }

                    // The caller's operation type is passed through, so View produces read-only or
                    // disabled controls while Add and Edit produce editable ones.
                    string control = GetControl(operateType, controlType, key, value, tag);

                    // Replace swaps every identical occurrence of this tag text at once. A tag
                    // repeated in the template is therefore filled on its first match, and later
                    // matches of it find nothing left to replace.
                    htmlContent = htmlContent.Replace(m.Groups[0].Value, control);

                    // Records that at least one date control exists, so the calendar script is
                    // added only once after the loop.
                    if (controlType.ToLower() == "date")
                        dateSign = true;
                }

                //2.5、挂入日历控件
                if (dateSign)
                    htmlContent = htmlContent.Replace("</head>", "<script src=\"/ClientCalendar/ClientCalendar.js\" type=\"text/javascript\"></script>\r\n</head>");

                //院级审核(查看页面)
                if (operateType == OperateTypeEnum.View)
                {
                    // In View the four action buttons are renamed with the _C_ prefix and hidden
                    // with an inline display:none. This only works when the template writes their
                    // name attributes with exactly this spelling and double quotes.
                    htmlContent = htmlContent.Replace("name=\"bt_save\"", "name=\"_C_bt_save\" style=\"display:none\"");
                    htmlContent = htmlContent.Replace("name=\"bt_reset\"", "name=\"_C_bt_reset\" style=\"display:none\"");
                    htmlContent = htmlContent.Replace("name=\"bt_insertRows\"", "name=\"_C_bt_insertRows\" style=\"display:none\"");
                    htmlContent = htmlContent.Replace("name=\"bt_deleteRows\"", "name=\"_C_bt_deleteRows\" style=\"display:none\"");
                }
                else if (operateType == OperateTypeEnum.Add || operateType == OperateTypeEnum.Edit)
                {
                    // Only Add and Edit pages get the XmlHttpRequest script; View and Delete pages
                    // do not.
                    htmlContent = htmlContent.Replace("</head>", "<script src=\"/JS/XmlHttpRequest.js\" type=\"text/javascript\"></script>\r\n</head>");
                }
                //2.5、挂入隐含域，使前台提交数据能与数据库操作分离
                string append = "<input type=\"hidden\" id=\"$H_hidden_OperateType\" name=\"hidden_OperateType\" value=\"" + operateType.ToString() + "\" />\r\n" +
                    "<input type=\"hidden\" id=\"$H_hidden_TableName\" name=\"hidden_TableName\" value=\"" + tableName + "\" />\r\n" +
                    "<input type=\"hidden\" id=\"$H_hidden_DataID\" name=\"hidden_DataID\" value=\"" + dataID + "\" />";
                // The TypesID hidden field is added only when the record has a types column, but
                // its value comes from the form definition, not from the record.
                if (formData.ContainsKey("types"))
                    append += "\r\n<input type=\"hidden\" id=\"$H_hidden_TypesID\" name=\"hidden_TypesID\" value=\"" + TypesID + "\" />";
                // The hidden fields are inserted before every </form> in the page, so the post
                // carries the operation, table name and record id back without the server having
                // to track them.
                htmlContent = htmlContent.Replace("</form>", append + "\r\n</form>");

                //2.6、挂上子表
                htmlContent = GetSubTable(operateType, htmlContent, tableName, dataID);

                return htmlContent;
            }
        }
        /// <summary>
        /// Passes the table name and record id straight to the data layer and returns its DataSet
        /// unchanged.
        /// </summary>
        public DataSet getInfoList(string tableName, string dataID)
        {
            return da.getInfoList(tableName, dataID);
        }
        /// <summary>
        /// Expands the first sub-table whose marker input has an id starting with $T_table_. The
        /// template rows between its header row and &lt;/table&gt; only serve as cell patterns. The
        /// result keeps the header row and writes one generated row per child record, dropping the
        /// pattern rows, so a record with no child rows leaves just the header.
        /// </summary>
        private string GetSubTable(OperateTypeEnum operateType, string htmlContent, string whereTableName, string dataID)
        {
            // Only the first marker is handled, and the search matches this exact spelling with
            // single quotes; a page without it is returned unchanged.
            int preIndex = htmlContent.IndexOf("<input type='text' id='$T_table_");
            if (preIndex == -1)
                return htmlContent;

            // The sub-table ends at the first </table> after the marker, so a table nested inside
            // it would cut it short.
            int tableIndex = htmlContent.IndexOf("</table>", preIndex);

            string preStr = htmlContent.Substring(0, preIndex);
            // The page is split into the part before the marker, the sub-table itself and
            // everything after its closing tag; the outer parts are rejoined unchanged at the end.
            string subTable = htmlContent.Substring(preIndex, tableIndex - preIndex + "</table>".Length);
            string nextStr = htmlContent.Substring(tableIndex + "</table>".Length);

            // Takes the first $T_table_ occurrence anywhere in the page, up to the next single
            // quote; for id='$T_table_Scores' the child table name is Scores.
            Match match = Regex.Match(htmlContent, "\\$T_table_(.*?)'");

            string subTableName = match.Groups[1].Value;

            TemplateDA da = new TemplateDA();
            // Child rows are fetched by child table, parent table and parent record id, and only
            // the first table of the result is read.
            DataSet ds = da.GetByID(subTableName, whereTableName, dataID);

            // The header is everything from the marker up to and including the first </tr> inside
            // the sub-table, so the marker input stays in the output.
            string trStr = subTable.Substring(0, subTable.IndexOf("</tr>") + "</tr>".Length);
            // The body between the header and the closing </table> holds the pattern cells and is
            // not copied into the result.
            string tdsStr = subTable.Substring(trStr.Length, subTable.Length - trStr.Length - "</table>".Length);
            string endTable = subTable.Substring(subTable.LastIndexOf("</table>"));

            string newSubTable = "";
            // A pattern cell is a td containing $T_cell_, the column key and a single quote; group
            // 2 is that key, and cells without the marker are not repeated.
            MatchCollection tdCollection = Regex.Matches(tdsStr, "<td(.*?)\\$T_cell_(.*?)'(.*?)</td>");
            for (int row = 0; row < ds.Tables[0].Rows.Count; row++)
            {
                DataRow dr = ds.Tables[0].Rows[row];
                string newTr = "<tr>";
                for (int col = 0; col < tdCollection.Count; col++)
                {
                    Match tdMatch = tdCollection[col];
                    string tdStr = tdMatch.Groups[0].Value;
                    string key = tdMatch.Groups[2].Value;
                    // The value is inserted straight after the key's closing quote; with key Score
                    // and value 87, id='$T_cell_Score' becomes id='$T_cell_Score' value='87'.
                    // dr[key] requires the child table to have a column with exactly that name.
                    tdStr = tdStr.Replace(key + "'", key + "' value='" + dr[key].ToString() + "'");
                    // In View every text input in the generated rows becomes read-only; Add and
                    // Edit leave them editable.
                    if (operateType == OperateTypeEnum.View)
                        tdStr = tdStr.Replace("<input type='text'", "<input type='text' readonly=\"readonly\"");

                    // From the second row on, the first cell's marker becomes $T_cell_, so that
                    // cell can be told apart from the same cell in the first row.
                    if (col == 0 && row > 0)
                        tdStr = tdStr.Replace("$T_cell_", "$T_cell_,");

                    newTr += tdStr;
                }
                newSubTable += newTr;
            }
            // Header, generated rows and the closing tag replace the original sub-table between
            // the untouched page parts.
            return preStr + trStr + newSubTable + endTable + nextStr;
        }

        /// <summary>
        /// Renders one control for a tag on the role-based pages. The id is _C_ plus the key and
        /// the name is the key itself, so the posted field name equals the column key. An unknown
        /// control type gives an empty string, which removes the tag from the page.
        /// </summary>
        private static string GetControl(OperateTypeEnum operateType, string cType, string key, string value, TagEntity tag)
        {
            string result = "";
            string disable = "";
            string checkStr = "";
            switch (cType.ToLower())
            {
                case "span":
                    // A span shows the HTML-encoded value whatever the operation type, and nothing
                    // is posted for it.
                    result = "<span id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + ">" + HttpUtility.HtmlEncode(value)
                        + "</span>";
                    break;
                case "text":
                    // View uses readonly, so the text is still posted with the form, unlike a
                    // disabled field.
                    if (operateType == OperateTypeEnum.View)
                        disable = " readonly=\"readonly\"";

                    result = "<input id=\"_C_" + key + "\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(value) + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + "/>";
                    break;
                case "textarea":
                    if (operateType == OperateTypeEnum.View)
                        disable = " readonly=\"readonly\"";

                    // Cols and rows apply only to the textarea; the value is encoded and placed as
                    // its content.
                    result = "<textarea id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + tag.Cols + tag.Rows + disable + ">" + HttpUtility.HtmlEncode(value) + "</textarea>";
                    break;
                case "select":
                    // In View the select is disabled, so the browser does not post its value.
                    if (operateType == OperateTypeEnum.View)
                        disable = " disabled=\"disabled\"";
                    string options = "";

                    // Each entry is value|label; entries without exactly one '|' are skipped. The
                    // option whose value equals the stored value exactly, case included, is marked
                    // selected.
                    foreach (string item in tag.Items)
                    {
                        string[] split = item.Split('|');
                        if (split.Length == 2)
                            options += "<option " + (value == split[0] ? "selected=\"selected\"" : "") + " value=\"" + split[0] + "\">" + split[1] + "</option>";
                    }
                    result = "<select id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + ">" + options;
                    break;
                case "date":
                    // View shows the date as plain text. Otherwise a bordered box holds a text
                    // input limited to 10 characters plus a calendar image whose handlers call
                    // selectText, DateFormat, checkInput and calendar from page scripts. Style,
                    // class and validate go onto the image, not the input.
                    if (operateType == OperateTypeEnum.View)
                        result = "<span id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate
                        + ">" + HttpUtility.HtmlEncode(value) + "</span>";
                    else
                        result = "<span id=\"span1\" style=\"border-style: solid; border-width: 1px; border-color: #C0C0C0; vertical-align: middle; cursor: hand; display: inline-block; width: 100px; height:20px\">"
                        + " <input id=\"_C_" + key + "\" type=\"text\" maxlength=\"10\" name=\"" + key + "\" value=\"" + HttpUtility.HtmlEncode(value) + "\" onclick=\"selectText(this,window.event.offsetX);\" onKeyUp=\"DateFormat(this,this.value,event);\" onblur=\"checkInput(this);\" style=\"cursor: hand;"
                        + "    width: 75px; height:20px; border: none 0px black; margin-top:1px;\" /> "
                        + "<img src=\"/ClientCalendar/images/calendar.gif\" alt=\"\" onclick=\"javascript:calendar(document.getElementById('_C_" + key + "'));\""
                        + "    width=\"16\" height=\"15\" style=\"margin: 1px; margin-top:3px; cursor: hand;\"" + tag.Style + tag.Class + tag.Validate + "/></span>";
                    break;
                case "radio":
                    if (operateType == OperateTypeEnum.View)
                        disable = " disabled=\"disabled\"";
                    // Each option's label text precedes its button, and all buttons share the key
                    // as name, forming one group; a button is checked when its code equals the
                    // stored value.
                    foreach (string item in tag.Items)
                    {
                        string[] split = item.Split('|');
                        if (split.Length == 2)
                        {
                            if (split[0] == value)
                                checkStr = "checked=\"checked\"";
                            else
                                checkStr = " ";
                            result = result + split[1] + "<input type=\"radio\" id=\"_C_" + key + "\" name=\"" + key + "\" value=\"" + split[0] + "\" " + checkStr + disable + "/>";
                        }
                    }
                    break;
                case "checkbox":
                    if (operateType == OperateTypeEnum.View)
                        disable = " disabled=\"disabled\"";
                    // The checkbox is checked only when the stored value is on, the value a
                    // browser posts for a checked box with no value attribute.
                    if (value == "on")
                        checkStr = " checked=\"checked\"";
                    result = "<input id=\"_C_" + key + "\" type=\"checkbox\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + checkStr + "/>";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Loads the current school context for id and overwrites its year with the year argument
        /// before dispatching, so every write uses the caller's year. mold is passed on as the
        /// table or form name. Add, Edit and Delete are handled, and any other operation type
        /// returns null without touching the data layer.
        /// </summary>
        public DORTELOR.Entity.Result SubmitData(OperateTypeEnum operateType, string mold, string id, Hashtable table, string dataID, string insertID, string year)
        {
            DA_BaseManagerBL baseMana = new DA_BaseManagerBL();
            DORTELOR.Entity.CurrentSchool school = baseMana.Get_CurrentInfo(id);
            school.currentYear = year;//本当前年
            DORTELOR.Entity.Result result = null;
            //填报管理员审核，审核员审核。
            if (operateType == OperateTypeEnum.Add)
            {
                result = Add(mold, id, table, dataID, school, insertID);
            }
            else if (operateType == OperateTypeEnum.Edit)
            {
                result = Edit(mold, id, table, dataID, school, insertID);
            }
            else
                if (operateType == OperateTypeEnum.Delete)
                {
                    result = Del(mold, id, dataID, school);
                }

            return result;
        }

        /// <summary>
        /// Inserts through the data layer without an existence check; Edit is the path that updates
        /// an existing row.
        /// </summary>
        public DORTELOR.Entity.Result Add(string formName, string id, Hashtable table, string dataID, DORTELOR.Entity.CurrentSchool school, string insertID)
        {
            return da.Add(formName, id, table, dataID, school, insertID);
        }

        /// <summary>
        /// Acts as an upsert. It updates when ExistsData finds a row for this table, id, record and
        /// school, and otherwise inserts, so an Edit post for a record that does not exist yet
        /// still saves it.
        /// </summary>
        public DORTELOR.Entity.Result Edit(string tableName, string id, Hashtable table, string dataID, DORTELOR.Entity.CurrentSchool school, string insertID)
        {

            if (da.ExistsData(tableName, id, dataID, school))
                return da.Edit(tableName, id, table, dataID, school, insertID);

            return da.Add(tableName, id, table, dataID, school, insertID);
        }

        /// <summary>
        /// Deletes through the data layer using the same table, id, record and school context that
        /// Add and Edit use.
        /// </summary>
        public DORTELOR.Entity.Result Del(string formName, string id, string dataID, DORTELOR.Entity.CurrentSchool school)
        {
            return da.Del(formName, id, dataID, school);
        }

        /// <summary>
        /// Pass-through used to fill select options; the four strings come straight from the
        /// template tag's items part.
        /// </summary>
        public DataSet GetData(string table, string cols, string where, string order)
        {
            return da.GetData(table, cols, where, order);
        }

        /// <summary>
        /// Same dispatch shape as SubmitData but for sub-table content, which is handed on
        /// unchanged. Any operation type other than Add, Edit or Delete returns null.
        /// </summary>
        public DORTELOR.Entity.Result SubmitSubData(OperateTypeEnum operateType, string tableName, string dataID, string subtableName, string content)
        {
            DORTELOR.Entity.Result result = null;
            if (operateType == OperateTypeEnum.Add)
            {
                result = AddSub(tableName, dataID, subtableName, content);
            }
            else if (operateType == OperateTypeEnum.Edit)
            {
                result = EditSub(tableName, dataID, subtableName, content);
            }
            else
                if (operateType == OperateTypeEnum.Delete)
                {
                    result = DelSub(tableName, dataID, subtableName);
                }

            return result;
        }

        /// <summary>
        /// Passes the parent table, record id, child table and posted content to the data layer.
        /// </summary>
        public DORTELOR.Entity.Result AddSub(string tableName, string dataID, string subtableName, string content)
        {

            return da.AddSub(tableName, dataID, subtableName, content);
        }

        /// <summary>
        /// Passes the same four values to the data layer's update for sub-table rows.
        /// </summary>
        public DORTELOR.Entity.Result EditSub(string tableName, string dataID, string subtableName, string content)
        {

            return da.EditSub(tableName, dataID, subtableName, content);
        }

        /// <summary>
        /// Removes sub-table data by parent table, record id and child table name; no content is
        /// needed.
        /// </summary>
        public DORTELOR.Entity.Result DelSub(string tableName, string dataID, string subtableName)
        {

            return da.DelSub(tableName, dataID, subtableName);
        }


        /// <summary>
        /// Builds the first-review page. Each field is shown read-only, followed by a pair of 正确/错误
        /// radio buttons named after the field, so the reviewer's judgement posts under the field's
        /// own name. Earlier judgements are preselected from the record that GetAcceptID finds for
        /// dataID.
        /// </summary>
        public string GetHtmlAccept(OperateTypeEnum operateType, int typesFormID, string dataID)
        {
            //校级初审，在原页面基础上增加两列，“一中”、“二中”，初审管理员可以在“二中”这一列填写判断结果，
            //此时，“一中”这一列对应院系的判断结果，以文本框的形式显示，不能修改。
            //1、取得静态页面
            //1.1、取得表单对应的静态页面URL
            TypesBL typesBL = new TypesBL();
            DataSet ds = typesBL.GetTypesForm(typesFormID);
            string url = "";
            string tableName = "";
            string TypesID = "";
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                url = ds.Tables[0].Rows[0]["Url"].ToString();
                tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
                TypesID = ds.Tables[0].Rows[0]["TypesID"].ToString();
            }
            if (url == "")
                return "";
            //1.2、根据URL读取静态页面

            string filePath = AppDomain.CurrentDomain.BaseDirectory + url;
            // A missing template returns an empty string here, not the message the default page
            // returns.
            if (!System.IO.File.Exists(filePath))
                return "";

            string htmlContent = File.ReadAllText(filePath, Encoding.GetEncoding("GB2312"));

            //2、替换标签
            //2.1、找到标签
            string pattern = @"{(span|text|select|date|textarea|radio):(.*?)(,validate:(.*?))*(,style:(.*?))*(,cols:(.*?))*(,rows:(.*?))*(,items:(.*?))*(,class:(.*?))*}";
            // This pattern has no checkbox alternative, so checkbox tags are not replaced on this
            // page and remain as literal text.
            MatchCollection tagCollection = Regex.Matches(htmlContent, pattern);

            //2.2、取得表单数据
            Hashtable formData = da.GetByID(tableName, dataID);
            //取得院系判断结果表单数据
            string AcceptID = da.GetAcceptID(dataID);
            // The judgement record lives in the same table as the form data, under the id
            // GetAcceptID returns; it may be null, which the loop checks before reading it.
            Hashtable formAcceptData = da.GetByID(tableName, AcceptID);


            //2.3、替换
            bool dateSign = false;
            foreach (Match m in tagCollection)
            {
                //控件类型

                string controlType = m.Groups[1].Value;

                //数据字段key
                string key = m.Groups[2].Value;

                // As on the default page, the key is looked up in lower case, and tags without a
                // matching column stay in the page.
                if (!formData.ContainsKey(key.ToLower()))
                    continue;

                string value;
                value = value = formData[key.ToLower()].ToString();

                TagEntity tag = new TagEntity();

                tag.Validate = m.Groups[4].Value == "" ? "" : " validate=" + m.Groups[4].Value;
                tag.Style = m.Groups[6].Value == "" ? "" : " style=\"" + m.Groups[6].Value + "\"";
                tag.Cols = m.Groups[8].Value == "" ? "" : " cols=\"" + m.Groups[8].Value + "\"";
                tag.Rows = m.Groups[10].Value == "" ? "" : " rows=\"" + m.Groups[10].Value + "\"";
                tag.ItemsStr = m.Groups[12].Value;
                tag.Class = m.Groups[14].Value == "" ? "" : " class=\"" + m.Groups[14].Value + "\"";

                //二级菜单Items为空时，读取数据库
                if (tag.ItemsStr != "")
                {
                    if (controlType == "select")
                    {
                        string[] itemsSqlArr = m.Groups[12].Value.Split(':');
                        DataSet dsTemp = GetData(itemsSqlArr[0], itemsSqlArr[1], itemsSqlArr[2], itemsSqlArr[3]);
                        if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                        {
                            tag.Items = new List<string>();
                            if (dsTemp.Tables[0].Columns.Count >= 2)
                            {
                                foreach (DataRow dr in dsTemp.Tables[0].Rows)
                                {
                                    tag.Items.Add(dr[0] + "|" + dr[1]);
                                }
                            }
                        }
                    }
                    else if (controlType == "radio")
                    {
                        tag.Items = tag.ItemsStr.Split(':').ToList<string>();
                    }
                }

                //将id后面加一个0，避免与院系判断结果input id相同

                string ExplainID = key;
                // Radio fields get key0 as id and name because the judgement radios below use
                // name=key, and browsers group radios by name. Without the suffix, the field's own
                // options and the judgement pair would form one group and only one button could be
                // checked. Other control types keep the key, since their _C_ id prefix already
                // differs.
                if (controlType == "radio")
                    ExplainID = key + "0";
                // The field is always rendered in View mode, so it is read-only or disabled
                // whatever operateType is; only the judgement radios follow operateType.
                string control = GetControl(OperateTypeEnum.View, controlType, ExplainID, value, tag);

                string disable = "";
                if (operateType == OperateTypeEnum.View)
                    disable = " disabled=\"disabled\"";
                //取得院系判断结果表中相应的字段的判断结果
                string checked_T = "";
                string checked_F = "";
                // Only the exact stored strings 正确 and 错误 preselect a button; any other value, or
                // a missing record or column, leaves both unchecked.
                if (formAcceptData != null && formAcceptData.ContainsKey(key.ToLower()))
                {
                    string result = formAcceptData[key.ToLower()].ToString();
                    if (result == "正确")
                        checked_T = " checked=\"checked\"";
                    else if (result == "错误")
                        checked_F = " checked=\"checked\"";
                }
                // The field and its judgement pair sit in a one-row table. Both radios share the
                // id $RA_ plus key and the name key, so exactly one judgement can be chosen.
                control = "<table style=\"width:100%\"><tr><td style=\"border-bottom-width:0px\">" + control + "</td>" +
                    "<td style=\"border:0px; width:120px;\">" +
                    "<span style=\"color: #FF0000\">正确</span><input type=\"radio\" id=\"$RA_" + key + "\" name=\"" + key + "\" value=\"正确\" " + disable + checked_T + "/>  " +
                     "<span style=\"color: #FF0000\">错误</span><input  type=\"radio\" id=\"$RA_" + key + "\" name=\"" + key + "\" value=\"错误\" " + disable + checked_F + "/>" +
                    "</td>" +
                    "</tr></table>";
                // Replaces every identical occurrence of the tag with the wrapped control, as on
                // the default page.
                htmlContent = htmlContent.Replace(m.Groups[0].Value, control);

                if (controlType.ToLower() == "date")
                    dateSign = true;
            }

            //2.5、挂入日历控件
            if (dateSign)
                htmlContent = htmlContent.Replace("</head>", "<script src=\"../ClientCalendar/ClientCalendar.js\" type=\"text/javascript\"></script>\r\n</head>");

            // Row insert and delete buttons are always hidden on review pages. The save button
            // stays visible, but its handler is switched to bt_saveAcceptAudit_onclick, which the
            // page scripts must provide.
            htmlContent = htmlContent.Replace("name=\"bt_insertRows\"", "name=\"_C_bt_insertRows\" style=\"display:none\"");
            htmlContent = htmlContent.Replace("name=\"bt_deleteRows\"", "name=\"_C_bt_deleteRows\" style=\"display:none\"");
            htmlContent = htmlContent.Replace("bt_save_onclick()", "bt_saveAcceptAudit_onclick()");
            // XmlHttpRequest is added for every operation type here. Script paths on this page are
            // relative (../), while GetHtmlAudit and the default page use root paths.
            htmlContent = htmlContent.Replace("</head>", "<script src=\"../JS/XmlHttpRequest.js\" type=\"text/javascript\"></script>\r\n</head>");
            //2.5、挂入隐含域，使前台提交数据能与数据库操作分离
            string append = "<input type=\"hidden\" id=\"$H_hidden_OperateType\" name=\"hidden_OperateType\" value=\"" + operateType.ToString() + "\" />\r\n" +
                "<input type=\"hidden\" id=\"$H_hidden_TableName\" name=\"hidden_TableName\" value=\"" + tableName + "\" />\r\n" +
                "<input type=\"hidden\" id=\"$H_hidden_DataID\" name=\"hidden_DataID\" value=\"" + dataID + "\" />";
            // Same hidden fields as the default page; TypesID is again added only when the record
            // has a types column.
            if (formData.ContainsKey("types"))
                append += "\r\n<input type=\"hidden\" id=\"$H_hidden_TypesID\" name=\"hidden_TypesID\" value=\"" + TypesID + "\" />";
            htmlContent = htmlContent.Replace("</form>", append + "\r\n</form>");

            //2.6、挂上子表
            htmlContent = GetSubTable(operateType, htmlContent, tableName, dataID);

            // The sub-table is expanded with the caller's operation type, so only View makes its
            // rows read-only.
            return htmlContent;
        }

        //院系复审，增加“判断结果”、“复审”两列，院系管理员选择相应的判断结果和审核结果，
        //以单选框的形式显示，相同判断结果暗处对应院系判断结果，不同判断结果代表本科审核结果
        public string GetHtmlAudit(OperateTypeEnum operateType, int typesFormID, string dataID)
        {
            //1、取得静态页面
            //1.1、取得表单对应的静态页面URL
            TypesBL typesBL = new TypesBL();
            // Builds the second-review page. Beside each read-only field it shows the first-review
            // judgement as disabled radios, then an editable pair for this review. It reads three
            // records from the same table: the form data, the one found through GetAcceptID and
            // the one found through GetAuditID.
            DataSet ds = typesBL.GetTypesForm(typesFormID);
            string url = "";
            string tableName = "";
            string TypesID = "";
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                url = ds.Tables[0].Rows[0]["Url"].ToString();
                tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
                TypesID = ds.Tables[0].Rows[0]["TypesID"].ToString();
            }
            if (url == "")
                return "";
            //1.2、根据URL读取静态页面

            string filePath = AppDomain.CurrentDomain.BaseDirectory + url;
            // Returns an empty string when the template file is missing, as GetHtmlAccept does.
            if (!System.IO.File.Exists(filePath))
                return "";

            string htmlContent = File.ReadAllText(filePath, Encoding.GetEncoding("GB2312"));

            //2、替换标签
            //2.1、找到标签
            string pattern = @"{(span|text|select|date|textarea|radio):(.*?)(,validate:(.*?))*(,style:(.*?))*(,cols:(.*?))*(,rows:(.*?))*(,items:(.*?))*(,class:(.*?))*}";
            // Same tag pattern as GetHtmlAccept without checkbox, so checkbox tags are left as
            // literal text here too.
            MatchCollection tagCollection = Regex.Matches(htmlContent, pattern);

            //2.2、取得表单数据
            Hashtable formData = da.GetByID(tableName, dataID);
            //取得院系判断结果表单数据
            string AcceptID = da.GetAcceptID(dataID);
            // The first-review judgements fill the disabled middle column of each field.
            Hashtable formAcceptData = da.GetByID(tableName, AcceptID);
            //取得本科判断结果表单数据
            string AuditID = da.GetAuditID(dataID);
            // The second-review judgements preselect the editable right-hand column; both lookups
            // use the form data's table name with their own ids.
            Hashtable formAuditData = da.GetByID(tableName, AuditID);


            //2.3、替换
            bool dateSign = false;
            foreach (Match m in tagCollection)
            {
                //控件类型

                string controlType = m.Groups[1].Value;

                //数据字段key
                string key = m.Groups[2].Value;

                // Fields whose lower-cased key is not a column of the form record are skipped and
                // keep their tag text.
                if (!formData.ContainsKey(key.ToLower()))
                    continue;

                string value;
                value = value = formData[key.ToLower()].ToString();

                TagEntity tag = new TagEntity();

                tag.Validate = m.Groups[4].Value == "" ? "" : " validate=" + m.Groups[4].Value;
                tag.Style = m.Groups[6].Value == "" ? "" : " style=\"" + m.Groups[6].Value + "\"";
                tag.Cols = m.Groups[8].Value == "" ? "" : " cols=\"" + m.Groups[8].Value + "\"";
                tag.Rows = m.Groups[10].Value == "" ? "" : " rows=\"" + m.Groups[10].Value + "\"";
                tag.ItemsStr = m.Groups[12].Value;
                tag.Class = m.Groups[14].Value == "" ? "" : " class=\"" + m.Groups[14].Value + "\"";

                //二级菜单Items为空时，读取数据库
                if (tag.ItemsStr != "")
                {
                    if (controlType == "select")
                    {
                        string[] itemsSqlArr = m.Groups[12].Value.Split(':');
                        DataSet dsTemp = GetData(itemsSqlArr[0], itemsSqlArr[1], itemsSqlArr[2], itemsSqlArr[3]);
                        if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                        {
                            tag.Items = new List<string>();
                            if (dsTemp.Tables[0].Columns.Count >= 2)
                            {
                                foreach (DataRow dr in dsTemp.Tables[0].Rows)
                                {
                                    tag.Items.Add(dr[0] + "|" + dr[1]);
                                }
                            }
                        }
                    }
                    else if (controlType == "radio")
                    {
                        tag.Items = tag.ItemsStr.Split(':').ToList<string>();
                    }
                }

                //将id后面加一个0，避免与院系判断结果input id相同
                string ExplainID = key;
                // The key0 suffix keeps the field's own radio group apart from the right-hand
                // judgement radios, which use name=key.
                if (controlType == "radio")
                    ExplainID = key + "0";
                string control = GetControl(OperateTypeEnum.View, controlType, ExplainID, value, tag);

                // disable defaults to a single space here rather than an empty string, which only
                // adds spacing when the page is not in View.
                string disable = " ";
                if (operateType == OperateTypeEnum.View)
                    disable = " disabled=\"disabled\"";
                //取得院系判断结果表中相应的字段的判断结果
                string checked_T = "";
                string checked_F = "";
                // Only 正确 and 错误 map to checked buttons in the middle column; other values leave
                // both unchecked.
                if (formAcceptData.ContainsKey(key.ToLower()))
                {
                    string result = formAcceptData[key.ToLower()].ToString();
                    if (result == "正确")
                        checked_T = " checked=\"checked\"";
                    else if (result == "错误")
                        checked_F = " checked=\"checked\"";
                }
                //取得本科审核结果表中相应字段的判断结果
                string checked_Audit_T = "";
                string checked_Audit_F = "";
                // The same two strings decide which button of the editable pair starts checked.
                if (formAuditData.ContainsKey(key.ToLower()))
                {
                    string result = formAuditData[key.ToLower()].ToString();
                    if (result == "正确")
                        checked_Audit_T = " checked=\"checked\"";
                    else if (result == "错误")
                        checked_Audit_F = " checked=\"checked\"";
                }
                // The middle pair is named $R_ plus key and is always disabled, so it forms its
                // own group and is not posted. The right pair is named key and carries this
                // reviewer's choice when the form is submitted.
                control = "<table style=\"width:100%\"><tr><td style=\"border-bottom-width:0px\">" + control + "</td>" +
                    "<td style=\"border:0px; width:120px;\">正确<input type=\"radio\" id=\"$R_" + key + "\" name=\"$R_" + key + "\" value=\"正确\"  disabled=\"disabled\" " + checked_T + "/>" +
                    "  错误<input  type=\"radio\" id=\"$R_" + key + "\" name=\"$R_" + key + "\" value=\"错误\"  disabled=\"disabled\" " + checked_F + "/></td>" +
                    "<td style=\"border:0px; width:120px;\">" +
                    "<span style=\"color: #FF0000\">正确</span><input type=\"radio\" id=\"$RA_" + key + "\" name=\"" + key + "\" value=\"正确\" " + disable + checked_Audit_T + "/>  " +
                     "<span style=\"color: #FF0000\">错误</span><input  type=\"radio\" id=\"$RA_" + key + "\" name=\"" + key + "\" value=\"错误\" " + disable + checked_Audit_F + "/>" +
                    "</td>" +
                    "</tr></table>";
                htmlContent = htmlContent.Replace(m.Groups[0].Value, control);

                if (controlType.ToLower() == "date")
                    dateSign = true;
            }

            //2.5、挂入日历控件
            if (dateSign)
                htmlContent = htmlContent.Replace("</head>", "<script src=\"/ClientCalendar/ClientCalendar.js\" type=\"text/javascript\"></script>\r\n</head>");

            // As on the first-review page, row buttons are hidden and save is routed to
            // bt_saveAcceptAudit_onclick.
            htmlContent = htmlContent.Replace("name=\"bt_insertRows\"", "name=\"_C_bt_insertRows\" style=\"display:none\"");
            htmlContent = htmlContent.Replace("name=\"bt_deleteRows\"", "name=\"_C_bt_deleteRows\" style=\"display:none\"");
            htmlContent = htmlContent.Replace("bt_save_onclick()", "bt_saveAcceptAudit_onclick()");
            // Script paths here are root-based, unlike the relative paths in GetHtmlAccept.
            htmlContent = htmlContent.Replace("</head>", "<script src=\"/JS/XmlHttpRequest.js\" type=\"text/javascript\"></script>\r\n</head>");
            //2.5、挂入隐含域，使前台提交数据能与数据库操作分离
            string append = "<input type=\"hidden\" id=\"$H_hidden_OperateType\" name=\"hidden_OperateType\" value=\"" + operateType.ToString() + "\" />\r\n" +
                "<input type=\"hidden\" id=\"$H_hidden_TableName\" name=\"hidden_TableName\" value=\"" + tableName + "\" />\r\n" +
                "<input type=\"hidden\" id=\"$H_hidden_DataID\" name=\"hidden_DataID\" value=\"" + dataID + "\" />";
            // TypesID is added only for records with a types column; the other hidden fields are
            // always added.
            if (formData.ContainsKey("types"))
                append += "\r\n<input type=\"hidden\" id=\"$H_hidden_TypesID\" name=\"hidden_TypesID\" value=\"" + TypesID + "\" />";
            htmlContent = htmlContent.Replace("</form>", append + "\r\n</form>");

            //2.6、挂上子表
            htmlContent = GetSubTable(operateType, htmlContent, tableName, dataID);

            return htmlContent;
        }
        /// <summary>
        /// 获取静态页面
        /// </summary>
        public string GetHtml(OperateTypeEnum operateType, string tableName, string dataID, string schoolID, string year)
        {
            // Builds pages from the shared TemplateForm.html and the form configuration of
            // tableName, rather than a per-form file. It loads the record by id, school and year,
            // and renders controls through the seven-argument GetControl with per-field script
            // text. An id with exactly one underscore, such as 15_A, reads record 15 from
            // tableName plus _Lin.
            string[] arrDataID = dataID.Split('_');
            string tempDataID = dataID;
            string tableNameExists = string.Empty;
            if (arrDataID.Length == 2) //说明是课程简明  课程简明_Lin
            {
                dataID = arrDataID[0].ToString();
                tableNameExists = tableName + "_Lin";
            }
            else
            {
                tableNameExists = tableName;
            }

            // Collects every filled field's key for the reset button's chongzhi call.
            StringBuilder s = new StringBuilder();//专业
            StringBuilder sL = new StringBuilder();


            //1、取得静态页面
            //1.2、根据URL读取静态页面
            string TypesID = "Template/TemplateForm.html";
            // Every table uses this one template file; its placeholders are filled from the form
            // configuration below.
            string filePath = AppDomain.CurrentDomain.BaseDirectory + "/" + TypesID;
            if (!System.IO.File.Exists(filePath))
                return "静态页面不存在！！！";
            string htmlContent = File.ReadAllText(filePath, Encoding.GetEncoding("GB2312"));

            ArrayList arr = null;
            FormConfigBL formConfig = new FormConfigBL();
            // Get_FormHtml returns the form's table markup and, through arr, a list whose entries
            // are used in order as extra attribute text for the filled tags.
            string tableHtml = formConfig.Get_FormHtml(tableName, out arr);

            string tableDes = "";
            string js = "";
            FormConfigDA _FormConfigDA = new FormConfigDA();
            _FormConfigDA.Get_FormInfo(tableName, ref tableDes, ref js);
            // The placeholders are filled before the tag search, so tags inside the configured
            // table markup are found by the regular expression below.
            htmlContent = htmlContent.Replace("{$Template_TableDescription$}", tableDes);
            htmlContent = htmlContent.Replace("{$Template_CustomizeJavaScript$}", js);
            htmlContent = htmlContent.Replace("{$Template_Table$}", tableHtml);


            //2、替换标签
            //2.1、找到标签
            string pattern = @"{(span|text|select|date|textarea|radio|checkbox):(.*?)(,validate:(.*?))*(,style:(.*?))*(,cols:(.*?))*(,rows:(.*?))*(,items:(.*?))*(,class:(.*?))*(,skin:(.*?))*(,dateFmt:(.*?))*(,multiple:(.*?))*}";
            // Extends the default pattern with skin, dateFmt and multiple parts, whose values land
            // in groups 16 and 18. Group 19 holds the whole ,multiple:... part, while group 20
            // holds only its value.
            MatchCollection tagCollection = Regex.Matches(htmlContent, pattern);

            //2.2、取得表单数据

            Hashtable formData = da.GetByIDS(tableNameExists, dataID, schoolID, year);

            // Without a record the page returns with its table markup inserted but its tags
            // unfilled.
            if (formData == null)
                return htmlContent;

            //2.3、替换
            bool dateSign = false;
            // n indexes arr and advances only for tags that are filled, so skipped tags do not
            // consume an arr entry.
            int n = 0;
            foreach (Match m in tagCollection)
            {
                //控件类型

                string controlType = m.Groups[1].Value;

                //数据字段key
                string key = m.Groups[2].Value;

                if (!formData.ContainsKey(key.ToLower()))
                    continue;

                string value;
                value = value = formData[key.ToLower()].ToString();

                // Two specific stored values arrive wrapped in double quotes; the quotes are
                // removed before rendering and comparing with item codes.
                if (value == "\"3+2\"")
                {
                    value = "3+2";
                }

                if (value == "\"三校生\"")
                {
                    value = "三校生";
                }

                TagEntity tag = new TagEntity();


                tag.Validate = m.Groups[4].Value == "" ? "" : " validate=" + m.Groups[4].Value;
                tag.Style = m.Groups[6].Value == "" ? "" : " style=\"" + m.Groups[6].Value + "\"";
                tag.Cols = m.Groups[8].Value == "" ? "" : " cols=\"" + m.Groups[8].Value + "\"";
                tag.Rows = m.Groups[10].Value == "" ? "" : " rows=\"" + m.Groups[10].Value + "\"";
                tag.ItemsStr = m.Groups[12].Value;
                tag.Class = m.Groups[14].Value == "" ? "" : " class=\"" + m.Groups[14].Value + "\"";
                // Skin and dateFmt are kept as attribute-shaped fragments; the date branch of
                // GetControl strips the wrapping again.
                tag.skin = m.Groups[16].Value == "" ? "" : " skin=\"" + m.Groups[16].Value + "\"";
                tag.dateFmt = m.Groups[18].Value == "" ? "" : " dateFmt=\"" + m.Groups[18].Value + "\"";
                // Because group 19 includes the ,multiple: prefix, that prefix is removed here.
                // ,multiple:true gives two spaces, size="6" and multiple="true".
                tag.multiple = m.Groups[19].Value == "" ? "" : "  size=\"6\" multiple=\"" + m.Groups[19].Value.Replace(",multiple:", "") + "\"";

                //二级菜单Items为空时，读取数据库
                if (tag.ItemsStr != "")
                {
                    if (controlType == "select")
                    {

                        string[] itemsSqlArr = m.Groups[12].Value.Split(':');
                        // DA_LessionInfo items are not loaded as written in the tag. For Add and
                        // Edit they are filtered by the record's 专业代码; for other operation types
                        // the select gets no items.
                        if (itemsSqlArr[0] != "DA_LessionInfo")
                        {

                            DataSet dsTemp = GetData(itemsSqlArr[0], itemsSqlArr[1], itemsSqlArr[2], itemsSqlArr[3]);
                            if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                            {
                                tag.Items = new List<string>();
                                if (dsTemp.Tables[0].Columns.Count >= 2)
                                {
                                    foreach (DataRow dr in dsTemp.Tables[0].Rows)
                                    {
                                        tag.Items.Add(dr[0] + "|" + dr[1]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (operateType == OperateTypeEnum.Edit || operateType == OperateTypeEnum.Add)//这段为专业方向绑专业
                            {
                                // This reads the 专业代码 column of the record. Single quotes are
                                // doubled before the value goes into the where clause, which
                                // replaces the where part written in the tag.
                                string tempValue = formData["专业代码"].ToString();
                                if (!string.IsNullOrEmpty(tempValue))
                                {
                                    DataSet dsTemp = GetData(itemsSqlArr[0], itemsSqlArr[1], "所属专业代码='" + tempValue.Replace("'", "''") + "'", itemsSqlArr[3]);
                                    if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                                    {
                                        tag.Items = new List<string>();
                                        if (dsTemp.Tables[0].Columns.Count >= 2)
                                        {
                                            foreach (DataRow dr in dsTemp.Tables[0].Rows)
                                            {
                                                tag.Items.Add(dr[0] + "|" + dr[1]);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (controlType == "radio")
                    {
                        tag.Items = tag.ItemsStr.Split(':').ToList<string>();
                    }
                }

                // Edit only: a 专业方向代码 field without items text gets its options from
                // DA_DisciplineAspect rows whose 所属专业代码 matches the record's 专业代码, one code|name
                // entry per row.
                if (operateType == OperateTypeEnum.Edit && tag.ItemsStr == "" && key.Trim() == "专业方向代码")
                {
                    string tempValue = formData["专业代码"].ToString();
                    //取得子专业_代码_名称
                    string tempSQL = "select 专业方向代码,专业方向名称 from DA_DisciplineAspect where 所属专业代码='" + tempValue.Replace("'", "''") + "'";
                    SysDA sysDa = new SysDA();
                    DataSet dsTemp = sysDa.getCascadeUpdate(tempSQL);
                    if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                    {
                        tag.Items = new List<string>();
                        foreach (DataRow dr in dsTemp.Tables[0].Rows)
                        {
                            tag.Items.Add(dr[0] + "|" + dr[1]);
                        }
                    }
                }

                string control = string.Empty;

                // Select keys get _chzn appended and every key is followed by a comma; for a text
                // field A and a select field B, s becomes A,B_chzn,.
                if (controlType == "select")
                {
                    s.Append(key.Trim() + "_chzn,");
                }
                else
                {
                    s.Append(key.Trim() + ",");
                }

                // The arr entry is trimmed and inserted as raw attribute text; tableName lets text
                // controls look up a default value.
                control = GetControl(operateType, controlType, key, value, tag, arr[n].ToString().Trim(), tableName);


                // Identical tags are all replaced by this first rendering, as on the other pages.
                htmlContent = htmlContent.Replace(m.Groups[0].Value, control);

                if (controlType.ToLower() == "date")
                    dateSign = true;
                n++;
            }


            //2.5、挂入日历控件
            if (dateSign)
                htmlContent = htmlContent.Replace("</head>", "<script src=\"../datepicker/WdatePicker.js\" language=\"javascript\" type=\"text/javascript\" ></script>\r\n</head>");

            // In View the four action buttons are renamed with the _C_ prefix and hidden.
            if (operateType == OperateTypeEnum.View)
            {
                htmlContent = htmlContent.Replace("name=\"bt_save\"", "name=\"_C_bt_save\" style=\"display:none\"");
                htmlContent = htmlContent.Replace("name=\"bt_reset\"", "name=\"_C_bt_reset\" style=\"display:none\"");
                htmlContent = htmlContent.Replace("name=\"bt_insertRows\"", "name=\"_C_bt_insertRows\" style=\"display:none\"");
                htmlContent = htmlContent.Replace("name=\"bt_deleteRows\"", "name=\"_C_bt_deleteRows\" style=\"display:none\"");
            }

            // XmlHttpRequest is added for every operation type on this page.
            htmlContent = htmlContent.Replace("</head>", "<script src=\"../Js/XmlHttpRequest.js\" type=\"text/javascript\"></script>\r\n</head>");


            //2.5、挂入隐含域，使前台提交数据能与数据库操作分离
            string append = "<input type=\"hidden\" id=\"$H_hidden_OperateType\"" +
                " name=\"hidden_OperateType\" value=\"" + operateType.ToString() + "\" />\r\n" +
                "<input type=\"hidden\" id=\"$H_hidden_TableName\" name=\"hidden_TableName\" value=\"" + tableName + "\" />\r\n" +
                "<input type=\"hidden\" id=\"$H_hidden_DataID\" name=\"hidden_DataID\" value=\"" + tempDataID + "\" />\r\n" +
                "<input type=\"hidden\" id=\"$H_hidden_Year\" name=\"hidden_Year\" value=\"" + year + "\" />";


            // The hidden fields add the year and keep the untouched id, so a 15_A id posts back as
            // 15_A. GetSubTable below receives the shortened id and the base table name.
            htmlContent = htmlContent.Replace("</form>", append + "\r\n</form>");


            //2.6、挂上子表
            htmlContent = GetSubTable(operateType, htmlContent, tableName, dataID);



            // Every occurrence of the text 重置 in the page becomes a reset button that calls
            // chongzhi with the collected key list; in View the button is hidden.
            if (operateType.ToString() == "View")
            {
                htmlContent = htmlContent.Replace("重置", "<input type=\"button\" name=\"bt_reset\" value=\"重置\" align=\"middle\" style=\"display:none;\" class=\"btn-gray\" onclick=\"chongzhi('" + s.ToString() + "')\" />");
            }
            else
            {
                htmlContent = htmlContent.Replace("重置", "<input type=\"button\" name=\"bt_reset\" value=\"重置\" align=\"middle\" class=\"btn-gray\" onclick=\"chongzhi('" + s.ToString() + "')\" />");
            }

            if (operateType.ToString() == "Edit" || operateType.ToString() == "View")
            {
                htmlContent = htmlContent + sL;
            }

            return htmlContent;

        }

        /// <summary>
        /// Variant of GetControl for the table-driven page. script is appended as raw attribute
        /// text to most controls, and text, textarea, date and select controls get fixed width and
        /// background styling. tableName is used only by text controls to fetch a default value.
        /// </summary>
        private static string GetControl(OperateTypeEnum operateType, string cType, string key, string value, TagEntity tag, string script, string tableName)
        {
            string result = "";
            string disable = "";
            string checkStr = "";
            switch (cType.ToLower())
            {
                case "span":
                    result = "<span id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + " " + script
                        + ">" + HttpUtility.HtmlEncode(value) + "</span>";
                    break;
                case "text":
                    if (operateType == OperateTypeEnum.View)
                        disable = " readonly=\"readonly\"";

                    // A local TemplateDA is created because this static method cannot use the da
                    // field.
                    TemplateDA da = new TemplateDA();
                    // This one field is always read-only and shows the number from getMQZXS,
                    // ignoring the stored value; the number is written without encoding.
                    if (key == "其中在校生总数")
                    {
                        disable = " readonly=\"readonly\"";
                        int aaa = da.getMQZXS();
                        result = "<input class=\"txt-input\" style=\"background-color:#ffdcd7;width:90%\" id=\"_C_" + key + "\" type=\"text\" value=\"" + aaa + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + " " + script + "/>";
                    }
                    else
                    {
                        // The default from getMorenzhi replaces the value only when the stored
                        // value is null or empty, though the lookup runs for every text field.
                        string name = da.getMorenzhi(tableName, key);
                        if (string.IsNullOrEmpty(value))
                        {
                            value = name;
                        }
                        result = "<input class=\"txt-input\" style=\"background-color:#ffdcd7;width:90%\" id=\"_C_" + key + "\" type=\"text\" value=\"" + HttpUtility.HtmlEncode(value) + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + " " + script + "/>";
                    }

                    break;
                case "textarea":
                    if (operateType == OperateTypeEnum.View)
                        disable = " readonly=\"readonly\"";

                    result = "<textarea class=\"txt-input\" id=\"_C_" + key + "\" style=\"background-color:#ffdcd7;width:90%\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + tag.Cols + tag.Rows + disable + " " + script + ">" + HttpUtility.HtmlEncode(value) + "</textarea>";
                    break;
                case "select":
                    // In View the select is disabled, so its value is not posted.
                    if (operateType == OperateTypeEnum.View)
                        disable = " disabled=\"disabled\"";
                    string options = string.Empty;
                    // A blank option always comes first. For 课程代码 its label is the course name
                    // looked up from the stored code, a dash and the code, for example name-C01,
                    // still with an empty value.
                    switch (key)
                    {
                        case "课程代码":
                            TemplateDA _1da = new TemplateDA();
                            DataSet _1ds = _1da.getLessionOneList(value);
                            string _1to = string.Empty;
                            if (_1ds.Tables[0].Rows.Count > 0 && _1ds != null)
                            {
                                _1to = _1ds.Tables[0].Rows[0]["课程名称"].ToString();
                            }
                            options = "<option  value=\"\">" + _1to + "-" + value + "</option>";
                            break;
                        default:
                            options = "<option  value=\"\"></option>";
                            break;
                    }

                    if (tag.Items != null)
                    {
                        foreach (string item in tag.Items)
                        {
                            string[] split = item.Split('|');
                            // When an item's label contains 请选择, or contains 无 with an empty code,
                            // an already-added unselected option reading exactly 无 with an empty
                            // value is removed from the options built so far.
                            if (split[1].IndexOf("请选择") > -1 || (split[1].IndexOf("无") > -1 && split[0].Trim() == ""))
                            {
                                options = options.Replace("<option  value=\"\">无</option>", "");
                            }
                            if (split.Length == 2)
                            {
                                // A single select marks the option whose code matches the stored
                                // value, ignoring case.
                                if (string.IsNullOrWhiteSpace(tag.multiple))
                                {
                                    options += "<option " + (value.ToLower() == split[0].ToLower() ? "selected=\"selected\"" : "") + " value=\"" + split[0] + "\">" + split[1] + "</option>";
                                }
                                else
                                {
                                    // In a multiple select the stored value is a list joined with
                                    // 、, and each item is selected if any part matches it,
                                    // ignoring case. With value A、C and items A, B and C, options
                                    // A and C are selected and B is not.
                                    string[] arr = value.Split('、');
                                    bool bAlone = false;
                                    for (int i = 0; i < arr.Length; i++)
                                    {
                                        if (arr[i].ToLower() == split[0].ToLower())
                                        {
                                            options += "<option selected=\"selected\" value=\"" + split[0] + "\">" + split[1] + "</option>";
                                            bAlone = true;
                                        }
                                    }
                                    if (!bAlone)
                                    {
                                        options += "<option  value=\"" + split[0] + "\">" + split[1] + "</option>";
                                    }
                                }
                            }
                        }
                    }

                    // Only single selects get the select class; the multiple attributes come from
                    // tag.multiple.
                    if (!string.IsNullOrEmpty(tag.multiple))
                    {
                        result = "<select style=\"width:90%\" id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + " " + script + tag.multiple + ">" + options;
                    }
                    else
                    {
                        result = "<select style=\"width:90%\" class=\"select\" id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + " " + script + tag.multiple + ">" + options;
                    }

                    break;
                case "date":
                    // View shows the date as encoded plain text, without the picker.
                    if (operateType == OperateTypeEnum.View)
                        result = "<span id=\"_C_" + key + "\" name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + ">"
                            + HttpUtility.HtmlEncode(value) + "</span>";
                    else
                    {
                        // A missing skin or date format falls back to whyGreen and yyyy-MM. Tag
                        // values still carry the attribute wrapping built by the caller, which is
                        // stripped here.
                        if (tag.skin == "")
                        {
                            tag.skin = "whyGreen";
                        }
                        if (tag.dateFmt == "")
                        {
                            tag.dateFmt = "yyyy-MM";
                        }
                        // A format with one comma splits into the picker format and extra
                        // attribute text: ,dateFmt:yyyy-MM-dd,readonly gives format yyyy-MM-dd and
                        // adds readonly to the input. More commas fall to the else branch, which
                        // uses the whole text as the format.
                        string[] dateFmTemp = tag.dateFmt.Replace("\"", "").Replace("dateFmt=", "").Trim().ToString().Split(',');
                        if (dateFmTemp.Length == 2)
                        {
                            result = "<input class=\"txt-input\" style=\"background-color:#ffdcd7;width:90%\" type=\"text\" id=\"_C_" + key + "\" name=\"" + key + "\" onfocus=\"WdatePicker({skin:'" + tag.skin.Replace("\"", "").Replace("skin=", "").Trim() + "',dateFmt:'" + dateFmTemp[0] + "'})\" class=\"Wdate\" value=\"" + HttpUtility.HtmlEncode(value) + "\" " + dateFmTemp[1] + " style=\"cursor:pointer\"/>";
                        }
                        else
                        {
                            result = "<input class=\"txt-input\" style=\"background-color:#ffdcd7;width:90%\" type=\"text\" id=\"_C_" + key + "\" name=\"" + key + "\" onfocus=\"WdatePicker({skin:'" + tag.skin.Replace("\"", "").Replace("skin=", "").Trim() + "',dateFmt:'" + tag.dateFmt.Replace("\"", "").Replace("dateFmt=", "").Trim() + "'})\" class=\"Wdate\" value=\"" + HttpUtility.HtmlEncode(value) + "\" style=\"cursor:pointer\"/>";
                        }
                    }
                    break;
                case "radio":
                    if (operateType == OperateTypeEnum.View)
                        disable = " disabled=\"disabled\"";
                    // num limits the default check to the first option when there is no stored
                    // value.
                    int num = 0;
                    foreach (string item in tag.Items)
                    {
                        string[] split = item.Split('|');
                        if (split.Length == 2)
                        {
                            // With a stored value, only the option whose code equals it exactly
                            // gets checked.
                            if (!string.IsNullOrEmpty(value))
                            {
                                if (split[0] == value)
                                    checkStr = "checked=\"checked\"";
                                else
                                    checkStr = " ";
                            }
                            else
                            {
                                // With no stored value, these two keys put checked on every
                                // option, and the last checked button in the markup takes effect
                                // in the browser. Other keys check only the first option.
                                switch (key)
                                {
                                    case "培训进修是否境外":
                                    case "未接受评估":
                                        checkStr = "checked=\"checked\"";
                                        break;
                                    default:
                                        if (num == 0)
                                        {
                                            checkStr = "checked=\"checked\"";
                                            num++;
                                        }
                                        else
                                        {
                                            checkStr = " ";
                                        }
                                        break;
                                }
                            }

                            // Each button carries its code twice, as the code attribute and as
                            // value; the label span precedes it and all buttons share the key as
                            // name.
                            result = result + "<span class='radio-name' >" + split[1] + "</span><input type=\"radio\" code=\"" + split[0] + "\" class='l-radio' id=\"_C_" + key + "\" name=\"" + key + "\" value=\"" + split[0] + "\" " + checkStr + disable + " " + script + "/>";
                        }
                    }
                    break;
                case "checkbox":
                    if (operateType == OperateTypeEnum.View)
                        disable = " disabled=\"disabled\"";
                    // The checkbox is checked only when the stored value is on, the value a
                    // browser posts for a checked box with no value attribute.
                    if (value == "on")
                        checkStr = " checked=\"checked\"";
                    result = "<input id=\"_C_" + key + "\" type=\"checkbox\"" +
                        " name=\"" + key + "\"" + tag.Style + tag.Class + tag.Validate + disable + checkStr + " " + script + "/>";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Pass-through to the data layer; ID defaults to an empty string when omitted.
        /// </summary>
        public bool isExeistsTables(string sql, string ID = "")
        {
            return da.isExeistsTables(sql, ID);
        }
        /// <summary>
        /// Same arguments as isExeistsTables but returns the data layer's integer result.
        /// </summary>
        public int isExeistsTb(string sql, string ID = "")
        {
            return da.isExeistsTb(sql, ID);
        }



        /// <summary>
        /// Pass-through returning the data layer's DataSet unchanged.
        /// </summary>
        public DataSet getzhuanyekubiaolist()
        {
            return da.getzhuanyekubiaolist();
        }

        /// <summary>
        /// Pass-through with no filters, returning the data layer's DataSet.
        /// </summary>
        public DataSet getzhuanyekubiao_daleilist()
        {
            return da.getzhuanyekubiao_daleilist();
        }

        /// <summary>
        /// The optional code defaults to an empty string and is passed on unchanged.
        /// </summary>
        public DataSet getzhuanyekubiao_xiaoleilist(string daleidaima = "")
        {
            return da.getzhuanyekubiao_xiaoleilist(daleidaima);
        }

        /// <summary>
        /// Both optional codes default to empty strings and are passed on in the same order.
        /// </summary>
        public DataSet getzhuanyekubiao_zhuanyelist(string daleidama = "", string xiaoleidama = "")
        {
            return da.getzhuanyekubiao_zhuanyelist(daleidama, xiaoleidama);
        }

        /// <summary>
        /// All three optional codes default to empty strings and go to the data layer unchanged.
        /// </summary>
        public DataSet getzhuanyekubiao_zhuanyemingchenglist(string daleidaima = "", string xiaoleidaima = "", string zhuanyedaima = "")
        {
            return da.getzhuanyekubiao_zhuanyemingchenglist(daleidaima, xiaoleidaima, zhuanyedaima);
        }
    }
}
