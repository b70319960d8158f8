namespace LANBEREX.DORTELOR.DA
{
    /// <summary>
    /// 数据操作类:DA_TwoDepartment (二级院系、部门代码), 成员见 DA_TwoDepartemt
    /// </summary>
    public class DA_TwoDepartemtDA : DA_TwoDepartemt
    {
    }
}
