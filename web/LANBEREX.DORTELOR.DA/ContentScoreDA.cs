/*
 * Scores one submission record by comparing its stored answers against a reference and writes
 * three ContentScore rows: one for the submitter and one each for the users in the 审核人ID and 受理人ID
 * columns. AddContentScore runs four stored procedures whose results are sets of tables matched by
 * position. It reads the submission's people and course through SubmitRecordDA.GetByID and counts
 * expected and actual submissions and filled fields per table. It then turns the counts into
 * scores and sends the inserts plus a follow-up procedure call to the database in one batch
 * through ExecuteNonQuery.
 */
namespace LANBEREX.DORTELOR.DA {
	using System;
	using System.Linq;
	using System.Text;
	using LANBEREX.DORTELOR.Entity;
	using System.Data.SqlClient;
	using System.Data;

	public class ContentScoreDA : BaseDA {

		/// <summary>
		/// Returns the Result of ExecuteNonQuery, or a failed Result with a message when the
		/// submission record is not found; the four stored procedures run before that lookup either
		/// way.
		/// </summary>
		public LANBEREX.DORTELOR.Entity.Result AddContentScore(int iSubmitRecordID) {
			LANBEREX.DORTELOR.Entity.Result r = new LANBEREX.DORTELOR.Entity.Result();
			SqlParameter[] p1 = new SqlParameter[1];            
			p1[0] = AddSqlParameter("@SubmitRecordID", iSubmitRecordID, DbType.Int32);

			DataSet ds = ExecuteProcReturnDS("P_SubmitRecord_TEACHER", p1);

			SqlParameter[] p2 = new SqlParameter[1];
			p2[0] = AddSqlParameter("@SubmitRecordID", iSubmitRecordID, DbType.Int32);
			DataSet ds2 = ExecuteProcReturnDS("P_SubmitRecord_Corp", p2);

			SqlParameter[] p3 = new SqlParameter[1];
			p3[0] = AddSqlParameter("@SubmitRecordID", iSubmitRecordID, DbType.Int32);
			DataSet ds3 = ExecuteProcReturnDS("P_SubmitRecord_Audit", p3);
			
			SqlParameter[] p4 = new SqlParameter[1];
			p4[0] = AddSqlParameter("@SubmitRecordID", iSubmitRecordID, DbType.Int32);
			DataSet ds4 = ExecuteProcReturnDS("P_SubmitRecord_Accept", p4);

			DataSet dsSubmit = new LANBEREX.DORTELOR.DA.SubmitRecordDA().GetByID(iSubmitRecordID);

			if (dsSubmit.Tables[0].Rows.Count > 0) {

				LANBEREX.DORTELOR.Entity.ContentScore m_ContentScore = new LANBEREX.DORTELOR.Entity.ContentScore();
				LANBEREX.DORTELOR.Entity.ContentScore c_ContentScore = new LANBEREX.DORTELOR.Entity.ContentScore();
				LANBEREX.DORTELOR.Entity.ContentScore a_ContentScore = new LANBEREX.DORTELOR.Entity.ContentScore();
				// m is the submitter's own score; c and a record the submitter as CorpID and take
				// their UserID from the 审核人ID and 受理人ID columns. Each of these ID columns must
				// hold an integer, since int.Parse throws FormatException on a NULL (empty) value.
				m_ContentScore.UserID = int.Parse(dsSubmit.Tables[0].Rows[0]["提交人ID"].ToString());
				c_ContentScore.CorpID = int.Parse(dsSubmit.Tables[0].Rows[0]["提交人ID"].ToString());
				a_ContentScore.CorpID = int.Parse(dsSubmit.Tables[0].Rows[0]["提交人ID"].ToString());

				m_ContentScore.CourseID = int.Parse(dsSubmit.Tables[0].Rows[0]["课程ID"].ToString());
				c_ContentScore.CourseID = int.Parse(dsSubmit.Tables[0].Rows[0]["课程ID"].ToString());
				a_ContentScore.CourseID = int.Parse(dsSubmit.Tables[0].Rows[0]["课程ID"].ToString());

				c_ContentScore.UserID = int.Parse(dsSubmit.Tables[0].Rows[0]["审核人ID"].ToString());
				a_ContentScore.UserID = int.Parse(dsSubmit.Tables[0].Rows[0]["受理人ID"].ToString());

				// The tables of the P_SubmitRecord_TEACHER result act as the reference. Table i of
				// each of the other three results is read as the same item with its columns in the
				// same positions, so all four procedures must return the same number of tables in
				// the same order. Only the first row of each table is read.
				for (int i = 0; i < ds.Tables.Count; i++) {
					if (ds.Tables[i].Rows.Count > 0) {
						m_ContentScore.ShouldSubmit++;
						c_ContentScore.ShouldSubmit++;
						a_ContentScore.ShouldSubmit++;

						DataTable dtTestM = ds.Tables[i];
						DataTable dtM = ds2.Tables[i];
						DataTable dtC = ds3.Tables[i];
						DataTable dtA = ds4.Tables[i];

						// dtM (from P_SubmitRecord_Corp) counts toward the submitter, dtC
						// (P_SubmitRecord_Audit) toward c and dtA (P_SubmitRecord_Accept) toward
						// a.
						if (dtM.Rows.Count > 0) {
							m_ContentScore.FactSubmit++;
						}

						if (dtC.Rows.Count > 0) {
							c_ContentScore.FactSubmit++;
						}

						if (dtA.Rows.Count > 0) {
							a_ContentScore.FactSubmit++;
						}

						// Columns named ID or TYPES, in any letter case, are not scored.
						for (int index = 0; index < dtTestM.Columns.Count; index++) {
							if (dtTestM.Columns[index].ColumnName.ToUpper() == "ID" || dtTestM.Columns[index].ColumnName.ToUpper() == "TYPES") {

								continue;
							}
							// Only reference cells with a non-empty value count as a field to
							// fill, and they count for all three scores at once.
							if (dtTestM.Rows[0][index].ToString() != "") {
								m_ContentScore.ShouldFill++;
								c_ContentScore.ShouldFill++;
								a_ContentScore.ShouldFill++;

								if (dtM.Rows.Count == 0 && dtA.Rows.Count == 0 && dtC.Rows.Count == 0) {
									continue;
								}
								else if (dtM.Rows.Count == 0 && dtA.Rows.Count > 0) {
									// With no submitter row, a is credited for marking the field
									// "错误", and c is credited for a mark of either "错误" or "正确" as
									// long as dtC has a row. If dtA also has no row, no one is
									// credited.
									if (dtA.Rows[0][index].ToString() == "错误") {
										a_ContentScore.FactFill++;
									}
									if (dtC.Rows.Count > 0 && (dtA.Rows[0][index].ToString() == "错误" || dtA.Rows[0][index].ToString() == "正确")) {
										c_ContentScore.FactFill++;
									}
								}
								else if (dtM.Rows.Count > 0) {
									// A submitter value equal to the reference earns m a point,
									// and a then earns one only for marking it "正确". When dtM has
									// a row, c earns a point whenever dtA marks the field "正确" or
									// "错误", whether or not the submitter matched.
									if (dtM.Rows[0][index].ToString() == dtTestM.Rows[0][index].ToString()) {
										m_ContentScore.FactFill++;
										if (dtA.Rows.Count > 0 && dtA.Rows[0][index].ToString() == "正确") {
											a_ContentScore.FactFill++;
											if (dtA.Rows[0][index].ToString() == "正确") {
												c_ContentScore.FactFill++;
											}
										}
										else {
											if (dtA.Rows.Count > 0 && dtA.Rows[0][index].ToString() == "错误") {
												c_ContentScore.FactFill++;
											}
										}
									}
									else if (dtA.Rows.Count > 0) {
										// For a value that differs from the reference, a earns a
										// point only for marking it "错误".
										if (dtA.Rows[0][index].ToString() == "错误") {
											a_ContentScore.FactFill++;
											if (dtA.Rows[0][index].ToString() == "错误") {
												c_ContentScore.FactFill++;
											}
										}
										else {
											if (dtA.Rows[0][index].ToString() == "正确") {
												c_ContentScore.FactFill++;
											}
										}
									}
								}
							}
						}

					}
				}
				if (a_ContentScore.ShouldFill != 0) {
					// Each ratio is rounded to one decimal through the "f1" string and parsed
					// back: 7 of 9 fields gives 0.777…, stored as 0.8. A zero denominator leaves
					// the score as constructed.
					a_ContentScore.FillScore = float.Parse(((float)a_ContentScore.FactFill / a_ContentScore.ShouldFill).ToString("f1"));
				}
				if (a_ContentScore.ShouldSubmit != 0) {
					a_ContentScore.SubmitScore = float.Parse(((float)a_ContentScore.FactSubmit / a_ContentScore.ShouldSubmit).ToString("f1"));
				}
				// FinalScore is the plain average of the two scores: FillScore 0.8 and SubmitScore
				// 0.5 give 0.65.
				a_ContentScore.FinalScore = float.Parse((0.5 * (a_ContentScore.FillScore + a_ContentScore.SubmitScore)).ToString());
				if (m_ContentScore.ShouldFill != 0) {
					m_ContentScore.FillScore = float.Parse(((float)m_ContentScore.FactFill / m_ContentScore.ShouldFill).ToString("f1"));
				}
				if (m_ContentScore.ShouldSubmit != 0) {
					m_ContentScore.SubmitScore = float.Parse(((float)m_ContentScore.FactSubmit / m_ContentScore.ShouldSubmit).ToString("f1"));
				}
				m_ContentScore.FinalScore = float.Parse((0.5 * (m_ContentScore.FillScore + m_ContentScore.SubmitScore)).ToString());
				if (c_ContentScore.ShouldFill != 0) {
					c_ContentScore.FillScore = float.Parse(((float)c_ContentScore.FactFill / c_ContentScore.ShouldFill).ToString("f1"));
				}
				if (c_ContentScore.ShouldSubmit != 0) {
					c_ContentScore.SubmitScore = float.Parse(((float)c_ContentScore.FactSubmit / c_ContentScore.ShouldSubmit).ToString("f1"));
				}
				c_ContentScore.FinalScore = float.Parse((0.5 * (c_ContentScore.FillScore + c_ContentScore.SubmitScore)).ToString());

				StringBuilder strSql = new StringBuilder();
				strSql.Append("INSERT INTO ContentScore(UserID,ShouldSubmit,FactSubmit,SubmitScore,ShouldFill,FactFill,FillScore,FinalScore,CourseID)VALUES");
				// Values are formatted into the SQL text rather than passed as parameters, and the
				// submitter's row has no CorpID column.
				strSql.AppendFormat("({0},{1},{2},{3},{4},{5},{6},{7},{8});", m_ContentScore.UserID, m_ContentScore.ShouldSubmit, m_ContentScore.FactSubmit, m_ContentScore.SubmitScore, m_ContentScore.ShouldFill, m_ContentScore.FactFill, m_ContentScore.FillScore, m_ContentScore.FinalScore, m_ContentScore.CourseID);
				strSql.AppendFormat("INSERT INTO ContentScore(UserID,CorpID,ShouldSubmit,FactSubmit,SubmitScore,ShouldFill,FactFill,FillScore,FinalScore,CourseID)VALUES");
				strSql.AppendFormat("({0},{1},{2},{3},{4},{5},{6},{7},{8},{9});", c_ContentScore.UserID, c_ContentScore.CorpID, c_ContentScore.ShouldSubmit, c_ContentScore.FactSubmit, c_ContentScore.SubmitScore, c_ContentScore.ShouldFill, c_ContentScore.FactFill, c_ContentScore.FillScore, c_ContentScore.FinalScore, c_ContentScore.CourseID);
				strSql.AppendFormat("INSERT INTO ContentScore(UserID,CorpID,ShouldSubmit,FactSubmit,SubmitScore,ShouldFill,FactFill,FillScore,FinalScore,CourseID)VALUES");
				strSql.AppendFormat("({0},{1},{2},{3},{4},{5},{6},{7},{8},{9});", a_ContentScore.UserID, a_ContentScore.CorpID, a_ContentScore.ShouldSubmit, a_ContentScore.FactSubmit, a_ContentScore.SubmitScore, a_ContentScore.ShouldFill, a_ContentScore.FactFill, a_ContentScore.FillScore, a_ContentScore.FinalScore, a_ContentScore.CourseID);
				// The procedure receives the course ID and then the user IDs in the order
				// submitter, a, c, and runs after the three inserts within the same batch.
				strSql.AppendFormat("EXEC p_ContentScore_CourseScore {0},{1},{2},{3}", m_ContentScore.CourseID, m_ContentScore.UserID, a_ContentScore.UserID, c_ContentScore.UserID);
				r = ExecuteNonQuery(strSql.ToString());
			}
			else {
				// Nothing is inserted when GetByID returns no row.
				r.Success = false;
				r.Message = "没有找到对应的记录!";
			}
			return r;
		}
	}
}
