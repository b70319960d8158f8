-- 数据库结构 (T-SQL). 由启动脚本在数据库文件不存在时执行, 之后执行 seed.sql.

create table [User] (
    UserID int identity(1,1) primary key,
    LoginName nvarchar(50) not null,
    LoginPassWord nvarchar(50),
    UserName nvarchar(50),
    UserNo nvarchar(50),
    TeamID int,
    UserType tinyint,          -- 1 管理员, 2 超级管理员, 3 学生, 4 教师, 5 访问用户
    UserSate tinyint,          -- 1 未激活, 2 激活, 3 冻结
    DepName nvarchar(50),
    ErJiYuanxi nvarchar(50),
    AuditLevel tinyint default 0,  -- 0 无审核权限, 1 一级审核, 2 二级审核
    IsAppoint bit default 0,
    Question nvarchar(100),
    Answer nvarchar(100),
    AppraiseSelf nvarchar(max),
    AppraiseDate datetime,
    DataBaseName nvarchar(50)
)
GO

create table 当前学校 (
    CurrentSchoolID nvarchar(20),
    CurrentYear nvarchar(10),
    ReadOnly nvarchar(10),
    Bulletin nvarchar(max),
    PrestopTime datetime
)
GO

-- 二级院系 (DA_TwoDepartemt)
create table DA_TwoDepartment (
    ID int identity(1,1) primary key,
    二级代码 nvarchar(50),
    二级院系 nvarchar(100)
)
GO

-- 人员基本情况信息表 (usermanagerinfo)
create table 人员基本情况信息表 (
    ID int identity(1,1) primary key,
    所属系部 nvarchar(100),
    教工号 nvarchar(50),
    姓名 nvarchar(50),
    性别 nvarchar(10),
    出生年月 nvarchar(50),
    民族 nvarchar(50),
    学历 nvarchar(50),
    学位 nvarchar(50),
    专业技术职务等级 nvarchar(50),
    专业技术职务名称 nvarchar(100),
    行政所属专业代码主要 nvarchar(50),
    行政所属专业名称主要 nvarchar(100),
    行政所属专业代码次要 nvarchar(50),
    行政所属专业名称次要 nvarchar(100),
    行政所属专业代码其他 nvarchar(50),
    行政所属专业名称其他 nvarchar(100)
)
GO

-- 基础管理 (DA_BaseManagerDA, DA_TwoDepartemtDA.getIDByBumenDaima) 所用的表和存储过程

-- 二级部门院系
create table 部门代码 (
    部门代码 nvarchar(50),
    部门名称 nvarchar(100)
)
GO

-- 专业; TwoDepartmentID 为 部门代码.部门代码
create table DA_DisciplineInfo (
    专业代码 nvarchar(50),
    专业名称 nvarchar(100),
    TwoDepartmentID nvarchar(50)
)
GO

-- 专业方向
create table DA_DisciplineAspect (
    专业方向代码 nvarchar(50),
    专业方向名称 nvarchar(100),
    所属专业代码 nvarchar(50),
    所属专业名称 nvarchar(100),
    TwoDepartmentID nvarchar(50),
    专业大类 nvarchar(50),
    专业小类 nvarchar(50),
    实训基地 nvarchar(500),
    备注 nvarchar(500)
)
GO

-- 课程
create table DA_LessionInfo (
    ID int identity(1,1) primary key,
    课程代码 nvarchar(50),
    课程名称 nvarchar(100),
    所属专业代码 nvarchar(50),
    所属专业名称 nvarchar(100),
    专业方向代码 nvarchar(50),
    专业方向名称 nvarchar(100),
    课程类型 nvarchar(50),
    课程属性 nvarchar(50),
    课程性质 nvarchar(50),
    授课年级 nvarchar(50)
)
GO

-- 班级学生; DisciplineAspect 为 DA_DisciplineAspect.专业方向代码
create table 班级代码 (
    班级代码 nvarchar(50),
    班级名称 nvarchar(100),
    学生学号 nvarchar(50),
    学生姓名 nvarchar(50),
    DisciplineAspect nvarchar(50)
)
GO

-- 实训基地; TwoDepartmentID 为 部门代码.部门代码
create table DA_BaseCode (
    基地编号 nvarchar(50),
    基地名称 nvarchar(200),
    TwoDepartmentID nvarchar(50)
)
GO

