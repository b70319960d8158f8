using System.Data;
using LANBEREX.DORTELOR.Entity;
using LANBEREX.DORTELOR.DA;
namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 资料管理业务层
    /// </summary>
    public class ResourceBL
    {
        ResourceDA da = new ResourceDA();

        /// <summary>
        /// 添加资料
        /// </summary>
        public Result Add(Resource model)
        {
            return da.Add(model);
        }

        /// <summary>
        /// 获取本人的及公开的资料, strWhere 为附加条件(以 and 开头)
        /// </summary>
        public DataSet GetResource(string strWhere, int Author)
        {
            return da.GetResource(strWhere, Author);
        }

        /// <summary>
        /// 修改资料
        /// </summary>
        public Result UpdateByResourseID(Resource model)
        {
            return da.UpdateByResourseID(model);
        }
    }
}
