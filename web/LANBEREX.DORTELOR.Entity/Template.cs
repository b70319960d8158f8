/*
 * Static helpers that map exact, case-sensitive strings to OperateTypeEnum and RoleEnum values,
 * falling back to a default for any other input.
 */
namespace LANBEREX.DORTELOR.Entity
{
    public class Template
    {
        /// <summary>
        /// 获取表单界面类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static OperateTypeEnum GetOperateTypeEnum(string str)
        {
            switch(str)
            {
                case "Add":
                    return OperateTypeEnum.Add;
                case "Edit":
                    return OperateTypeEnum.Edit;
                case "View":
                    return OperateTypeEnum.View;
                default:
                    // Unknown text and null both land here, e.g. "add" returns View; no input maps
                    // to Del.
                    return OperateTypeEnum.View;
            }
        }

        /// <summary>
        /// 获取角色
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static RoleEnum GetRoleEnum(string str)
        {
            switch(str)
            {
                case"老师":
                    return RoleEnum.老师;
                case"企业":
                    return RoleEnum.企业;
                case "受理员":
                    return RoleEnum.受理员;
                case"审核员":
                    return RoleEnum.审核员;
                default:
                    // Any unrecognised text or null gives 企业, so e.g. "Teacher" returns 企业.
                    return RoleEnum.企业;
            }
        }
    }
}