-- 数据表单
create table DA_FormInfo (
    ID int identity(1,1) primary key,
    表单名称 nvarchar(100),
    编号 nvarchar(50),
    软件显示表单名称 nvarchar(200),
    tablename nvarchar(200),
    SheelName nvarchar(100),
    RowStartIndex int,
    CellStartIndex int,
    CellCount int,
    RowStartIndex2 int,
    CellStartIndex2 int,
    表单类型 nvarchar(10),
    ExceRead nvarchar(10),
    ExcelImport nvarchar(10),
    ExcelImportUserID nvarchar(max),
    导入导出忽略列 nvarchar(max),
    导入导出忽略列2 nvarchar(max),
    orderasc int,
    orderno int,
    RoleDisplay nvarchar(20),
    Sign nvarchar(50),
    排序 nvarchar(200),
    toexamine0 nvarchar(10),
    toexamine1 nvarchar(10),
    toexamine2 nvarchar(10),
    toexamine3 nvarchar(10),
    toexamine4 nvarchar(10),
    表单说明 nvarchar(max),
    自定义脚本 nvarchar(max),
    读取基本数据 nvarchar(10)
)
GO

-- 数据表单的设置(采集员的数据填报页): CellCount2 导入导出的列数(自 CellStartIndex2 起); 行级管理 1 单行表单每个录入人一行, 0 全校一行;
-- OrderWidth、UserWidth 列表中 序号、录入人 列的宽度(px); 读取数据sql 为 读取基本数据 时执行的语句
alter table DA_FormInfo add CellCount2 int, 行级管理 nvarchar(10), OrderWidth nvarchar(10), UserWidth nvarchar(10), 读取数据sql nvarchar(max)
GO

-- 角色; 内容 为 DA_FormInfo.ID 的逗号列表
create table DA_Authority (
    角色 int identity(1,1) primary key,
    职务 nvarchar(1500),
    工作机构 nvarchar(550),
    内容 nvarchar(2500),
    父角色 int,
    角色职责描述 nvarchar(max)
)
GO

-- 用户角色; 教工编号 为 [User].UserID
create table DA_RoleConfig (
    教工编号 int,
    角色 int
)
GO

create procedure DIS_Manager2
    @DisNo nvarchar(50),
    @DisName nvarchar(100),
    @DepCode nvarchar(50)
as
begin
    insert into DA_DisciplineInfo (专业代码, 专业名称, TwoDepartmentID) values (@DisNo, @DisName, @DepCode)
end
GO

create procedure ASP_Manager
    @AspNo nvarchar(50),
    @AspName nvarchar(100),
    @DisNo nvarchar(50),
    @DisName nvarchar(100),
    @DepCode nvarchar(50),
    @BaseCode nvarchar(500),
    @Remark nvarchar(500)
as
begin
    insert into DA_DisciplineAspect (专业方向代码, 专业方向名称, 所属专业代码, 所属专业名称, TwoDepartmentID, 实训基地, 备注)
    values (@AspNo, @AspName, @DisNo, @DisName, @DepCode, @BaseCode, @Remark)
end
GO

create procedure LES_Manager
    @LesNo nvarchar(50),
    @LesName nvarchar(100),
    @DisNo nvarchar(50),
    @DisName nvarchar(100),
    @AspNo nvarchar(50),
    @AspName nvarchar(100),
    @SKNJ nvarchar(50),
    @KCLX nvarchar(50),
    @KCSX nvarchar(50),
    @KCXZ nvarchar(50)
as
begin
    insert into DA_LessionInfo (课程代码, 课程名称, 所属专业代码, 所属专业名称, 专业方向代码, 专业方向名称, 授课年级, 课程类型, 课程属性, 课程性质)
    values (@LesNo, @LesName, @DisNo, @DisName, @AspNo, @AspName, @SKNJ, @KCLX, @KCSX, @KCXZ)
    select @@IDENTITY as ID
end
GO

-- 教师用户: UserType 4 教师, UserSate 2 激活, AuditLevel 0 无审核权限
create procedure TEA_Manager
    @UserNo nvarchar(50),
    @UserName nvarchar(50),
    @LoginName nvarchar(50),
    @PassWord nvarchar(50)
as
begin
    insert into [User] (LoginName, LoginPassWord, UserName, UserNo, TeamID, UserType, UserSate, DepName, ErJiYuanxi, AuditLevel, IsAppoint)
    values (@LoginName, @PassWord, @UserName, @UserNo, 0, 4, 2, '', '', 0, 0)
    select @@IDENTITY as UserID
end
GO

