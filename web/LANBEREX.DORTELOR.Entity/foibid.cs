namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 禁用角色与新增角色关系表
    /// </summary>
    public class foibid
    {
        /// <summary>
        /// 主键
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 禁用角色名称
        /// </summary>
        public string forbidName { get; set; }
        /// <summary>
        /// 有权创建的角色名称
        /// </summary>
        public string enjoyName { get; set; }
    }
}
