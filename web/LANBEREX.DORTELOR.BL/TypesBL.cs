/*
 * Passes type, form and scene queries straight through to TypesDA and hands back the DataSet it
 * returns. No method keeps state: each call builds a fresh TypesDA, so calls can come in any order
 * and none depends on another.
 */
using System.Data;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.BL
{
    public class TypesBL
    {
        /// <summary>
        /// 查询全部数据集

        /// </summary>
        /// <returns></returns>
        public DataSet GetAll()
        {
            TypesDA da = new TypesDA();
            return da.GetAll();
        }

        /// <summary>
        /// The flow ID and operate type go through unchanged; any filtering by them happens inside
        /// TypesDA.GetForm.
        /// </summary>
        public DataSet GetForm(int flowID, OperateTypeEnum operateType)
        {
            TypesDA da = new TypesDA();
            return da.GetForm(flowID, operateType);
        }

        public DataSet GetTypesForm(int typesFormID)
        {
            return new TypesDA().GetTypesForm(typesFormID);
        }

        /// <summary>
        /// 取得First Form的学生自己 Form。
        /// </summary>
        public DataSet GetFormStudent(int flowID)
        {
            return new TypesDA().GetFormStudent(flowID);
        }

        public DataSet GetFormTypesID(int typesID)
        {
            return new TypesDA().GetFormTypesID(typesID);
        }

        /// <summary>
        /// 根据场景编号 GetTypesBySceneID
        /// </summary>
        public DataSet GetTypesBySceneID(int SceneID)
        {
            return new TypesDA().GetTypesBySceneID(SceneID);
        }

        /// <summary>
        /// SDJ_GetTypesList 动态获取奖励惩罚冲刺表信息
        /// </summary>
        public DataSet GetTypesListByStrWhere(string StrWhere)
        {
            // StrWhere is handed to TypesDA unchanged; no check or trimming happens at this layer.
            return new TypesDA().GetTypesListByStrWhere(StrWhere);
        }

        /// <summary>
        /// 根据奖惩方式名称获得某条分数奖惩记录

        /// </summary>
        /// <param name="strName"></param>

        /// <returns></returns>

        public DataSet GetInOutByTypesName(string strName)
        {

            // The name goes through unchanged, so matching rules such as case or exact match are
            // those of TypesDA.
            return new TypesDA().GetInOutByTypesName(strName);

        }

    }
}
