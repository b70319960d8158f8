namespace LANBEREX.DORTELOR.Entity
{
    /// <summary>
    /// 课程状态:0.刚建立 1.进行中 2.终止 3.结束 4.分组
    /// </summary>
    public enum CourseEnum
    {
        /// <summary>
        /// 刚建立
        /// </summary>
        NewClass = 0,
        /// <summary>
        /// 进行中
        /// </summary>
        InClass = 1,
        /// <summary>
        /// 终止
        /// </summary>
        Stop = 2,
        /// <summary>
        /// 结束
        /// </summary>
        FinishClass = 3,
        /// <summary>
        /// 分组中
        /// </summary>
        Grouping = 4,
        // Course.CourseState 在数据库中: 0 刚建立, 1 分组, 2 进行中, 3 结束, 4 考试 (见 CourseDA.GetModel)
        Building = NewClass,
        Process = InClass,
        Finished = FinishClass,
        /// <summary>
        /// 考试
        /// </summary>
        Exam = 5
    }

    /// <summary>
    /// 角色
    /// </summary>
    public enum RoleEnum
    {
        /// <summary>
        /// 老师
        /// </summary>
        老师 = 0,
        /// <summary>
        /// 企业
        /// </summary>
        企业 = 1,
        /// <summary>
        /// 受理员
        /// </summary>
        受理员 = 2,
        /// <summary>
        /// 审核员
        /// </summary>
        审核员 = 3,
        AcceptantRole = 受理员,
        VerifyRole = 审核员,
        EnterpriseRole = 企业,
        校级初审 = 受理员,
        校级复审 = 审核员,
    }

    /// <summary>
    /// 提交状态
    /// </summary>
    public enum SubmitStateEnum
    {
        /// <summary>
        /// 老师已提交
        /// </summary>
        老师提交 = 0,
        /// <summary>
        /// 企业已提交
        /// </summary>
        企业已提交 = 1,
        /// <summary>
        /// 受理员已受理
        /// </summary>
        受理员已受理 = 2,
        /// <summary>
        /// 受理员驳回
        /// </summary>
        受理员驳回 = 3,
        /// <summary>
        /// 审核员已审核
        /// </summary>
        审核员已审核 = 4,
        /// <summary>
        /// 审核员驳回
        /// </summary>
        审核员驳回 = 5,
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    public enum OperateTypeEnum
    {
        /// <summary>
        /// 编辑
        /// </summary>
        Edit = 0,
        /// <summary>
        /// 浏览
        /// </summary>
        View = 1,
        /// <summary>
        /// 新增
        /// </summary>
        Add = 2,
        /// <summary>
        /// 删除
        /// </summary>
        Del = 3,
        Delete = Del,
    }

    /// <summary>
    /// 用户级别
    /// </summary>
    public enum UserLevelEnum
    {
        zeroLevel = 0,
        firstLevel = 1,
        secondLevel = 2,
        // 数据库 [User].AuditLevel: 0 无审核权限, 1 一级审核, 2 二级审核
        无审核权限 = 0,
        一级审核 = 1,
        二级审核 = 2,
        None = zeroLevel,
        FirstLevel = firstLevel,
        SecondLevel = secondLevel,
        // 数据填报情况页(Data_Search): 一级 为一级审核, 审核员 为按二级院系审核的二级审核
        一级 = firstLevel,
        审核员 = secondLevel,
    }

    /// <summary>
    /// 用户状态:0.未激活 1.正常 2.冻结
    /// </summary>
    public enum UserSateEnum
    {
        /// <summary>
        /// 未激活
        /// </summary>
        inactive = 0,
        /// <summary>
        /// 正常
        /// </summary>
        active = 1,
        /// <summary>
        /// 冻结
        /// </summary>
        blocked = 2,
        未激活 = inactive,
        激活 = active,
        正常 = active,
        冻结 = blocked,
        wait = inactive,
        ok = active,
        no = blocked,
    }

    /// <summary>
    /// 用户类型
    /// </summary>
    public enum UserTypeEnum
    {
        /// <summary>
        /// 学生
        /// </summary>
        student = 0,
        /// <summary>
        /// 老师
        /// </summary>
        teacher = 1,
        /// <summary>
        /// 管理员
        /// </summary>
        admin = 2,
        /// <summary>
        /// 管理员2
        /// </summary>
        admin2 = 3,
        /// <summary>
        /// 机构管理员
        /// </summary>
        admin3 = 4,
        /// <summary>
        /// 超级管理员
        /// </summary>
        sadmin = 5,
        /// <summary>
        /// 资源方管理员
        /// </summary>
        radmin = 6,
        学生 = student,
        Student = student,
        教师 = teacher,
        Teacher = teacher,
        管理员 = admin,
        Admin = admin,
        Administrator = admin,
        超级管理员 = sadmin,
        Special = sadmin,
        /// <summary>
        /// 访问用户
        /// </summary>
        访问用户 = 7,
        ESchool_Exit_Result = 访问用户,
        // 采集人员为学生([User].UserType 3), 审核人员为教师(4)
        Collector = student,
        Auditor = teacher,
        bumenzhuanren = student,
        zongbuzhuanren = student,
        superadmin = sadmin,
        // 审核人员(教师, [User].UserType 4) 在数据查看、审核页中的名称
        Operator = teacher,
        二级院系用户 = teacher,
        CollegeAdmin = teacher,
    }

    /// <summary>
    /// [User].UserSate 在数据库中的值: 1 未激活, 2 激活, 3 冻结
    /// </summary>
    public enum UserState
    {
        未激活 = 1,
        激活 = 2,
        冻结 = 3,
    }
}