create procedure ClassCode_Manager
    @ClassCode nvarchar(50),
    @ClassName nvarchar(100),
    @AspNo nvarchar(50),
    @StuNo nvarchar(50),
    @StuName nvarchar(50)
as
begin
    insert into 班级代码 (班级代码, 班级名称, DisciplineAspect, 学生学号, 学生姓名) values (@ClassCode, @ClassName, @AspNo, @StuNo, @StuName)
end
GO

create procedure DepCode_Manager
    @DepCode nvarchar(50),
    @DepName nvarchar(100)
as
begin
    insert into 部门代码 (部门代码, 部门名称) values (@DepCode, @DepName)
end
GO

create procedure BaseCode_Manager
    @BaseNo nvarchar(50),
    @BaseName nvarchar(200),
    @DepCode nvarchar(50)
as
begin
    insert into DA_BaseCode (基地编号, 基地名称, TwoDepartmentID) values (@BaseNo, @BaseName, @DepCode)
end
GO

-- 实训(课程、分组、提交、评分)、资料、公告、日志、导入导出、角色所用的表、视图和存储过程.
-- 列只取 010 (LANBEREX.DORTELOR.DA) 与 009 (BL) 的 SQL 所用的列.

-- 分组(班级)
create table Team (
    TeamID int identity(1,1) primary key,
    TeamName nvarchar(50)
)
GO

-- 教师所管的分组
create table TeamTeacher (
    TeacherID int,
    TeamID int,
    AssignDate datetime
)
GO

-- 实训; OperationLog, Content, Report, Performance 为各项成绩所占的比例
-- CourseState: 0 新建, 1 分组, 2 进行中, 3 已结束, 4 考核
create table Course (
    CourseID int identity(1,1) primary key,
    TeamID int,
    SceneID int,
    UserID int,
    TypesID int,
    CourseName nvarchar(50),
    OperationLog int,
    Content int,
    Report int,
    Performance int,
    StartDate datetime default getdate(),
    EndDate datetime,
    Section int,
    GroupMode bit,
    CourseState int,
    Groups int,
    Description nvarchar(max)
)
GO

-- 实训分组; RoleName: 企业, 受理员, 审核员
create table CourseGroup (
    CourseID int,
    UserID int,
    GroupNo int,
    RoleName nvarchar(20)
)
GO

-- 实训日志
create table CourseReport (
    ReportID int identity(1,1) primary key,
    CourseID int,
    ReportTitle nvarchar(200),
    ReportDate datetime,
    ReporttAim nvarchar(max),
    ReportContent nvarchar(max),
    UserID int,
    IsJudge bit,
    Score float,
    Comment nvarchar(max)
)
GO

-- 实训类型
create table Types (
    TypesID int identity(1,1) primary key,
    TypesName nvarchar(50),
    InOut nvarchar(50),
    SubTypesName nvarchar(50),
    Part nvarchar(50),
    TypesNameOrder int,
    SubTypesNameOrderNo int,
    FlashUrl nvarchar(200)
)
GO

-- 类型所含的表单; TableName 为表单数据表, 其行以 ID (= 数据ID) 区分
create table TypesForm (
    ID int identity(1,1) primary key,
    TypesID int,
    TableName nvarchar(100),
    FormName nvarchar(100),
    Url nvarchar(200),
    OrderNo int
)
GO

-- 场景; UserID = -1 为公共场景, DataID 为老师填的标准数据
create table Scene (
    ID int identity(1,1) primary key,
    Name nvarchar(100),
    Province nvarchar(50),
    City nvarchar(50),
    Describe nvarchar(max),
    TypesID int,
    UserID int,
    AddDate datetime,
    DataID nvarchar(50),
    Preapproval nvarchar(200)
)
GO

-- 场景试题
create table SceneQuestion (
    SceneQuestionID int identity(1,1) primary key,
    UserID int,
    SceneID int,
    AddDate datetime default getdate(),
    Question nvarchar(100),
    OptionA nvarchar(500),
    OptionB nvarchar(500),
    OptionC nvarchar(500),
    OptionD nvarchar(500),
    Answer nvarchar(10)
)
GO

-- 学生答题
create table SceneAnswer (
    UserID int,
    SceneQuestionID int,
    SceneID int,
    AnSwer nvarchar(50),
    CourseID int
)
GO

