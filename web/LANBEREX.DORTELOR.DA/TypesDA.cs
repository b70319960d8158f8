/*
 * Queries the Types, TypesForm and Scene tables, plus Course and CourseGroup, and returns each
 * result as a DataSet. Every method builds SQL text, binds any integer or string arguments through
 * the inherited AddSqlParameter, and passes both to the inherited ExecuteReturnDS. No state is
 * kept between calls. Two methods send two statements in one batch, so their DataSet holds type
 * details in its first table and form rows in its second. GetForm builds HTML anchor markup inside
 * the SQL, so callers get ready-made links.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;

using LANBEREX.DORTELOR.Entity;

namespace LANBEREX.DORTELOR.DA
{  
    /// <summary>
    /// 基础类型数据层
    /// </summary>
    public class TypesDA : BaseDA
    {
        #region 获取类型列表
        /// <summary>
        /// 获取类型列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetAll()
        {
            // isnull turns each null column into an empty string so one null does not make the
            // whole concatenation null; e.g. TypesName 'A', InOut null, SubTypesName 'B', Part 'C'
            // yields 'A......B...C'. The combined column is unnamed.
            string sql = @"select TypesID, isnull(TypesName,'') + '...'+isnull(InOut,'') + '...'+ isnull(SubTypesName,'') + '...'+ isnull(Part,'') from Types order by TypesNameOrder, InOut, SubTypesNameOrderNo";

             DataSet ds= ExecuteReturnDS(sql);
             return ds;
        }
        #endregion

        #region 通过typesID获取类型表单信息
        /// <summary>
        /// 通过typesID获取类型表单信息
        /// </summary>
        /// <param name="typesID"></param>
        /// <param name="operateType"></param>
        /// <returns></returns>
        public DataSet GetForm(int typesID, OperateTypeEnum operateType)
        {
            // For Edit, @TypesID is matched directly against TypesForm.TypesID, and the enum's
            // name text is written into the link's OperateType query value.
            string sql = @"select '<a href=""/TemplateForm.aspx?TypesFormID='+convert(varchar,ID)+'&amp;OperateType=" + operateType.ToString() + @""">'+FormName+'</a>' as FormName, TableName, Url,ID,TypesID from TypesForm where TypesID = @TypesID order by OrderNo";

            // For any other operation the same argument is read as a Scene ID: the join finds that
            // scene's TypesID and adds the scene's DataID to each link.
            if (operateType != OperateTypeEnum.Edit)
            {
                sql = @"select '<a href=""/TemplateForm.aspx?TypesFormID='+convert(varchar,A.ID)+'&amp;DataID='+B.DataID+'&amp;OperateType=" + operateType.ToString() + @""">'+A.FormName+'</a>' as FormName ,TableName,Url,a.ID,a.TypesID from TypesForm A, Scene B where A.TypesID = B.TypesID and B.ID = @TypesID  order by A.OrderNo";
            }

            // One parameter named @TypesID serves both query shapes, so the name must stay the
            // same in both SQL strings.
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = AddSqlParameter("@TypesID", typesID, System.Data.DbType.Int32);

            DataSet ds = ExecuteReturnDS(sql, sp);

            return ds;
        }
        #endregion

        #region 按typesFormID获得类型表单的所有信息
        /// <summary>
        /// 按typesFormID获得类型表单的所有信息
        /// </summary>
        /// <param name="typesFormID"></param>
        /// <returns></returns>
        public DataSet GetTypesForm(int typesFormID)
        {
            string sql = "select ID, TypesID, TableName, FormName, Url, OrderNo from TypesForm where ID = @ID";
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = AddSqlParameter("@ID", typesFormID, DbType.Int32);

            DataSet ds = ExecuteReturnDS(sql, sp);
            return ds;
        }
        #endregion

        #region  根据UserID 获取要做的表单
        /// <summary>
        /// 根据UserID 获取要做的表单
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public DataSet GetFormStudent(int userID)
        {
            // Both statements filter on the same @UserID. They cover types of courses that the
            // user belongs to through CourseGroup and whose CourseState is 1. The trailing space
            // in each Append keeps the SQL words apart.
            StringBuilder sql = new StringBuilder();
            sql.Append("select TypesName,InOut,SubTypesName,Part ");
            sql.Append("from Types  ");
            sql.Append("where TypesID in( ");
            sql.Append("select TypesID ");
            sql.Append("from Course A, CourseGroup B ");
            sql.Append("where A.CourseID = B.CourseID ");
            sql.Append("and B.UserID = @UserID ");
            sql.Append("and A.CourseState = 1 ");
            // The semicolon ends the first statement, so the DataSet gets the Types rows in
            // Tables[0] and the TypesForm rows, ordered by OrderNo, in Tables[1].
            sql.Append("); ");

            sql.Append("select ID, TypesID, TableName, FormName, Url, OrderNo from TypesForm  ");
            sql.Append("where TypesID in( ");
            sql.Append("select TypesID ");
            sql.Append("from Course A, CourseGroup B ");
            sql.Append("where A.CourseID = B.CourseID ");
            sql.Append("and B.UserID = @UserID ");
            sql.Append("and A.CourseState = 1 ");
            sql.Append(")  ");
            sql.Append("order by OrderNo ");

                
                SqlParameter[] sp = new SqlParameter[1];
                sp[0] = AddSqlParameter("@UserID", userID, DbType.Int32); 

                DataSet ds = ExecuteReturnDS(sql.ToString(), sp);

            return ds;
        }
        #endregion

        #region 按typesID 得表单
        /// <summary>
        /// 按typesID 得表单
        /// </summary>
        /// <param name="typesID"></param>
        /// <returns></returns>
        public DataSet GetFormTypesID(int typesID)
        {
            StringBuilder sql = new StringBuilder();

            // Same two-table layout as GetFormStudent, but for one type: Tables[0] holds its
            // description and Tables[1] its forms, here without any ordering.
            sql.Append("select TypesName,InOut,SubTypesName,Part from Types  where TypesID = @TypesID; ");
            sql.Append("select ID, TypesID, TableName, FormName, Url, OrderNo from TypesForm  where TypesID = @TypesID; ");

            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = AddSqlParameter("@TypesID", typesID, DbType.Int32);

            DataSet ds = ExecuteReturnDS(sql.ToString(), sp);

            return ds;
        }
        #endregion

        #region 根据场景ID获取类型

        /// <summary>
        /// 返回类型表ID
        /// </summary>
        /// <param name="SceneID"></param>
        /// <returns></returns>
        public DataSet GetTypesBySceneID(int SceneID)
        {
            // The subquery resolves the scene to its TypesID. If no scene has that ID, the
            // comparison matches nothing and the table comes back empty.
            string sql = "select TypesID,FlashUrl from Types where TypesID=(select TypesID from Scene where ID=@ID)";
            SqlParameter[] sp = new SqlParameter[1];
            sp[0] = AddSqlParameter("@ID", SceneID, DbType.Int32);
            return ExecuteReturnDS(sql, sp);
        }
        #endregion



        #region 通过自定义的where条件表达式得到数据集合
        /// <summary>
        /// 通过自定义的where条件表达式得到数据集合
        /// </summary>
        /// <param name="StrWhere"></param>
        /// <returns></returns>
        public DataSet GetTypesListByStrWhere(string StrWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from [Types] ");
            // A null or empty StrWhere returns every row. Otherwise the text is appended as
            // written after "where", so the caller supplies the whole condition without the
            // keyword.
            if (!string.IsNullOrEmpty(StrWhere))
            {
                strSql.Append(" where " + StrWhere);
            }

            return ExecuteReturnDS(strSql.ToString());
        }
        #endregion

        #region 根据TypesName返回inout
        public DataSet GetInOutByTypesName(string strName)
        {
            // Several types can share a name, so this can return more than one row, each with its
            // own TypesID and InOut.
            string strSql = "select TypesID,InOut from Types where  TypesName=@TypesName";
            
                SqlParameter[] sp = new SqlParameter[1];
                sp[0] = AddSqlParameter("@TypesName", strName, DbType.String);
          
            return ExecuteReturnDS(strSql, sp);
        }
        #endregion




    }
}
