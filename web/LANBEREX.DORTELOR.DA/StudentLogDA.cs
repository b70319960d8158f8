/*
 * Records a student action by calling the stored procedure P_StudentLog_ADD with the course ID,
 * user ID, operation name and role name from a StudentLog.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{
    public class StudentLogDA : BaseDA
    {
        #region 公共方法
        public Result AddStudentLog(StudentLog model)
        {
            StringBuilder strSql = new StringBuilder();
            SqlParameter[] paras = {
					new SqlParameter("@CourseID", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@OperateName", SqlDbType.VarChar,200),
					new SqlParameter("@RoleName", SqlDbType.VarChar,50)
                           };
            paras[0].Value = model.CourseID;
            paras[1].Value = model.UserID;
            paras[2].Value = model.OperateName;
            paras[3].Value = model.RoleName;
           
          // Parameters are passed to the procedure by name, so these names must match the
          // parameters the procedure declares.
          return  ExecuteProcNonQuery("P_StudentLog_ADD", paras);
        }

        #endregion

    }
}