-- 表单提交记录; 表单数据ID, 受理ID, 审核ID 为表单数据表中的 ID
-- 状态: 老师提交, 企业已提交, 受理员已受理, 受理员驳回, 审核员已审核, 审核员驳回
create table SubmitRecord (
    提交记录ID int identity(1,1) primary key,
    提交人ID int,
    受理人ID int,
    审核人ID int,
    分类ID int,
    表名 nvarchar(100),
    表单数据ID nvarchar(50),
    提交日期 datetime,
    状态 nvarchar(20),
    课程ID int,
    情景ID int,
    受理ID nvarchar(50),
    审核ID nvarchar(50)
)
GO

-- 内容成绩; 学生行 CorpID 为空, 受理员与审核员行 CorpID 为学生
create table ContentScore (
    UserID int,
    CorpID int,
    ShouldSubmit int,
    FactSubmit int,
    SubmitScore float,
    ShouldFill int,
    FactFill int,
    FillScore float,
    FinalScore float,
    CourseID int
)
GO

-- 驳回通知; NoticeType: 0 受理员驳回, 1 审核员驳回
create table Notice (
    NoticeID int identity(1,1) primary key,
    提交记录ID int,
    CompanyName nvarchar(50),
    TypesName nvarchar(20),
    Terms nvarchar(50),
    Reason nvarchar(max),
    ReceiveYear int,
    ReceiveMonth int,
    ReceiveDay int,
    NoticeType bit
)
GO

-- 页面提示
create table Remind (
    Remind nvarchar(max),
    PageName nvarchar(100),
    HTMLCode nvarchar(max)
)
GO

-- 资料; Permission 0 公开, 1 仅本人; Author 为 [User].UserID
create table Resource (
    ResourceID int identity(1,1) primary key,
    Permission int,
    ResourseType int,
    ResourseTitle nvarchar(200),
    ResourseContent nvarchar(max),
    Attachment nvarchar(500),
    Author int
)
GO

-- 共享文件
create table ShareFiles (
    ID int identity(1,1) primary key,
    Title nvarchar(300),
    AttachName nvarchar(300),
    AttachType nvarchar(10),
    AttachPath nvarchar(400),
    FileSize nvarchar(100),
    CreatedDate datetime
)
GO

-- 公告
create table Bulletin (
    ID int identity(1,1) primary key,
    title nvarchar(max),
    Bulletin nvarchar(max),
    AddDate datetime
)
GO

-- 审核日志 (各列由代码以 VarChar(50) 写入)
create table ShenHeLog (
    TableName nvarchar(50),
    UserID nvarchar(50),
    DataID nvarchar(50),
    DateTime nvarchar(50),
    WriteID nvarchar(50)
)
GO

-- 系统日志
create table SysLog (
    Dates datetime,
    UserID int,
    Message nvarchar(max)
)
GO

-- 级联查询语句; sql 中的 @value / @userid 由代码替换
create table SearchData (
    id nvarchar(50),
    sql nvarchar(max)
)
GO

-- 表值统计语句
create table 表值统计 (
    表编号 nvarchar(50),
    统计sql nvarchar(max)
)
GO

-- 表单树; IDS 为 DA_FormInfo.ID 的逗号列表
create table FromTree (
    IDS nvarchar(max),
    BH nvarchar(50),
    FTabelName nvarchar(200)
)
GO

-- 网络报表导出的表; ImportType: 1 待导出, 0 已导出
create table ImportTotal (
    ID int identity(1,1) primary key,
    TableName nvarchar(100),
    ImportType int
)
GO

-- Excel 导出任务; ExcelType: 1 状态数据, 2 网络报表, 3 2019导出版
create table UserExcelPort (
    UserID int,
    FilePath nvarchar(500),
    ExcelType int,
    AddDate datetime
)
GO

-- 汇总报表; Sql 为报表语句 ([where] 由代码替换)
create table 汇总报表SQL (
    Sql nvarchar(max),
    报表名 nvarchar(100)
)
GO

-- 开设专业 (采集表单); 所属系部 为 DA_TwoDepartment.ID 或院系名称
create table 开设专业 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    所属系部 nvarchar(50)
)
GO

-- 当年专业变动情况所用的专业数 (数量)
create view View_专业设置数不含方向 as
select count(1) as 数量 from 开设专业
GO

create view View_招生专业数不含方向 as
select count(1) as 数量 from 开设专业
GO

create view View_新增专业不含方向 as
select count(1) as 数量 from 开设专业
GO

create view View_停招专业不含方向 as
select count(1) as 数量 from 开设专业
GO

-- 学生操作日志
create table StudentLog (
    CourseID int,
    UserID int,
    OperateName nvarchar(200),
    RoleName nvarchar(50)
)
GO

