using System.Data;
using LANBEREX.DORTELOR.DA;

namespace LANBEREX.DORTELOR.BL
{
    /// <summary>
    /// 填报权限
    /// </summary>
    public class GetEditPermissionBL
    {
        GetEditPermissionDA da = new GetEditPermissionDA();

        /// <summary>
        /// 用户所属的角色(列: 角色, 职务, 工作机构)
        /// </summary>
        public DataTable getPermission(string userID)
        {
            return da.getPermission(userID);
        }
    }
}
