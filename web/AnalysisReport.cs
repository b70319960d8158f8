/*
 * Builds a bar-style chart from a three-table DataSet and sends it to the browser as a PNG
 * download. CreateChart reads the series count from the first cell of table 0, the questions from
 * table 1 and the answer rows from table 2, filtered by QuestionID, producing one series per
 * answer index and one point per question. InitNo fills the number-to-letter map used for option
 * labels, and CreateChart calls it itself. ExportChart writes a built chart into the current HTTP
 * response, so it needs a live HttpContext.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Collections;
using System.Web.SessionState;

public class AnalysisReport
{
    /// <summary>
    /// Number of series to draw, parsed from table 0; a non-numeric cell makes int.Parse throw.
    /// </summary>
    private int count;
    Hashtable table;
    System.Web.UI.DataVisualization.Charting.Chart chart1;

    public void InitNo()
    {
        // Rebuilt on every call so repeated Add calls never hit duplicate keys; keys 1 to 26 let
        // option index k (zero-based) look up its letter at k + 1.
        table = new Hashtable();
        table.Add(1, "A");
        table.Add(2, "B");
        table.Add(3, "C");
        table.Add(4, "D");
        table.Add(5, "E");
        table.Add(6, "F");
        table.Add(7, "G");
        table.Add(8, "H");
        table.Add(9, "I");
        table.Add(10, "J");
        table.Add(11, "K");
        table.Add(12, "L");
        table.Add(13, "M");
        table.Add(14, "N");
        table.Add(15, "O");
        table.Add(16, "P");
        table.Add(17, "Q");
        table.Add(18, "R");
        table.Add(19, "S");
        table.Add(20, "T");
        table.Add(21, "U");
        table.Add(22, "V");
        table.Add(23, "W");
        table.Add(24, "X");
        table.Add(25, "Y");
        table.Add(26, "Z");
    }
    public Chart CreateChart(System.Data.DataSet ds)
    {
        // If any table is empty or the count differs from 3, nothing is built and chart1 is
        // returned as it stood, null on a fresh instance.
        if (ds != null && ds.Tables.Count == 3 && ds.Tables[0].Rows.Count > 0
            && ds.Tables[1].Rows.Count > 0 && ds.Tables[2].Rows.Count > 0)
        {
            InitNo();
            count = int.Parse(ds.Tables[0].Rows[0][0].ToString());

            //创建chart
            chart1 = new Chart();
            Title title = new Title("数据分析结果");
            title.Alignment = System.Drawing.ContentAlignment.TopCenter;
            System.Drawing.Font f = new System.Drawing.Font("Bold", 20);
            title.Font = f;
            title.TextStyle = TextStyle.Shadow;
            chart1.Titles.Add(title);
            //创建chartarea
            chart1.ChartAreas.Add("default");

            //创建序列，为每个推荐人创建一个列.i为推荐人序列
            for (int i = 0; i < count; i++)
            {
                Series serial = chart1.Series.Add("serial" + i.ToString());
                //循环每个问题，j为问题的索引
                for (int j = 0; j < ds.Tables[1].Rows.Count; j++)
                {
                    string qid = ds.Tables[1].Rows[j]["QuestionID"].ToString();
                    string questionText = ds.Tables[1].Rows[j]["Question"].ToString();
                    System.Data.DataRow[] rows = ds.Tables[2].Select("QuestionID=" + qid);

                    //循环每个问题的所有选项，k为选项索引
                    string allOptions = "";
                    for (int k = 0; k < rows.Length; k++)
                    {
                        // For example, k = 0 gives "A. text", while k = 26 has no key, so the text
                        // gets no letter prefix.
                        if (table.ContainsKey(k + 1))
                            allOptions += "\n" + table[k + 1] + ". " + rows[k]["AnswerText"].ToString();
                        else
                            allOptions += "\n" + rows[k]["AnswerText"].ToString();
                    }

                    string ys = "";
                    string proposer = "1";
                    // Series i takes the i-th answer row of every question; a question with fewer
                    // rows leaves the y value empty and proposer at "1".
                    if (i < rows.Length)
                    {
                        ys = rows[i]["counts"].ToString();
                        proposer = rows[i]["Selected"].ToString();
                    }
                    // Each series gets exactly one point per question, so Points[j] below is the
                    // point just added.
                    serial.Points.AddXY("第" + (j + 1).ToString() + "题", new object[] { ys });

                    //取第i个推荐人写点
                    
                    if (i < rows.Length)
                        if (table.ContainsKey(i + 1))
                            serial.Points[j].Label = table[i + 1].ToString();
                    if (proposer == "2")
                        serial.Points[j].LabelForeColor = System.Drawing.Color.Red;
                    serial.Points[j].ToolTip = "问题：" + questionText + allOptions;
                }

                serial.ChartArea = "default";
            }
        }
        return chart1;
    }

    public void ExportChart(Chart chart)
    {
        //保存图表到Response流中
        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        // The image is rendered into memory first so its full length is known before writing to
        // the response.
        chart.SaveImage(ms, System.Web.UI.DataVisualization.Charting.ChartImageFormat.Png);
        HttpContext.Current.Response.ContentType = "image/png";
        HttpContext.Current.Response.AppendHeader("Content-Disposition", string.Format("attachment; filename={0}.png", "DataAnalysis_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss")));
        HttpContext.Current.Response.OutputStream.Write(ms.ToArray(), 0, (int)ms.Length);
    }
}