-- 教师所管的分组; @TeacherID = -1 为全部分组
create procedure proc_TeamList
    @TeacherID int
as
begin
    if @TeacherID = -1
        select TeamID, TeamName from Team order by TeamID
    else
        select TeamID, TeamName from Team
        where TeamID in (select TeamID from TeamTeacher where TeacherID = @TeacherID)
        order by TeamID
end
GO

-- 分页: 返回 @QueryScript 第 @Page 页 (从 1 起, 每页 @RecordPerPage 行, 按 @OrderBy 排序) 的行,
-- @RecordCount 返回总行数
create procedure P_COM_QUERYBYROWID
    @QueryScript nvarchar(max),
    @RecordCount int output,
    @Page int,
    @RecordPerPage int,
    @OrderBy nvarchar(max)
as
begin
    declare @sql nvarchar(max)
    declare @order nvarchar(max)
    declare @first int
    declare @last int
    set @sql = 'select @n = count(1) from (' + @QueryScript + ') T'
    exec sp_executesql @sql, N'@n int output', @n = @RecordCount output
    set @order = isnull(@OrderBy, '')
    if ltrim(rtrim(@order)) = ''
        set @order = '(select 0)'
    if @Page is null or @Page < 1
        set @Page = 1
    if @RecordPerPage is null or @RecordPerPage < 1
        set @RecordPerPage = @RecordCount
    set @first = (@Page - 1) * @RecordPerPage + 1
    set @last = @Page * @RecordPerPage
    set @sql = 'select * from (select ROW_NUMBER() OVER (order by ' + @order + ') as RowNumber, T.* from ('
        + @QueryScript + ') T) TT where TT.RowNumber between '
        + convert(varchar(20), @first) + ' and ' + convert(varchar(20), @last) + ' order by TT.RowNumber'
    exec (@sql)
end
GO

-- 初始化数据: @okOrCancel = 1 时清除各采集表单的数据、审核日志、Excel 导出任务和实训记录
-- (用户、学校、表单设置、基础代码、角色、类型、场景、资料和日志保留)
create procedure proc_InitData
    @okOrCancel int
as
begin
    declare @ID int
    declare @Name nvarchar(200)
    if @okOrCancel = 1
    begin
        set @ID = 0
        while exists (select 1 from DA_FormInfo where ID > @ID)
        begin
            select top 1 @ID = ID, @Name = 表单名称 from DA_FormInfo where ID > @ID order by ID
            if exists (select 1 from sysobjects where name = @Name and xtype = 'U')
                exec ('delete from [' + replace(@Name, ']', ']]') + ']')
        end
        delete from ShenHeLog
        delete from UserExcelPort
        delete from ContentScore
        delete from Notice
        delete from SubmitRecord
        delete from SceneAnswer
        delete from StudentLog
        delete from CourseReport
        delete from CourseGroup
        delete from Course
    end
end
GO

-- 学生成绩: 学生所在分组的每个实训一行; @QueryString 为附加条件 (带 where), 可用下列各列
-- ContentScore: 内容成绩 (ContentScore.FinalScore 的平均 x 100); ReportScore: 日志成绩 (CourseReport.Score 的平均);
-- AnswerScore: 答题成绩 (答对题数 x 100 / 场景题数); LogCount: 操作日志条数;
-- TotalScore = (ContentScore x Content + ReportScore x Report + AnswerScore x Performance) / 100
create procedure P_Performance
    @UserID int,
    @QueryString nvarchar(max)
as
begin
    declare @sql nvarchar(max)
    set @sql = 'select * from (select P.*, (P.ContentScore * isnull(P.Content, 0) + P.ReportScore * isnull(P.Report, 0) + P.AnswerScore * isnull(P.Performance, 0)) / 100 as TotalScore from ('
        + 'select U.UserID, U.UserName, U.UserNo, C.TeamID, (select T.TeamName from Team T where T.TeamID = C.TeamID) as TeamName, '
        + 'C.CourseID, C.CourseName, C.CourseState, C.StartDate, C.EndDate, C.OperationLog, C.Content, C.Report, C.Performance, '
        + '(select count(1) from StudentLog L where L.CourseID = C.CourseID and L.UserID = U.UserID) as LogCount, '
        + 'isnull((select avg(S.FinalScore) from ContentScore S where S.CourseID = C.CourseID and S.UserID = U.UserID and S.CorpID is null), 0) * 100 as ContentScore, '
        + 'isnull((select avg(R.Score) from CourseReport R where R.CourseID = C.CourseID and R.UserID = U.UserID), 0) as ReportScore, '
        + 'isnull((select count(1) from SceneAnswer A, SceneQuestion Q where A.SceneQuestionID = Q.SceneQuestionID and A.AnSwer = Q.Answer and A.UserID = U.UserID and A.CourseID = C.CourseID) * 100.0 '
        + '/ nullif((select count(1) from SceneQuestion Q2 where Q2.SceneID = C.SceneID), 0), 0) as AnswerScore '
        + 'from Course C, [User] U where U.TeamID = C.TeamID and U.UserID = ' + convert(varchar(20), @UserID)
        + ') P) PP ' + isnull(@QueryString, '')
    exec (@sql)
end
GO

-- 学生成绩列表: 教师所管分组 (@teacherID <= 0 为全部) 中, 分组 @teamID、实训 @curseID (<= 0 为全部) 的每个学生每个实训一行;
-- 各列同 P_Performance
create procedure GetPerformanceList
    @teacherID int,
    @teamID int,
    @curseID int
as
begin
    select P.*, (P.ContentScore * isnull(P.Content, 0) + P.ReportScore * isnull(P.Report, 0) + P.AnswerScore * isnull(P.Performance, 0)) / 100 as TotalScore
    from (
        select U.UserID, U.UserName, U.UserNo, C.TeamID, (select T.TeamName from Team T where T.TeamID = C.TeamID) as TeamName,
            C.CourseID, C.CourseName, C.CourseState, C.StartDate, C.EndDate, C.OperationLog, C.Content, C.Report, C.Performance,
            (select count(1) from StudentLog L where L.CourseID = C.CourseID and L.UserID = U.UserID) as LogCount,
            isnull((select avg(S.FinalScore) from ContentScore S where S.CourseID = C.CourseID and S.UserID = U.UserID and S.CorpID is null), 0) * 100 as ContentScore,
            isnull((select avg(R.Score) from CourseReport R where R.CourseID = C.CourseID and R.UserID = U.UserID), 0) as ReportScore,
            isnull((select count(1) from SceneAnswer A, SceneQuestion Q where A.SceneQuestionID = Q.SceneQuestionID and A.AnSwer = Q.Answer and A.UserID = U.UserID and A.CourseID = C.CourseID) * 100.0
                / nullif((select count(1) from SceneQuestion Q2 where Q2.SceneID = C.SceneID), 0), 0) as AnswerScore
        from Course C, [User] U
        where U.TeamID = C.TeamID
            and (@teacherID <= 0 or C.TeamID in (select TeamID from TeamTeacher where TeacherID = @teacherID))
            and (@teamID <= 0 or C.TeamID = @teamID)
            and (@curseID <= 0 or C.CourseID = @curseID)
    ) P
    order by P.TeamID, P.CourseID, P.UserNo
end
GO

-- 教师给日志打分
create procedure P_CourseReport_UpdateScore
    @Score float,
    @Comment nvarchar(max),
    @ReportID int
as
begin
    update CourseReport set Score = @Score, Comment = @Comment, IsJudge = 1 where ReportID = @ReportID
end
GO

-- 提交记录所属类型 @TypesID 的每个表单一个结果集 (按 TypesForm.ID 排列): 表中 ID 为 @DataID 的行
create procedure P_SubmitRecord_Forms
    @TypesID int,
    @DataID nvarchar(50)
as
begin
    declare @FormID int
    declare @TableName nvarchar(100)
    set @DataID = isnull(@DataID, '')
    set @FormID = 0
    while exists (select 1 from TypesForm where TypesID = @TypesID and ID > @FormID)
    begin
        select top 1 @FormID = ID, @TableName = TableName from TypesForm where TypesID = @TypesID and ID > @FormID order by ID
        exec ('select * from [' + @TableName + '] where ID = ''' + replace(@DataID, '''', '''''') + '''')
    end
end
GO

-- 提交记录的各表单数据: 老师的标准数据 (场景的 DataID)
create procedure P_SubmitRecord_TEACHER
    @SubmitRecordID int
as
begin
    declare @TypesID int
    declare @DataID nvarchar(50)
    select @TypesID = 分类ID, @DataID = (select DataID from Scene where ID = 情景ID) from SubmitRecord where 提交记录ID = @SubmitRecordID
    exec P_SubmitRecord_Forms @TypesID, @DataID
end
GO

-- 同上: 企业 (学生) 提交的数据 (表单数据ID)
create procedure P_SubmitRecord_Corp
    @SubmitRecordID int
as
begin
    declare @TypesID int
    declare @DataID nvarchar(50)
    select @TypesID = 分类ID, @DataID = 表单数据ID from SubmitRecord where 提交记录ID = @SubmitRecordID
    exec P_SubmitRecord_Forms @TypesID, @DataID
end
GO

-- 同上: 审核员的审核数据 (审核ID)
create procedure P_SubmitRecord_Audit
    @SubmitRecordID int
as
begin
    declare @TypesID int
    declare @DataID nvarchar(50)
    select @TypesID = 分类ID, @DataID = 审核ID from SubmitRecord where 提交记录ID = @SubmitRecordID
    exec P_SubmitRecord_Forms @TypesID, @DataID
end
GO

-- 同上: 受理员的受理数据 (受理ID)
create procedure P_SubmitRecord_Accept
    @SubmitRecordID int
as
begin
    declare @TypesID int
    declare @DataID nvarchar(50)
    select @TypesID = 分类ID, @DataID = 受理ID from SubmitRecord where 提交记录ID = @SubmitRecordID
    exec P_SubmitRecord_Forms @TypesID, @DataID
end
GO

-- 记录学生操作
create procedure P_StudentLog_ADD
    @CourseID int,
    @UserID int,
    @OperateName nvarchar(200),
    @RoleName nvarchar(50)
as
begin
    insert into StudentLog (CourseID, UserID, OperateName, RoleName) values (@CourseID, @UserID, @OperateName, @RoleName)
end
GO

-- 实训的内容成绩: 学生、受理员、审核员各一行, CourseScore 为其 FinalScore 的平均
create procedure p_ContentScore_CourseScore
    @CourseID int,
    @UserID int,
    @AcceptID int,
    @AuditID int
as
begin
    select UserID, CorpID, CourseID, count(1) as Records, avg(FinalScore) as CourseScore
    from ContentScore
    where CourseID = @CourseID and UserID in (@UserID, @AcceptID, @AuditID)
    group by UserID, CorpID, CourseID
end
GO

-- 学生在场景中的答题成绩: 题数、答对题数、Score = 答对题数 x 100 / 题数
create procedure P_SceneAnswer_GetScore
    @UserID int,
    @CourseID int,
    @SceneID int
as
begin
    declare @Total int
    declare @Right int
    select @Total = count(1) from SceneQuestion where SceneID = @SceneID
    select @Right = count(1) from SceneAnswer A, SceneQuestion Q
    where A.SceneQuestionID = Q.SceneQuestionID and A.AnSwer = Q.Answer
        and A.UserID = @UserID and A.CourseID = @CourseID and A.SceneID = @SceneID
    select @UserID as UserID, @CourseID as CourseID, @SceneID as SceneID, @Total as QuestionCount, @Right as RightCount,
        case when @Total = 0 then 0 else @Right * 100.0 / @Total end as Score
end
GO

-- 下拉选项; Value 为存入的值, Keys 为显示的文字. Types 为 表单名称+列名 或 列名 时, 该列在表单中为下拉框
create table 下拉选择数据 (
    ID int identity(1,1) primary key,
    Types nvarchar(100),
    Keys nvarchar(200),
    Value nvarchar(200),
    OrderNo int
)
GO

-- 专业库 (2015版专业目录)
create table [2015_专业库表] (
    ID int identity(1,1) primary key,
    专业大类代码 nvarchar(50),
    专业大类名称 nvarchar(100),
    专业小类代码 nvarchar(50),
    专业小类名称 nvarchar(100),
    专业代码 nvarchar(50),
    专业名称 nvarchar(100)
)
GO

-- 数据表单: 在校生信息表 (TemplateDA.getMQZXS 数其中 学籍状态='在读' 的行). 序号 为行的主键
create table 在校生信息表 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(100),
    角色 nvarchar(50),
    年级 nvarchar(20),
    学制 nvarchar(20),
    学籍状态 nvarchar(20)
)
GO

-- 版本记录 (TemplateDA.getversion: 登录页、版本页)
create table 版本记录 (
    ID int identity(1,1) primary key,
    version nvarchar(20),
    webversion nvarchar(20),
    更新内容 nvarchar(max),
    更新日期 datetime default getdate()
)
GO

-- 表单中与下拉选择数据不相符的选项, 由 [Proc_所有下拉列表数据校验] 生成
create table 所有下拉列表数据校验 (
    init int identity(1,1) primary key,
    表名 nvarchar(100),
    列名 nvarchar(100),
    序号 int,
    值 nvarchar(200)
)
GO

-- 校验所有表单的下拉列表数据: 列在下拉选择数据中有选项(Types 为 列名 或 表名+列名)而值不在其中的, 记入 所有下拉列表数据校验
create procedure [Proc_所有下拉列表数据校验]
as
begin
    declare @id int, @colid int, @table nvarchar(100), @column nvarchar(100), @types nvarchar(300), @sql nvarchar(max)
    delete from 所有下拉列表数据校验
    set @id = 0
    while exists (select 1 from DA_FormInfo where ID > @id)
    begin
        select top 1 @id = ID, @table = 表单名称 from DA_FormInfo where ID > @id order by ID
        set @colid = 0
        while exists (select 1 from syscolumns where id = object_id(@table) and colid > @colid)
        begin
            select top 1 @colid = colid, @column = name from syscolumns where id = object_id(@table) and colid > @colid order by colid
            set @types = '''' + replace(@column, '''', '''''') + ''',''' + replace(@table + @column, '''', '''''') + ''''
            if exists (select 1 from 下拉选择数据 where Types = @column or Types = @table + @column)
            begin
                set @sql = 'insert into 所有下拉列表数据校验 (表名, 列名, 序号, 值) select ''' + @table + ''', ''' + @column + ''', 序号, [' + @column + '] from [' + @table + '] where isnull([' + @column + '], '''') <> '''' and [' + @column + '] not in (select Value from 下拉选择数据 where Types in (' + @types + '))'
                exec (@sql)
            end
        end
    end
end
GO

-- 数据清理 (数据管理页): 删除各采集表单 (DA_FormInfo 中登记的表) 中已填报的数据; 用户、表单设置和基础代码保留
create procedure clearDataTable
as
begin
    declare @ID int
    declare @Name nvarchar(200)
    set @ID = 0
    while exists (select 1 from DA_FormInfo where ID > @ID)
    begin
        select top 1 @ID = ID, @Name = 表单名称 from DA_FormInfo where ID > @ID order by ID
        if exists (select 1 from sysobjects where name = @Name and xtype = 'U')
            exec ('delete from [' + replace(@Name, ']', ']]') + ']')
    end
end
GO

-- 一键计算 (数据管理页): 依次执行 表值统计 中各表的统计sql
create procedure [一键计算]
as
begin
    declare @No nvarchar(50)
    declare @sql nvarchar(max)
    set @No = ''
    while exists (select 1 from 表值统计 where 表编号 > @No)
    begin
        select top 1 @No = 表编号, @sql = 统计sql from 表值统计 where 表编号 > @No order by 表编号
        if isnull(@sql, '') <> ''
            exec (@sql)
    end
end
GO

-- 应届毕业生就业情况 (数据管理页打开时执行): 第一次提交未给出其计算, 此处不做任何事
create procedure [Proc_应届毕业生就业情况]
as
begin
    return
end
GO

-- 采集时间段 (DB_DateTime: 时间段列表、修改起止时间; StringHelper 按它检查日期): sign 1 年月日, 2 年月, 3 年
create table DB_DateTime (
    ID int identity(1,1) primary key,
    sign nvarchar(10),
    名称 nvarchar(50),
    statrtime nvarchar(50),
    endtime nvarchar(50)
)
GO

-- 数据表单 学校概况 (单行: 表单类型 0; 全校一行). 各数据表单有公共列 序号(行的主键)、学校代码、学年、录入人(用户ID)、二级院系;
-- 不可空的列在 Excel 导入时不能为空
create table 学校概况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    学校名称 nvarchar(100) not null,
    举办者类型 nvarchar(50),
    建校年份 nvarchar(10)
)
GO

-- 学校概况 导入时出错的行; Yanzheng 为错误
create table 学校概况_Lin (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    学校名称 nvarchar(100),
    举办者类型 nvarchar(50),
    建校年份 nvarchar(10),
    Yanzheng nvarchar(max)
)
GO

-- 数据表单 培训项目 (多行: 表单类型 1); 列表的统计行对数值列 培训人数 求和
create table 培训项目 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    项目名称 nvarchar(100) not null,
    培训类型 nvarchar(50),
    培训人数 int,
    负责人 nvarchar(50)
)
GO

-- 培训项目 导入时出错的行; Yanzheng 为错误
create table 培训项目_Lin (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    项目名称 nvarchar(100),
    培训类型 nvarchar(50),
    培训人数 nvarchar(50),
    负责人 nvarchar(50),
    Yanzheng nvarchar(max)
)
GO
