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

-- 导出页 (/ExportExcel.aspx) 每次打开时执行: 刷新表单 复转军人及退役士兵情况 的统计; 本库的数据表单中没有该表单, 无事可做
create procedure proc_update_复转军人及退役士兵情况
as
begin
    return 0
end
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

-- 可复制添加的表单 (forbid_DA): 数据查看页 (/teacher/Data_LookFor.aspx) 只对 forbidName 中的表单显示 复制添加
create table forbid (
    ID int identity(1,1) primary key,
    forbidName nvarchar(200),
    enjoyName nvarchar(200)
)
GO

-- 数据表单的审核列 (数据查看页的审核与数据填报情况页的审核开关写入): 审核人 审核人员姓名, 审核状态 未审核/已审核,
-- 审核类型 一级审核/二级审核/管理员审核 (为空时未审核)
alter table 学校概况 add 审核人 nvarchar(50), 审核状态 nvarchar(50), 审核类型 nvarchar(50)
GO

alter table 培训项目 add 审核人 nvarchar(50), 审核状态 nvarchar(50), 审核类型 nvarchar(50)
GO

-- 统计分析 (/teacher/anlifxi.aspx: 存储过程 P_Count0..P_Count12 与视图) 和数据检测页 (/teacher/relationaldata.aspx,
-- coursesettingtable.aspx, nolessioncheck.aspx, notbaseinfo.aspx, /jiance1.aspx) 所读的采集表单. 每个表单有公共列 序号(行的主键)、
-- 学校代码、学年、录入人、二级院系; 统计只取当前学校 (当前学校.CurrentSchoolID) 当前学年 (CurrentYear) 的行.
-- 是否类的列填 是/否. 这些表未登记为数据表单 (DA_FormInfo), 没有 _Lin 表和导入模板.

-- 开设专业: 专业的招生与变动、重点与特色专业 (P_Count3, P_Count10, P_Count12)
alter table 开设专业 add 专业代码 nvarchar(50), 专业名称 nvarchar(100), 专业方向代码 nvarchar(50), 专业方向名称 nvarchar(100),
    是否招生 nvarchar(10), 是否新增 nvarchar(10), 是否停招 nvarchar(10), 是否撤销 nvarchar(10),
    计划招生数 int, 实际录取数 int, 实际报到数 int, 重点专业 nvarchar(20), 特色专业 nvarchar(20)
GO

-- 在校生信息表: 学习形式 全日制/非全日制, 层次 高职/中职, 入学起点 高中起点/中职起点/其他 (View_在校生数)
alter table 在校生信息表 add 学习形式 nvarchar(20), 层次 nvarchar(20), 入学起点 nvarchar(20)
GO

-- 学校的评估情况 (P_Count0)
create table 评估情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    第一轮评估时间 nvarchar(50),
    第一轮评估结论 nvarchar(100),
    第二轮评估时间 nvarchar(50),
    第二轮评估结论 nvarchar(100),
    未接受评估 nvarchar(50)
)
GO

-- 教师 (P_Count0, P_Count1, P_Count5, P_Count11): 专业技术职务等级 正高级/副高级/中级/初级; 学历 博士研究生/硕士研究生/大学/专科/专科以下;
-- 学位 博士/硕士/学士; 出生年月 如 1980-05; 教学名师 国家级/省级
create table 校内专任教师基本情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    教工号 nvarchar(50),
    姓名 nvarchar(50),
    性别 nvarchar(10),
    出生年月 nvarchar(20),
    民族 nvarchar(50),
    学历 nvarchar(50),
    学位 nvarchar(50),
    专业技术职务等级 nvarchar(50),
    双师素质 nvarchar(10),
    专业教师 nvarchar(10),
    教学名师 nvarchar(20)
)
GO

create table 校内兼课人员基本情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    教工号 nvarchar(50),
    姓名 nvarchar(50),
    性别 nvarchar(10),
    出生年月 nvarchar(20),
    民族 nvarchar(50),
    学历 nvarchar(50),
    学位 nvarchar(50),
    专业技术职务等级 nvarchar(50)
)
GO

create table 校外兼职教师基本情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    姓名 nvarchar(50),
    性别 nvarchar(10),
    出生年月 nvarchar(20),
    专业技术职务等级 nvarchar(50)
)
GO

create table 校外兼课教师基本情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    姓名 nvarchar(50),
    性别 nvarchar(10),
    出生年月 nvarchar(20),
    专业技术职务等级 nvarchar(50)
)
GO

-- 各类教师的授课 (P_Count5, P_Count12, View_nolessioncheck): 课程类型 A类（纯理论课）/B类（理论+实践课）/C类（纯实践课）,
-- 课程属性 公共基础课/专业基础课/专业课 (下拉选择数据 开课设置课程类型、课程属性类别); 教学工作量 为学年的学时, 周学时 为每周的学时
create table 校内专任教师授课情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    教工号 nvarchar(50),
    姓名 nvarchar(50),
    课程代码 nvarchar(50),
    课程名称 nvarchar(100),
    课程类型 nvarchar(50),
    课程属性 nvarchar(50),
    授课年级 nvarchar(50),
    教学工作量 int,
    周学时 int
)
GO

create table 校内兼课人员授课情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    教工号 nvarchar(50),
    姓名 nvarchar(50),
    课程代码 nvarchar(50),
    课程名称 nvarchar(100),
    课程类型 nvarchar(50),
    课程属性 nvarchar(50),
    授课年级 nvarchar(50),
    教学工作量 int,
    周学时 int
)
GO

create table 校外兼职教师授课情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    姓名 nvarchar(50),
    课程代码 nvarchar(50),
    课程名称 nvarchar(100),
    课程类型 nvarchar(50),
    课程属性 nvarchar(50),
    授课年级 nvarchar(50),
    教学工作量 int,
    周学时 int
)
GO

create table 校外兼课教师授课情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    姓名 nvarchar(50),
    课程代码 nvarchar(50),
    课程名称 nvarchar(100),
    课程类型 nvarchar(50),
    课程属性 nvarchar(50),
    授课年级 nvarchar(50),
    教学工作量 int,
    周学时 int
)
GO

-- 课程设置: 各专业(方向)开设的课程 (P_Count7, P_Count11, P_Count12, 课程设置_ 视图, View_coursesettingtable); 精品课程 国家级/省级
create table 课程设置 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    专业代码 nvarchar(50),
    专业名称 nvarchar(100),
    专业方向代码 nvarchar(50),
    专业方向名称 nvarchar(100),
    课程代码 nvarchar(50),
    课程名称 nvarchar(100),
    课程类型 nvarchar(50),
    课程属性 nvarchar(50),
    课程性质 nvarchar(50),
    授课年级 nvarchar(50),
    课时数 int,
    课证融通 nvarchar(10),
    校企合作开发 nvarchar(10),
    精品课程 nvarchar(20)
)
GO

-- 基本办学条件 (P_Count1, P_Count4, P_Count11): 面积 平方米, 设备值 万元, 数字资源量 GB
create table 基本办学条件 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    占地面积 decimal(18,2),
    学校产权校舍建筑面积 decimal(18,2),
    非学校产权建筑面积 decimal(18,2),
    教学行政用房面积 decimal(18,2),
    普通教室面积 decimal(18,2),
    图书馆面积 decimal(18,2),
    实践场所面积 decimal(18,2),
    专用科研用房面积 decimal(18,2),
    体育馆面积 decimal(18,2),
    会堂面积 decimal(18,2),
    宿舍面积 decimal(18,2),
    教学科研仪器设备值 decimal(18,2),
    当年新增教学科研仪器设备值 decimal(18,2),
    图书总数 int,
    当年进书量 int,
    计算机数 int,
    公共机房计算机数 int,
    专业机房计算机数 int,
    教学用计算机数 int,
    教学用平板电脑数 int,
    网络多媒体教室数 int,
    数字资源量 decimal(18,2),
    电子图书数 decimal(18,2),
    校内实践教学工位数 int
)
GO

-- 经费 (P_Count2, P_Count11, View_Relational_Jingfei): 万元
create table 经费收入基本信息 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    学费收入 decimal(18,2),
    财政经常性补助收入 decimal(18,2),
    中央地方财政专项投入 decimal(18,2),
    社会捐赠金额 decimal(18,2),
    其他收入 decimal(18,2),
    政府购买服务到款额 decimal(18,2)
)
GO

-- 日常教学经费 为 实验实训耗材、实习专项、聘请兼职教师费用、体育维持费、其他日常教学经费 之和
create table 经费支出基本信息 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    征地 decimal(18,2),
    基础设施建设 decimal(18,2),
    设备采购 decimal(18,2),
    教学改革及研究 decimal(18,2),
    师资建设 decimal(18,2),
    图书购置费 decimal(18,2),
    实验实训耗材 decimal(18,2),
    实习专项 decimal(18,2),
    聘请兼职教师费用 decimal(18,2),
    体育维持费 decimal(18,2),
    其他日常教学经费 decimal(18,2),
    其他支出 decimal(18,2)
)
GO

-- 学生获奖 (P_Count3): 获奖级别 国家级/省部级/地市级, 获奖类别 技能大赛/科技文化作品
create table 学生获奖情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    赛项名称 nvarchar(200),
    获奖级别 nvarchar(20),
    获奖类别 nvarchar(20)
)
GO

-- 学校领导班子 (P_Count4)
create table 学校领导 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    姓名 nvarchar(50),
    职务 nvarchar(50),
    走访实习点数 int,
    听课次数 int,
    参与评教 nvarchar(10)
)
GO

-- 专职学生管理人员 (P_Count4): 岗位 如 政治辅导员
create table 专职学生管理人员基本情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    姓名 nvarchar(50),
    岗位 nvarchar(50),
    学历 nvarchar(50)
)
GO

-- 奖助学金 (P_Count4): 资助金额 元
create table 奖助学情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    项目名称 nvarchar(200),
    资助人数 int,
    资助金额 decimal(18,2)
)
GO

-- 毕业生 (P_Count7, P_Count10, P_Count11, P_Count12); 招生类型 普通高中生/三校生/3加2/五年制高职/基于高考的知识加技能招生/基于高考直接招生/
-- 对口招生/单独考试招生/综合评价招生/中高职贯通的招生/技能拔尖人才免试招生/其他; 年底就业 为当年12月31日是否就业;
-- 用人单位满意度 满意/一般满意/不满意; 证书等级 初级/中级/高级/技师/高级技师
create table 应届毕业生信息表 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    学号 nvarchar(50),
    姓名 nvarchar(50),
    专业代码 nvarchar(50),
    招生类型 nvarchar(50),
    是否就业 nvarchar(10),
    年底就业 nvarchar(10),
    用人单位满意度 nvarchar(20),
    职业资格证书 nvarchar(10),
    证书名称 nvarchar(100),
    证书等级 nvarchar(20),
    顶岗实习单位录用 nvarchar(10)
)
GO

-- 新生报考本校的原因 (人数) (P_Count10)
create table 学生报考本校原因 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    专业爱好 int,
    就业优势 int,
    技能培养 int,
    地理位置 int,
    他人推荐 int,
    其他 int
)
GO

-- (P_Count10)
create table 复转军人及退役士兵情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    学校当年招生总数 int,
    当年复转军人招生数 int,
    当年退役士兵招生数 int,
    学校当年在校生总数 int,
    在校生中的复转军人数 int,
    在校生中的退役士兵数 int,
    学校当年社会培训总数 int,
    社会培训中的复转军人 int,
    社会培训中的退役士兵 int
)
GO

-- (P_Count10)
create table 在校学生的地区与户口所在地及民族等情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    在校生总数 int,
    外省学生数 int,
    西部地区学生数 int,
    农村学生数 int,
    贫困地区学生数 int,
    少数民族学生数 int,
    国际学生数 int,
    境外学生数 int
)
GO

-- (P_Count10)
create table 职业技能鉴定机构 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    机构名称 nvarchar(200),
    社会鉴定人数 int
)
GO

-- (P_Count10): 捐赠金额 万元
create table 社会捐赠情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    捐赠单位 nvarchar(200),
    捐赠金额 decimal(18,2)
)
GO

-- 合作企业 (P_Count7, P_Count11): 合作专业代码 为 开设专业.专业代码; 技术服务收入、提供设备值 万元
create table 校企合作 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    企业名称 nvarchar(200),
    合作专业代码 nvarchar(50),
    订单培养人数 int,
    共同开发教材数 int,
    技术服务收入 decimal(18,2),
    培训员工数 int,
    提供设备值 decimal(18,2)
)
GO

-- 专职教学管理人员 (P_Count8): 岗位 如 督导; 周工作时间 小时
create table 专职教学管理人员基本情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    姓名 nvarchar(50),
    学历 nvarchar(50),
    岗位 nvarchar(50),
    周工作时间 decimal(18,2)
)
GO

-- 评教 (P_Count8): 各评教主体应参评与实际参评的人数, 被评的教师数
create table 评教情况 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    社会应参评人数 int,
    社会参评人数 int,
    同行应参评人数 int,
    同行参评人数 int,
    学生应参评人数 int,
    学生参评人数 int,
    被评教师数 int
)
GO

-- (P_Count8)
create table 教学与学生管理文件 (
    序号 int identity(1,1) primary key,
    学校代码 nvarchar(20),
    学年 nvarchar(10),
    录入人 nvarchar(50),
    二级院系 nvarchar(50),
    文件名称 nvarchar(200),
    发布部门 nvarchar(100)
)
GO

-- 当前学校、学年在读 (学籍状态 在读) 的学生数: 全日制、全日制高职 (层次 高职) 及其入学起点; 折合在校生数 中非全日制学生按 0.3 人计
create view View_在校生数 as
select count(1) as 在校生总数,
    count(case when 学习形式 = N'全日制' then 1 end) as 全日制在校生数,
    count(case when 学习形式 = N'全日制' and 层次 = N'高职' then 1 end) as 全日制高职在校生数,
    count(case when 学习形式 = N'全日制' and 层次 = N'高职' and 入学起点 = N'高中起点' then 1 end) as 高中起点人数,
    count(case when 学习形式 = N'全日制' and 层次 = N'高职' and 入学起点 = N'中职起点' then 1 end) as 中职起点人数,
    isnull(sum(case when 学习形式 = N'全日制' then 1.0 else 0.3 end), 0) as 折合在校生数
from 在校生信息表
where 学籍状态 = N'在读' and 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
GO

-- 当前学校、学年的各类教师: 类别 611 校内专任教师, 621 校内兼课人员, 631 校外兼职教师, 641 校外兼课教师; 年龄 为学年减出生年份
create view View_教师 as
select '611' as 类别, 教工号, 姓名, 性别, case when len(出生年月) >= 4 then convert(int, 学年) - convert(int, substring(出生年月, 1, 4)) end as 年龄,
    民族, 学历, 学位, 专业技术职务等级, 双师素质, 专业教师, 教学名师
from 校内专任教师基本情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
union all
select '621', 教工号, 姓名, 性别, case when len(出生年月) >= 4 then convert(int, 学年) - convert(int, substring(出生年月, 1, 4)) end,
    民族, 学历, 学位, 专业技术职务等级, '', '', ''
from 校内兼课人员基本情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
union all
select '631', '', 姓名, 性别, case when len(出生年月) >= 4 then convert(int, 学年) - convert(int, substring(出生年月, 1, 4)) end,
    '', '', '', 专业技术职务等级, '', '', ''
from 校外兼职教师基本情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
union all
select '641', '', 姓名, 性别, case when len(出生年月) >= 4 then convert(int, 学年) - convert(int, substring(出生年月, 1, 4)) end,
    '', '', '', 专业技术职务等级, '', '', ''
from 校外兼课教师基本情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
GO

-- 当前学校、学年各类教师的授课 (类别同 View_教师)
create view View_授课 as
select '611' as 类别, 课程代码, 课程类型, 课程属性, 教学工作量, 周学时 from 校内专任教师授课情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
union all
select '621', 课程代码, 课程类型, 课程属性, 教学工作量, 周学时 from 校内兼课人员授课情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
union all
select '631', 课程代码, 课程类型, 课程属性, 教学工作量, 周学时 from 校外兼职教师授课情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
union all
select '641', 课程代码, 课程类型, 课程属性, 教学工作量, 周学时 from 校外兼课教师授课情况 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
GO

-- 学校概况 (anlifxi 第1部分): 机构 (部门代码)、教职工 (人员基本情况信息表) 与其中的专任教师、在校生、评估情况
create procedure P_Count0
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select 机构设置数, 教职工总人数, 教职工专任教师人数,
        isnull(round(教职工专任教师人数 * 100.0 / nullif(教职工总人数, 0), 2), 0) as 教职工专任教师比例,
        教职工总人数 - 教职工专任教师人数 as 教职工其他人数,
        isnull(round((教职工总人数 - 教职工专任教师人数) * 100.0 / nullif(教职工总人数, 0), 2), 0) as 教职工其他比例,
        S.折合在校生数, S.全日制在校生数, S.全日制高职在校生数,
        S.高中起点人数 as 学生情况其中高中起点人数,
        isnull(round(S.高中起点人数 * 100.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 学生情况其中高中起点比例,
        S.中职起点人数 as 学生情况其中中职起点人数,
        isnull(round(S.中职起点人数 * 100.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 学生情况其中中职起点比例,
        S.全日制高职在校生数 - S.高中起点人数 - S.中职起点人数 as 学生情况其中其他人数,
        isnull(round((S.全日制高职在校生数 - S.高中起点人数 - S.中职起点人数) * 100.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 学生情况其中其他起点比例,
        E.第一轮评估时间, E.第一轮评估结论, E.第二轮评估时间, E.第二轮评估结论, E.未接受评估
    from (
        select (select count(1) from 部门代码) as 机构设置数,
            (select count(1) from 人员基本情况信息表) as 教职工总人数,
            (select count(1) from 校内专任教师基本情况 where 学校代码 = @school and 学年 = @year) as 教职工专任教师人数
    ) T
        cross join View_在校生数 S
        left join (select top 1 * from 评估情况 where 学校代码 = @school and 学年 = @year order by 序号 desc) E on 1 = 1
end
GO

-- 基本办学条件 (第2部分): 基本办学条件 表各项的和, 生均值按折合在校生数 (宿舍按全日制在校生数);
-- 生师比160 = 折合在校生数 / 折算教师数 (校内专任教师计 1 人, 兼课、兼职教师各计 0.5 人), 生师比2 = 全日制高职在校生数 / 校内专任教师数;
-- 比例1~6 为各类用房占教学行政用房的百分比
create procedure P_Count1
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        isnull(round(S.折合在校生数 * 1.0 / nullif(J.折算教师数, 0), 2), 0) as 生师比160,
        isnull(round(S.全日制高职在校生数 * 1.0 / nullif(J.专任教师数, 0), 2), 0) as 生师比2,
        isnull(round(J.研究生学位教师数 * 100.0 / nullif(J.专任教师数, 0), 2), 0) as 具有研究生学位教师占专任教师的比例,
        isnull(round(B.教学行政用房面积 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 生均教学行政用房,
        isnull(round(B.教学科研仪器设备值 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 生均教学科研仪器设备值,
        isnull(round(B.图书总数 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 生均图书,
        isnull(round(B.教学用计算机数 * 100 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 百名学生配教学用计算机台数,
        B.网络多媒体教室数,
        isnull(round(B.当年新增教学科研仪器设备值 * 100.0 / nullif(B.教学科研仪器设备值, 0), 2), 0) as 新增教学科研仪器设备所占比例,
        isnull(round(B.当年进书量 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 生均年进书量,
        isnull(round(B.占地面积 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 生均占地面积,
        isnull(round(B.宿舍面积 * 1.0 / nullif(S.全日制在校生数, 0), 2), 0) as 生均宿舍面积,
        B.计算机数 as 计算机数合计,
        B.公共机房计算机数 as 其中公共机房,
        B.专业机房计算机数 as 其中专业机房,
        B.教学用计算机数 as 其中教学用计算机合计,
        B.教学用平板电脑数 as 其中_教学用计算机,
        B.学校产权校舍建筑面积 + B.非学校产权建筑面积 as 总建筑面积,
        B.学校产权校舍建筑面积 as 其中学校产权校舍建筑面积合计,
        B.非学校产权建筑面积 as 其中非学校产权建筑面积,
        B.教学行政用房面积 as 教学行政用房,
        B.普通教室面积 as 其中普通教室,
        isnull(round(B.普通教室面积 * 100.0 / nullif(B.教学行政用房面积, 0), 2), 0) as 比例1,
        B.图书馆面积 as 其中图书馆,
        isnull(round(B.图书馆面积 * 100.0 / nullif(B.教学行政用房面积, 0), 2), 0) as 比例2,
        B.实践场所面积 as 其中实践场所,
        isnull(round(B.实践场所面积 * 100.0 / nullif(B.教学行政用房面积, 0), 2), 0) as 比例3,
        B.专用科研用房面积 as 专用科研用房,
        isnull(round(B.专用科研用房面积 * 100.0 / nullif(B.教学行政用房面积, 0), 2), 0) as 比例4,
        B.体育馆面积 as 其中体育馆,
        isnull(round(B.体育馆面积 * 100.0 / nullif(B.教学行政用房面积, 0), 2), 0) as 比例5,
        B.会堂面积 as 会堂,
        isnull(round(B.会堂面积 * 100.0 / nullif(B.教学行政用房面积, 0), 2), 0) as 比例6,
        B.数字资源量,
        B.电子图书数 as 数字资源量其中电子图书,
        B.校内实践教学工位数 as 工位数
    from (
        select isnull(sum(占地面积), 0) as 占地面积,
            isnull(sum(学校产权校舍建筑面积), 0) as 学校产权校舍建筑面积,
            isnull(sum(非学校产权建筑面积), 0) as 非学校产权建筑面积,
            isnull(sum(教学行政用房面积), 0) as 教学行政用房面积,
            isnull(sum(普通教室面积), 0) as 普通教室面积,
            isnull(sum(图书馆面积), 0) as 图书馆面积,
            isnull(sum(实践场所面积), 0) as 实践场所面积,
            isnull(sum(专用科研用房面积), 0) as 专用科研用房面积,
            isnull(sum(体育馆面积), 0) as 体育馆面积,
            isnull(sum(会堂面积), 0) as 会堂面积,
            isnull(sum(宿舍面积), 0) as 宿舍面积,
            isnull(sum(教学科研仪器设备值), 0) as 教学科研仪器设备值,
            isnull(sum(当年新增教学科研仪器设备值), 0) as 当年新增教学科研仪器设备值,
            isnull(sum(图书总数), 0) as 图书总数,
            isnull(sum(当年进书量), 0) as 当年进书量,
            isnull(sum(计算机数), 0) as 计算机数,
            isnull(sum(公共机房计算机数), 0) as 公共机房计算机数,
            isnull(sum(专业机房计算机数), 0) as 专业机房计算机数,
            isnull(sum(教学用计算机数), 0) as 教学用计算机数,
            isnull(sum(教学用平板电脑数), 0) as 教学用平板电脑数,
            isnull(sum(网络多媒体教室数), 0) as 网络多媒体教室数,
            isnull(sum(数字资源量), 0) as 数字资源量,
            isnull(sum(电子图书数), 0) as 电子图书数,
            isnull(sum(校内实践教学工位数), 0) as 校内实践教学工位数
        from 基本办学条件 where 学校代码 = @school and 学年 = @year
    ) B
        cross join View_在校生数 S
        cross join (
            select count(case when 类别 = '611' then 1 end) as 专任教师数,
                count(case when 类别 = '611' then 1 end) + 0.5 * count(case when 类别 <> '611' then 1 end) as 折算教师数,
                count(case when 类别 = '611' and 学位 in (N'博士', N'硕士') then 1 end) as 研究生学位教师数
            from View_教师
        ) J
end
GO

-- 经费收支 (第3部分): 经费收入基本信息、经费支出基本信息 各项的和; 比例为占总收入或总支出的百分比;
-- 日常教学经费合计 = 实验实训耗材 + 实习专项 + 聘请兼职教师费用 + 体育维持费 + 其他(日常教学经费)
create procedure P_Count2
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        I.总收入 as 学校总收入中的学校总收入,
        isnull(round(I.总收入 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 学校经费总收入_折合在校生总数,
        I.学费收入,
        I.财政经常性补助收入,
        I.中央地方财政专项投入,
        I.社会捐赠金额,
        I.其他收入 as 其他收入总额,
        isnull(round(I.学费收入 * 100.0 / nullif(I.总收入, 0), 2), 0) as 学费收入比例,
        isnull(round(I.财政经常性补助收入 * 100.0 / nullif(I.总收入, 0), 2), 0) as 财政经常性补助收入比例,
        isnull(round(I.中央地方财政专项投入 * 100.0 / nullif(I.总收入, 0), 2), 0) as 中央地方财政专项投入比例,
        isnull(round(I.社会捐赠金额 * 100.0 / nullif(I.总收入, 0), 2), 0) as 社会捐赠金额比例,
        isnull(round(I.其他收入 * 100.0 / nullif(I.总收入, 0), 2), 0) as 其他收入总额比例,
        O.总支出 as 经费支出中的学校总支出,
        O.征地,
        O.基础设施建设,
        O.设备采购 as 设备采购合计,
        O.教学改革及研究 as 教学改革研究项目金额,
        O.师资建设 as 师资建设项目金额,
        O.图书购置费,
        O.日常教学经费 as 日常教学经费合计,
        O.实验实训耗材,
        O.实习专项,
        O.聘请兼职教师费用,
        O.体育维持费,
        O.其他日常教学经费 as 其他,
        O.其他支出 as 其他支出总额,
        isnull(round(O.征地 * 100.0 / nullif(O.总支出, 0), 2), 0) as 征地比例,
        isnull(round(O.基础设施建设 * 100.0 / nullif(O.总支出, 0), 2), 0) as 基础设施建设比例,
        isnull(round(O.设备采购 * 100.0 / nullif(O.总支出, 0), 2), 0) as 设备采购合计比例,
        isnull(round(O.教学改革及研究 * 100.0 / nullif(O.总支出, 0), 2), 0) as 教学改革研究项目金额比例,
        isnull(round(O.师资建设 * 100.0 / nullif(O.总支出, 0), 2), 0) as 师资建设项目金额比例,
        isnull(round(O.图书购置费 * 100.0 / nullif(O.总支出, 0), 2), 0) as 图书购置费比例,
        isnull(round(O.日常教学经费 * 100.0 / nullif(O.总支出, 0), 2), 0) as 日常教学经费合计比例,
        isnull(round(O.实验实训耗材 * 100.0 / nullif(O.总支出, 0), 2), 0) as 实验实训耗材比例,
        isnull(round(O.实习专项 * 100.0 / nullif(O.总支出, 0), 2), 0) as 实习专项比例,
        isnull(round(O.聘请兼职教师费用 * 100.0 / nullif(O.总支出, 0), 2), 0) as 聘请兼职教师费用比例,
        isnull(round(O.体育维持费 * 100.0 / nullif(O.总支出, 0), 2), 0) as 体育维持费比例,
        isnull(round(O.其他日常教学经费 * 100.0 / nullif(O.总支出, 0), 2), 0) as 其他比例,
        isnull(round(O.其他支出 * 100.0 / nullif(O.总支出, 0), 2), 0) as 其他支出总额比例
    from (
        select isnull(sum(学费收入), 0) as 学费收入,
            isnull(sum(财政经常性补助收入), 0) as 财政经常性补助收入,
            isnull(sum(中央地方财政专项投入), 0) as 中央地方财政专项投入,
            isnull(sum(社会捐赠金额), 0) as 社会捐赠金额,
            isnull(sum(其他收入), 0) as 其他收入,
            isnull(sum(学费收入), 0) + isnull(sum(财政经常性补助收入), 0) + isnull(sum(中央地方财政专项投入), 0) + isnull(sum(社会捐赠金额), 0) + isnull(sum(其他收入), 0) as 总收入
        from 经费收入基本信息 where 学校代码 = @school and 学年 = @year
    ) I
        cross join (
        select isnull(sum(征地), 0) as 征地,
            isnull(sum(基础设施建设), 0) as 基础设施建设,
            isnull(sum(设备采购), 0) as 设备采购,
            isnull(sum(教学改革及研究), 0) as 教学改革及研究,
            isnull(sum(师资建设), 0) as 师资建设,
            isnull(sum(图书购置费), 0) as 图书购置费,
            isnull(sum(实验实训耗材), 0) as 实验实训耗材,
            isnull(sum(实习专项), 0) as 实习专项,
            isnull(sum(聘请兼职教师费用), 0) as 聘请兼职教师费用,
            isnull(sum(体育维持费), 0) as 体育维持费,
            isnull(sum(其他日常教学经费), 0) as 其他日常教学经费,
            isnull(sum(其他支出), 0) as 其他支出,
            isnull(sum(实验实训耗材), 0) + isnull(sum(实习专项), 0) + isnull(sum(聘请兼职教师费用), 0) + isnull(sum(体育维持费), 0) + isnull(sum(其他日常教学经费), 0) as 日常教学经费,
            isnull(sum(征地), 0) + isnull(sum(基础设施建设), 0) + isnull(sum(设备采购), 0) + isnull(sum(教学改革及研究), 0) + isnull(sum(师资建设), 0) + isnull(sum(图书购置费), 0) + isnull(sum(实验实训耗材), 0) + isnull(sum(实习专项), 0) + isnull(sum(聘请兼职教师费用), 0) + isnull(sum(体育维持费), 0) + isnull(sum(其他日常教学经费), 0) + isnull(sum(其他支出), 0) as 总支出
        from 经费支出基本信息 where 学校代码 = @school and 学年 = @year
    ) O
        cross join View_在校生数 S
end
GO

-- 办学目标与定位 (第4部分): 在校生、开设专业 (比例为占专业设置总数的百分比)、学生获奖情况 (获奖级别 国家级、省部级)
create procedure P_Count3
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        S.折合在校生数,
        S.全日制高职在校生数 as 全日制高职在校生总数,
        isnull(round(S.全日制高职在校生数 * 100.0 / nullif(S.折合在校生数, 0), 2), 0) as 全日制高职在校生总数比例,
        S.折合在校生数 - S.全日制高职在校生数 as 其他,
        isnull(round((S.折合在校生数 - S.全日制高职在校生数) * 100.0 / nullif(S.折合在校生数, 0), 2), 0) as 其他比例,
        Z.专业数 as 专业设置总数,
        isnull(round(S.全日制高职在校生数 * 1.0 / nullif(Z.专业数, 0), 2), 0) as 专业生均数,
        Z.招生 as 招生专业,
        isnull(round(Z.招生 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 招生专业比例,
        Z.新增 as 新增专业,
        isnull(round(Z.新增 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 新增专业比例,
        Z.停招 as 停招专业,
        isnull(round(Z.停招 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 停招专业比例,
        Z.录取小于计划 as 实际录取数小于计划,
        isnull(round(Z.录取小于计划 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 实际录取数小于计划比例,
        A.技能大赛 as 学生取得省部级及以上技能大赛获奖数,
        A.科技文化作品 as 学生取得省部级及以上科技文化作品获奖数,
        Z.撤销 as 撤销专业,
        isnull(round(Z.撤销 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 撤销专业比例
    from View_在校生数 S
        cross join (
            select count(1) as 专业数,
                count(case when 是否招生 = N'是' then 1 end) as 招生,
                count(case when 是否新增 = N'是' then 1 end) as 新增,
                count(case when 是否停招 = N'是' then 1 end) as 停招,
                count(case when 是否撤销 = N'是' then 1 end) as 撤销,
                count(case when 实际录取数 < 计划招生数 then 1 end) as 录取小于计划
            from 开设专业 where 学校代码 = @school and 学年 = @year
        ) Z
        cross join (
            select count(case when 获奖类别 = N'技能大赛' and 获奖级别 in (N'国家级', N'省部级') then 1 end) as 技能大赛,
                count(case when 获奖类别 = N'科技文化作品' and 获奖级别 in (N'国家级', N'省部级') then 1 end) as 科技文化作品
            from 学生获奖情况 where 学校代码 = @school and 学年 = @year
        ) A
end
GO

-- 领导与作用 (第5部分): 学校领导 的人数与平均走访、听课数, 参与评教的比例; 数字资源量 (基本办学条件);
-- 全日制高职在校生数与专职政治辅导员 (专职学生管理人员基本情况 岗位 政治辅导员) 人数之比; 奖助学金额 (奖助学情况) 按全日制高职在校生数平均
create procedure P_Count4
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        L.人数 as 学校领导班子人数,
        isnull(round(L.走访 * 1.0 / nullif(L.人数, 0), 2), 0) as 校领导走访实习点平均数,
        isnull(round(L.听课 * 1.0 / nullif(L.人数, 0), 2), 0) as 校领导听课的平均数,
        isnull(round(L.评教 * 100.0 / nullif(L.人数, 0), 2), 0) as 校领导参与评教比例,
        B.数字资源量 as 数字资源总量,
        isnull(round(S.全日制高职在校生数 * 1.0 / nullif(F.辅导员, 0), 2), 0) as 全日制高职在校生总数占专职政治辅导员总数比例,
        isnull(round(J.金额 * 1.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 高职生均奖助金额
    from (
        select count(1) as 人数, isnull(sum(走访实习点数), 0) as 走访, isnull(sum(听课次数), 0) as 听课,
            count(case when 参与评教 = N'是' then 1 end) as 评教
        from 学校领导 where 学校代码 = @school and 学年 = @year
    ) L
        cross join (select isnull(sum(数字资源量), 0) as 数字资源量 from 基本办学条件 where 学校代码 = @school and 学年 = @year) B
        cross join (select count(case when 岗位 = N'政治辅导员' then 1 end) as 辅导员 from 专职学生管理人员基本情况 where 学校代码 = @school and 学年 = @year) F
        cross join (select isnull(sum(资助金额), 0) as 金额 from 奖助学情况 where 学校代码 = @school and 学年 = @year) J
        cross join View_在校生数 S
end
GO

-- 人员基本情况信息表 中各行政所属专业 (主要) 的教职工人数 (anlifxi 第6部分的列表)
create view View_行政所属专业名称主要 as
select 行政所属专业代码主要 as 专业代码, 行政所属专业名称主要 as 专业名称, count(1) as 人数
from 人员基本情况信息表
where isnull(行政所属专业名称主要, '') <> ''
group by 行政所属专业代码主要, 行政所属专业名称主要
GO

-- 师资和队伍 (第6部分): 各类教师 (View_教师, 列名前缀 611 校内专任教师、621 校内兼课人员、631 校外兼职教师、641 校外兼课教师) 的人数与结构,
-- 不带前缀的为合计; 某类的比例为占该类人数的百分比, 合计的比例为占各类人数之和的百分比 (学历、学位、民族只有 611、621,
-- 合计的比例为占两者人数之和的百分比); 折算: 校内专任教师计 1 人, 其余各类计 0.5 人; 高级 为 正高级、副高级;
-- 其他 为正高级、副高级、中级、初级以外 (含未填) 的职务等级.
-- 授课 (View_授课): 课程数为授课记录数, A类/B类/C类 按课程类型, 公共课 为 公共基础课; 平均教学工作量、平均周学时 按该类教师人数
create procedure P_Count5
as
begin
    select
        T.人数 as 未折算总数,
        T.[611_人数] as 未折算校内专任教师总数,
        T.[621_人数] as 未折算校内兼课人员总数,
        T.[631_人数] as 未折算校外兼职教师总数,
        T.[641_人数] as 未折算校外兼课教师总数,
        isnull(round(T.[611_人数] * 100.0 / nullif(T.人数, 0), 2), 0) as 未折算校内专任教师比例,
        isnull(round(T.[621_人数] * 100.0 / nullif(T.人数, 0), 2), 0) as 未折算校内兼课人员比例,
        isnull(round(T.[631_人数] * 100.0 / nullif(T.人数, 0), 2), 0) as 未折算校外兼职教师比例,
        isnull(round(T.[641_人数] * 100.0 / nullif(T.人数, 0), 2), 0) as 未折算校外兼课教师比例,
        T.折算人数 as 折算总数,
        T.[611_人数] as 折算校内专任教师总数,
        0.5 * T.[621_人数] as 折算校内兼课人员总数,
        0.5 * T.[631_人数] as 折算校外兼职教师总数,
        0.5 * T.[641_人数] as 折算校外兼课教师总数,
        isnull(round(T.[611_人数] * 100.0 / nullif(T.折算人数, 0), 2), 0) as 折算校内专任教师比例,
        isnull(round(0.5 * T.[621_人数] * 100.0 / nullif(T.折算人数, 0), 2), 0) as 折算校内兼课人员比例,
        isnull(round(0.5 * T.[631_人数] * 100.0 / nullif(T.折算人数, 0), 2), 0) as 折算校外兼职教师比例,
        isnull(round(0.5 * T.[641_人数] * 100.0 / nullif(T.折算人数, 0), 2), 0) as 折算校外兼课教师比例,
        T.双师素质 as 双师素质教师数,
        isnull(round(T.双师素质 * 100.0 / nullif(T.[611_人数], 0), 2), 0) as 双师素质教师占专任教师的比例,
        T.专业教师双师素质 as 专业教师中双师素质教师数,
        isnull(round(T.专业教师双师素质 * 100.0 / nullif(T.[611_人数], 0), 2), 0) as 专业教师中双师素质教师占专任教师的比例,
        isnull(round(T.[611_高级] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as 具有高级职务教师占专任教师的比例,
        T.教学名师 as 省级及以上教学名师数,
        T.男 as 性别结构_男合计,
        T.[611_男] as [611_男总数],
        T.[621_男] as [621_男总数],
        T.[631_男] as [631_男总数],
        T.[641_男] as [641_男总数],
        isnull(round(T.男 * 100.0 / nullif(T.人数, 0), 2), 0) as 性别结构_男比例,
        isnull(round(T.[611_男] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_男比例],
        isnull(round(T.[621_男] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_男比例],
        isnull(round(T.[631_男] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_男比例],
        isnull(round(T.[641_男] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_男比例],
        T.女 as 性别结构_女合计,
        T.[611_女] as [611_女总数],
        T.[621_女] as [621_女总数],
        T.[631_女] as [631_女总数],
        T.[641_女] as [641_女总数],
        isnull(round(T.女 * 100.0 / nullif(T.人数, 0), 2), 0) as 性别结构_女比例,
        isnull(round(T.[611_女] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_女比例],
        isnull(round(T.[621_女] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_女比例],
        isnull(round(T.[631_女] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_女比例],
        isnull(round(T.[641_女] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_女比例],
        T.[35以下],
        T.[611_35以下] as [611_35以下总和],
        T.[621_35以下] as [621_35以下总和],
        T.[631_35以下] as [631_35以下总和],
        T.[641_35以下] as [641_35以下总和],
        isnull(round(T.[35以下] * 100.0 / nullif(T.人数, 0), 2), 0) as [35以下比例],
        isnull(round(T.[611_35以下] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_35以下比例],
        isnull(round(T.[621_35以下] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_35以下比例],
        isnull(round(T.[631_35以下] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_35以下比例],
        isnull(round(T.[641_35以下] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_35以下比例],
        T.[36_45],
        T.[611_36_45] as [611_36_45总和],
        T.[621_36_45] as [621_36_45总和],
        T.[631_36_45] as [631_36_45总和],
        T.[641_36_45] as [641_36_45总和],
        isnull(round(T.[36_45] * 100.0 / nullif(T.人数, 0), 2), 0) as [36_45比例],
        isnull(round(T.[611_36_45] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_36_45比例],
        isnull(round(T.[621_36_45] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_36_45比例],
        isnull(round(T.[631_36_45] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_36_45比例],
        isnull(round(T.[641_36_45] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_36_45比例],
        T.[46_60],
        T.[611_46_60] as [611_46_60总和],
        T.[621_46_60] as [621_46_60总和],
        T.[631_46_60] as [631_46_60总和],
        T.[641_46_60] as [641_46_60总和],
        isnull(round(T.[46_60] * 100.0 / nullif(T.人数, 0), 2), 0) as [46_60比例],
        isnull(round(T.[611_46_60] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_46_60比例],
        isnull(round(T.[621_46_60] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_46_60比例],
        isnull(round(T.[631_46_60] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_46_60比例],
        isnull(round(T.[641_46_60] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_46_60比例],
        T.[61以上],
        T.[611_61以上] as [611_61以上总和],
        T.[621_61以上] as [621_61以上总和],
        T.[631_61以上] as [631_61以上总和],
        T.[641_61以上] as [641_61以上总和],
        isnull(round(T.[61以上] * 100.0 / nullif(T.人数, 0), 2), 0) as [61以上比例],
        isnull(round(T.[611_61以上] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_61以上比例],
        isnull(round(T.[621_61以上] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_61以上比例],
        isnull(round(T.[631_61以上] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_61以上比例],
        isnull(round(T.[641_61以上] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_61以上比例],
        T.高级,
        T.[611_高级],
        T.[621_高级],
        T.[631_高级],
        T.[641_高级],
        isnull(round(T.高级 * 100.0 / nullif(T.人数, 0), 2), 0) as 高级比例,
        isnull(round(T.[611_高级] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_高级比例],
        isnull(round(T.[621_高级] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_高级比例],
        isnull(round(T.[631_高级] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_高级比例],
        isnull(round(T.[641_高级] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_高级比例],
        T.中级 as 中级总和,
        T.[611_中级] as [611_中级总和],
        T.[621_中级] as [621_中级总和],
        T.[631_中级] as [631_中级总和],
        T.[641_中级] as [641_中级总和],
        isnull(round(T.中级 * 100.0 / nullif(T.人数, 0), 2), 0) as 中级比例,
        isnull(round(T.[611_中级] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_中级比例],
        isnull(round(T.[621_中级] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_中级比例],
        isnull(round(T.[631_中级] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_中级比例],
        isnull(round(T.[641_中级] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_中级比例],
        T.初级 as 初级总和,
        T.[611_初级] as [611_初级总和],
        T.[621_初级] as [621_初级总和],
        T.[631_初级] as [631_初级总和],
        T.[641_初级] as [641_初级总和],
        isnull(round(T.初级 * 100.0 / nullif(T.人数, 0), 2), 0) as 初级比例,
        isnull(round(T.[611_初级] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_初级比例],
        isnull(round(T.[621_初级] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_初级比例],
        isnull(round(T.[631_初级] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_初级比例],
        isnull(round(T.[641_初级] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_初级比例],
        T.其他职务 as 其他总和,
        T.[611_其他职务] as [611_其他总和],
        T.[621_其他职务] as [621_其他总和],
        T.[631_其他职务] as [631_其他总和],
        T.[641_其他职务] as [641_其他总和],
        isnull(round(T.其他职务 * 100.0 / nullif(T.人数, 0), 2), 0) as 其他比例,
        isnull(round(T.[611_其他职务] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_其他比例],
        isnull(round(T.[621_其他职务] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_其他比例],
        isnull(round(T.[631_其他职务] * 100.0 / nullif(T.[631_人数], 0), 2), 0) as [631_其他比例],
        isnull(round(T.[641_其他职务] * 100.0 / nullif(T.[641_人数], 0), 2), 0) as [641_其他比例],
        T.博士研究生 as 博士研究生总数,
        T.[611_博士研究生] as [611_博士研究生总数],
        T.[621_博士研究生] as [621_博士研究生总数],
        isnull(round(T.博士研究生 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 博士研究生比例,
        isnull(round(T.[611_博士研究生] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_博士研究生比例],
        isnull(round(T.[621_博士研究生] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_博士研究生比例],
        T.硕士研究生 as 硕士研究生总数,
        T.[611_硕士研究生] as [611_硕士研究生总数],
        T.[621_硕士研究生] as [621_硕士研究生总数],
        isnull(round(T.硕士研究生 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 硕士研究生比例,
        isnull(round(T.[611_硕士研究生] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_硕士研究生比例],
        isnull(round(T.[621_硕士研究生] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_硕士研究生比例],
        T.大学 as 大学总数,
        T.[611_大学] as [611_大学总数],
        T.[621_大学] as [621_大学总数],
        isnull(round(T.大学 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 大学比例,
        isnull(round(T.[611_大学] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_大学比例],
        isnull(round(T.[621_大学] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_大学比例],
        T.专科 as 专科总数,
        T.[611_专科] as [611_专科总数],
        T.[621_专科] as [621_专科总数],
        isnull(round(T.专科 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 专科比例,
        isnull(round(T.[611_专科] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_专科比例],
        isnull(round(T.[621_专科] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_专科比例],
        T.专科以下 as 专科以下总数,
        T.[611_专科以下] as [611_专科以下总数],
        T.[621_专科以下] as [621_专科以下总数],
        isnull(round(T.专科以下 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 专科以下比例,
        isnull(round(T.[611_专科以下] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_专科以下比例],
        isnull(round(T.[621_专科以下] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_专科以下比例],
        T.博士学位 as 博士总数,
        T.[611_博士学位] as [611_博士总数],
        T.[621_博士学位] as [621_博士总数],
        isnull(round(T.博士学位 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 博士比例,
        isnull(round(T.[611_博士学位] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_博士比例],
        isnull(round(T.[621_博士学位] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_博士比例],
        T.硕士学位 as 硕士总数,
        T.[611_硕士学位] as [611_硕士总数],
        T.[621_硕士学位] as [621_硕士总数],
        isnull(round(T.硕士学位 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 硕士比例,
        isnull(round(T.[611_硕士学位] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_硕士比例],
        isnull(round(T.[621_硕士学位] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_硕士比例],
        T.学士学位 as 学士总数,
        T.[611_学士学位] as [611_学士总数],
        T.[621_学士学位] as [621_学士总数],
        isnull(round(T.学士学位 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 学士比例,
        isnull(round(T.[611_学士学位] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_学士比例],
        isnull(round(T.[621_学士学位] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_学士比例],
        T.少数民族 as 少数民族总数,
        T.[611_少数民族] as [611_少数民族总数],
        T.[621_少数民族] as [621_少数民族总数],
        isnull(round(T.少数民族 * 100.0 / nullif(T.校内人数, 0), 2), 0) as 少数民族比例,
        isnull(round(T.[611_少数民族] * 100.0 / nullif(T.[611_人数], 0), 2), 0) as [611_少数民族比例],
        isnull(round(T.[621_少数民族] * 100.0 / nullif(T.[621_人数], 0), 2), 0) as [621_少数民族比例],
        K.课程 as 课程总数,
        K.[611_课程] as [611_课程总数],
        K.[621_课程] as [621_课程总数],
        K.[631_课程] as [631_课程总数],
        K.[641_课程] as [641_课程总数],
        isnull(round(K.[611_课程] * 100.0 / nullif(K.课程, 0), 2), 0) as [611_课程比例],
        isnull(round(K.[621_课程] * 100.0 / nullif(K.课程, 0), 2), 0) as [621_课程比例],
        isnull(round(K.[631_课程] * 100.0 / nullif(K.课程, 0), 2), 0) as [631_课程比例],
        isnull(round(K.[641_课程] * 100.0 / nullif(K.课程, 0), 2), 0) as [641_课程比例],
        K.A类 as A类总数,
        K.[611_A类] as [611_A类总数],
        K.[621_A类] as [621_A类总数],
        K.[631_A类] as [631_A类总数],
        K.[641_A类] as [641_A类总数],
        isnull(round(K.A类 * 100.0 / nullif(K.课程, 0), 2), 0) as A类比例,
        isnull(round(K.[611_A类] * 100.0 / nullif(K.[611_课程], 0), 2), 0) as [611_A类比例],
        isnull(round(K.[621_A类] * 100.0 / nullif(K.[621_课程], 0), 2), 0) as [621_A类比例],
        isnull(round(K.[631_A类] * 100.0 / nullif(K.[631_课程], 0), 2), 0) as [631_A类比例],
        isnull(round(K.[641_A类] * 100.0 / nullif(K.[641_课程], 0), 2), 0) as [641_A类比例],
        K.B类 as B类总数,
        K.[611_B类] as [611_B类总数],
        K.[621_B类] as [621_B类总数],
        K.[631_B类] as [631_B类总数],
        K.[641_B类] as [641_B类总数],
        isnull(round(K.B类 * 100.0 / nullif(K.课程, 0), 2), 0) as B类比例,
        isnull(round(K.[611_B类] * 100.0 / nullif(K.[611_课程], 0), 2), 0) as [611_B类比例],
        isnull(round(K.[621_B类] * 100.0 / nullif(K.[621_课程], 0), 2), 0) as [621_B类比例],
        isnull(round(K.[631_B类] * 100.0 / nullif(K.[631_课程], 0), 2), 0) as [631_B类比例],
        isnull(round(K.[641_B类] * 100.0 / nullif(K.[641_课程], 0), 2), 0) as [641_B类比例],
        K.C类 as C类总数,
        K.[611_C类] as [611_C类总数],
        K.[621_C类] as [621_C类总数],
        K.[631_C类] as [631_C类总数],
        K.[641_C类] as [641_C类总数],
        isnull(round(K.C类 * 100.0 / nullif(K.课程, 0), 2), 0) as C类比例,
        isnull(round(K.[611_C类] * 100.0 / nullif(K.[611_课程], 0), 2), 0) as [611_C类比例],
        isnull(round(K.[621_C类] * 100.0 / nullif(K.[621_课程], 0), 2), 0) as [621_C类比例],
        isnull(round(K.[631_C类] * 100.0 / nullif(K.[631_课程], 0), 2), 0) as [631_C类比例],
        isnull(round(K.[641_C类] * 100.0 / nullif(K.[641_课程], 0), 2), 0) as [641_C类比例],
        K.公共课 as 公共课总数,
        K.[611_公共课] as [611_公共课总数],
        K.[621_公共课] as [621_公共课总数],
        K.[631_公共课] as [631_公共课总数],
        K.[641_公共课] as [641_公共课总数],
        isnull(round(K.公共课 * 100.0 / nullif(K.课程, 0), 2), 0) as 公共课比例,
        isnull(round(K.[611_公共课] * 100.0 / nullif(K.[611_课程], 0), 2), 0) as [611_公共课比例],
        isnull(round(K.[621_公共课] * 100.0 / nullif(K.[621_课程], 0), 2), 0) as [621_公共课比例],
        isnull(round(K.[631_公共课] * 100.0 / nullif(K.[631_课程], 0), 2), 0) as [631_公共课比例],
        isnull(round(K.[641_公共课] * 100.0 / nullif(K.[641_课程], 0), 2), 0) as [641_公共课比例],
        K.专业基础课 as 专业基础课总数,
        K.[611_专业基础课] as [611_专业基础课总数],
        K.[621_专业基础课] as [621_专业基础课总数],
        K.[631_专业基础课] as [631_专业基础课总数],
        K.[641_专业基础课] as [641_专业基础课总数],
        isnull(round(K.专业基础课 * 100.0 / nullif(K.课程, 0), 2), 0) as 专业基础课比例,
        isnull(round(K.[611_专业基础课] * 100.0 / nullif(K.[611_课程], 0), 2), 0) as [611_专业基础课比例],
        isnull(round(K.[621_专业基础课] * 100.0 / nullif(K.[621_课程], 0), 2), 0) as [621_专业基础课比例],
        isnull(round(K.[631_专业基础课] * 100.0 / nullif(K.[631_课程], 0), 2), 0) as [631_专业基础课比例],
        isnull(round(K.[641_专业基础课] * 100.0 / nullif(K.[641_课程], 0), 2), 0) as [641_专业基础课比例],
        K.专业课 as 专业课总数,
        K.[611_专业课] as [611_专业课总数],
        K.[621_专业课] as [621_专业课总数],
        K.[631_专业课] as [631_专业课总数],
        K.[641_专业课] as [641_专业课总数],
        isnull(round(K.专业课 * 100.0 / nullif(K.课程, 0), 2), 0) as 专业课比例,
        isnull(round(K.[611_专业课] * 100.0 / nullif(K.[611_课程], 0), 2), 0) as [611_专业课比例],
        isnull(round(K.[621_专业课] * 100.0 / nullif(K.[621_课程], 0), 2), 0) as [621_专业课比例],
        isnull(round(K.[631_专业课] * 100.0 / nullif(K.[631_课程], 0), 2), 0) as [631_专业课比例],
        isnull(round(K.[641_专业课] * 100.0 / nullif(K.[641_课程], 0), 2), 0) as [641_专业课比例],
        isnull(round(K.[611_教学工作量] * 1.0 / nullif(T.[611_人数], 0), 2), 0) as [611_平均教学工作量],
        isnull(round(K.[621_教学工作量] * 1.0 / nullif(T.[621_人数], 0), 2), 0) as [621_平均教学工作量],
        isnull(round(K.[631_教学工作量] * 1.0 / nullif(T.[631_人数], 0), 2), 0) as [631_平均教学工作量],
        isnull(round(K.[641_教学工作量] * 1.0 / nullif(T.[641_人数], 0), 2), 0) as [641_平均教学工作量],
        isnull(round(K.[611_周学时] * 1.0 / nullif(T.[611_人数], 0), 2), 0) as [611_平均周学时],
        isnull(round(K.[621_周学时] * 1.0 / nullif(T.[621_人数], 0), 2), 0) as [621_平均周学时],
        isnull(round(K.[631_周学时] * 1.0 / nullif(T.[631_人数], 0), 2), 0) as [631_平均周学时],
        isnull(round(K.[641_周学时] * 1.0 / nullif(T.[641_人数], 0), 2), 0) as [641_平均周学时]
    from (
        select count(1) as 人数,
            count(case when 类别 = '611' then 1 end) as [611_人数],
            count(case when 类别 = '621' then 1 end) as [621_人数],
            count(case when 类别 = '631' then 1 end) as [631_人数],
            count(case when 类别 = '641' then 1 end) as [641_人数],
            count(case when 类别 = '611' then 1 end) + 0.5 * count(case when 类别 <> '611' then 1 end) as 折算人数,
            count(case when 性别 = N'男' then 1 end) as 男,
            count(case when 类别 = '611' and 性别 = N'男' then 1 end) as [611_男],
            count(case when 类别 = '621' and 性别 = N'男' then 1 end) as [621_男],
            count(case when 类别 = '631' and 性别 = N'男' then 1 end) as [631_男],
            count(case when 类别 = '641' and 性别 = N'男' then 1 end) as [641_男],
            count(case when 性别 = N'女' then 1 end) as 女,
            count(case when 类别 = '611' and 性别 = N'女' then 1 end) as [611_女],
            count(case when 类别 = '621' and 性别 = N'女' then 1 end) as [621_女],
            count(case when 类别 = '631' and 性别 = N'女' then 1 end) as [631_女],
            count(case when 类别 = '641' and 性别 = N'女' then 1 end) as [641_女],
            count(case when 年龄 <= 35 then 1 end) as [35以下],
            count(case when 类别 = '611' and 年龄 <= 35 then 1 end) as [611_35以下],
            count(case when 类别 = '621' and 年龄 <= 35 then 1 end) as [621_35以下],
            count(case when 类别 = '631' and 年龄 <= 35 then 1 end) as [631_35以下],
            count(case when 类别 = '641' and 年龄 <= 35 then 1 end) as [641_35以下],
            count(case when 年龄 between 36 and 45 then 1 end) as [36_45],
            count(case when 类别 = '611' and 年龄 between 36 and 45 then 1 end) as [611_36_45],
            count(case when 类别 = '621' and 年龄 between 36 and 45 then 1 end) as [621_36_45],
            count(case when 类别 = '631' and 年龄 between 36 and 45 then 1 end) as [631_36_45],
            count(case when 类别 = '641' and 年龄 between 36 and 45 then 1 end) as [641_36_45],
            count(case when 年龄 between 46 and 60 then 1 end) as [46_60],
            count(case when 类别 = '611' and 年龄 between 46 and 60 then 1 end) as [611_46_60],
            count(case when 类别 = '621' and 年龄 between 46 and 60 then 1 end) as [621_46_60],
            count(case when 类别 = '631' and 年龄 between 46 and 60 then 1 end) as [631_46_60],
            count(case when 类别 = '641' and 年龄 between 46 and 60 then 1 end) as [641_46_60],
            count(case when 年龄 >= 61 then 1 end) as [61以上],
            count(case when 类别 = '611' and 年龄 >= 61 then 1 end) as [611_61以上],
            count(case when 类别 = '621' and 年龄 >= 61 then 1 end) as [621_61以上],
            count(case when 类别 = '631' and 年龄 >= 61 then 1 end) as [631_61以上],
            count(case when 类别 = '641' and 年龄 >= 61 then 1 end) as [641_61以上],
            count(case when 专业技术职务等级 in (N'正高级', N'副高级') then 1 end) as 高级,
            count(case when 类别 = '611' and 专业技术职务等级 in (N'正高级', N'副高级') then 1 end) as [611_高级],
            count(case when 类别 = '621' and 专业技术职务等级 in (N'正高级', N'副高级') then 1 end) as [621_高级],
            count(case when 类别 = '631' and 专业技术职务等级 in (N'正高级', N'副高级') then 1 end) as [631_高级],
            count(case when 类别 = '641' and 专业技术职务等级 in (N'正高级', N'副高级') then 1 end) as [641_高级],
            count(case when 专业技术职务等级 = N'中级' then 1 end) as 中级,
            count(case when 类别 = '611' and 专业技术职务等级 = N'中级' then 1 end) as [611_中级],
            count(case when 类别 = '621' and 专业技术职务等级 = N'中级' then 1 end) as [621_中级],
            count(case when 类别 = '631' and 专业技术职务等级 = N'中级' then 1 end) as [631_中级],
            count(case when 类别 = '641' and 专业技术职务等级 = N'中级' then 1 end) as [641_中级],
            count(case when 专业技术职务等级 = N'初级' then 1 end) as 初级,
            count(case when 类别 = '611' and 专业技术职务等级 = N'初级' then 1 end) as [611_初级],
            count(case when 类别 = '621' and 专业技术职务等级 = N'初级' then 1 end) as [621_初级],
            count(case when 类别 = '631' and 专业技术职务等级 = N'初级' then 1 end) as [631_初级],
            count(case when 类别 = '641' and 专业技术职务等级 = N'初级' then 1 end) as [641_初级],
            count(case when isnull(专业技术职务等级, '') not in (N'正高级', N'副高级', N'中级', N'初级') then 1 end) as 其他职务,
            count(case when 类别 = '611' and isnull(专业技术职务等级, '') not in (N'正高级', N'副高级', N'中级', N'初级') then 1 end) as [611_其他职务],
            count(case when 类别 = '621' and isnull(专业技术职务等级, '') not in (N'正高级', N'副高级', N'中级', N'初级') then 1 end) as [621_其他职务],
            count(case when 类别 = '631' and isnull(专业技术职务等级, '') not in (N'正高级', N'副高级', N'中级', N'初级') then 1 end) as [631_其他职务],
            count(case when 类别 = '641' and isnull(专业技术职务等级, '') not in (N'正高级', N'副高级', N'中级', N'初级') then 1 end) as [641_其他职务],
            count(case when 类别 in ('611', '621') then 1 end) as 校内人数,
            count(case when 学历 = N'博士研究生' then 1 end) as 博士研究生,
            count(case when 类别 = '611' and 学历 = N'博士研究生' then 1 end) as [611_博士研究生],
            count(case when 类别 = '621' and 学历 = N'博士研究生' then 1 end) as [621_博士研究生],
            count(case when 学历 = N'硕士研究生' then 1 end) as 硕士研究生,
            count(case when 类别 = '611' and 学历 = N'硕士研究生' then 1 end) as [611_硕士研究生],
            count(case when 类别 = '621' and 学历 = N'硕士研究生' then 1 end) as [621_硕士研究生],
            count(case when 学历 = N'大学' then 1 end) as 大学,
            count(case when 类别 = '611' and 学历 = N'大学' then 1 end) as [611_大学],
            count(case when 类别 = '621' and 学历 = N'大学' then 1 end) as [621_大学],
            count(case when 学历 = N'专科' then 1 end) as 专科,
            count(case when 类别 = '611' and 学历 = N'专科' then 1 end) as [611_专科],
            count(case when 类别 = '621' and 学历 = N'专科' then 1 end) as [621_专科],
            count(case when 学历 = N'专科以下' then 1 end) as 专科以下,
            count(case when 类别 = '611' and 学历 = N'专科以下' then 1 end) as [611_专科以下],
            count(case when 类别 = '621' and 学历 = N'专科以下' then 1 end) as [621_专科以下],
            count(case when 学位 = N'博士' then 1 end) as 博士学位,
            count(case when 类别 = '611' and 学位 = N'博士' then 1 end) as [611_博士学位],
            count(case when 类别 = '621' and 学位 = N'博士' then 1 end) as [621_博士学位],
            count(case when 学位 = N'硕士' then 1 end) as 硕士学位,
            count(case when 类别 = '611' and 学位 = N'硕士' then 1 end) as [611_硕士学位],
            count(case when 类别 = '621' and 学位 = N'硕士' then 1 end) as [621_硕士学位],
            count(case when 学位 = N'学士' then 1 end) as 学士学位,
            count(case when 类别 = '611' and 学位 = N'学士' then 1 end) as [611_学士学位],
            count(case when 类别 = '621' and 学位 = N'学士' then 1 end) as [621_学士学位],
            count(case when isnull(民族, '') not in ('', N'汉族') then 1 end) as 少数民族,
            count(case when 类别 = '611' and isnull(民族, '') not in ('', N'汉族') then 1 end) as [611_少数民族],
            count(case when 类别 = '621' and isnull(民族, '') not in ('', N'汉族') then 1 end) as [621_少数民族],
            count(case when 类别 = '611' and 双师素质 = N'是' then 1 end) as 双师素质,
            count(case when 类别 = '611' and 专业教师 = N'是' and 双师素质 = N'是' then 1 end) as 专业教师双师素质,
            count(case when 类别 = '611' and 教学名师 in (N'国家级', N'省级') then 1 end) as 教学名师
        from View_教师
    ) T
        cross join (
        select count(1) as 课程,
            count(case when 类别 = '611' then 1 end) as [611_课程],
            count(case when 类别 = '621' then 1 end) as [621_课程],
            count(case when 类别 = '631' then 1 end) as [631_课程],
            count(case when 类别 = '641' then 1 end) as [641_课程],
            count(case when 课程类型 like N'A类%' then 1 end) as A类,
            count(case when 类别 = '611' and 课程类型 like N'A类%' then 1 end) as [611_A类],
            count(case when 类别 = '621' and 课程类型 like N'A类%' then 1 end) as [621_A类],
            count(case when 类别 = '631' and 课程类型 like N'A类%' then 1 end) as [631_A类],
            count(case when 类别 = '641' and 课程类型 like N'A类%' then 1 end) as [641_A类],
            count(case when 课程类型 like N'B类%' then 1 end) as B类,
            count(case when 类别 = '611' and 课程类型 like N'B类%' then 1 end) as [611_B类],
            count(case when 类别 = '621' and 课程类型 like N'B类%' then 1 end) as [621_B类],
            count(case when 类别 = '631' and 课程类型 like N'B类%' then 1 end) as [631_B类],
            count(case when 类别 = '641' and 课程类型 like N'B类%' then 1 end) as [641_B类],
            count(case when 课程类型 like N'C类%' then 1 end) as C类,
            count(case when 类别 = '611' and 课程类型 like N'C类%' then 1 end) as [611_C类],
            count(case when 类别 = '621' and 课程类型 like N'C类%' then 1 end) as [621_C类],
            count(case when 类别 = '631' and 课程类型 like N'C类%' then 1 end) as [631_C类],
            count(case when 类别 = '641' and 课程类型 like N'C类%' then 1 end) as [641_C类],
            count(case when 课程属性 = N'公共基础课' then 1 end) as 公共课,
            count(case when 类别 = '611' and 课程属性 = N'公共基础课' then 1 end) as [611_公共课],
            count(case when 类别 = '621' and 课程属性 = N'公共基础课' then 1 end) as [621_公共课],
            count(case when 类别 = '631' and 课程属性 = N'公共基础课' then 1 end) as [631_公共课],
            count(case when 类别 = '641' and 课程属性 = N'公共基础课' then 1 end) as [641_公共课],
            count(case when 课程属性 = N'专业基础课' then 1 end) as 专业基础课,
            count(case when 类别 = '611' and 课程属性 = N'专业基础课' then 1 end) as [611_专业基础课],
            count(case when 类别 = '621' and 课程属性 = N'专业基础课' then 1 end) as [621_专业基础课],
            count(case when 类别 = '631' and 课程属性 = N'专业基础课' then 1 end) as [631_专业基础课],
            count(case when 类别 = '641' and 课程属性 = N'专业基础课' then 1 end) as [641_专业基础课],
            count(case when 课程属性 = N'专业课' then 1 end) as 专业课,
            count(case when 类别 = '611' and 课程属性 = N'专业课' then 1 end) as [611_专业课],
            count(case when 类别 = '621' and 课程属性 = N'专业课' then 1 end) as [621_专业课],
            count(case when 类别 = '631' and 课程属性 = N'专业课' then 1 end) as [631_专业课],
            count(case when 类别 = '641' and 课程属性 = N'专业课' then 1 end) as [641_专业课],
            isnull(sum(case when 类别 = '611' then 教学工作量 end), 0) as [611_教学工作量],
            isnull(sum(case when 类别 = '621' then 教学工作量 end), 0) as [621_教学工作量],
            isnull(sum(case when 类别 = '631' then 教学工作量 end), 0) as [631_教学工作量],
            isnull(sum(case when 类别 = '641' then 教学工作量 end), 0) as [641_教学工作量],
            isnull(sum(case when 类别 = '611' then 周学时 end), 0) as [611_周学时],
            isnull(sum(case when 类别 = '621' then 周学时 end), 0) as [621_周学时],
            isnull(sum(case when 类别 = '631' then 周学时 end), 0) as [631_周学时],
            isnull(sum(case when 类别 = '641' then 周学时 end), 0) as [641_周学时]
        from View_授课
    ) K
end
GO

-- 校企合作 (第7部分): 校企合作 (合作专业代码 为开设专业的专业代码) 的专业数、订单培养人数、教材、技术服务收入、培训员工;
-- 应届毕业生中由顶岗实习单位录用的比例; 课程设置 中校企合作开发的课程比例
create procedure P_Count7
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        isnull(round(H.合作专业数 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 有合作企业的专业数占专业设置总数比例,
        isnull(round(H.订单 * 100.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 合作企业订单培养人数占全日制高职在校生人数比例,
        isnull(round(Y.录用 * 100.0 / nullif(Y.毕业生, 0), 2), 0) as 企业录用顶岗实习毕业生比例,
        H.教材 as 专业拥有校企合作共同开发教材数,
        H.技术服务 as 学校为企业技术服务年收入,
        H.培训 as 学校为合作企业年培训员工,
        isnull(round(K.合作开发 * 100.0 / nullif(K.课程, 0), 2), 0) as 校企合作共同开发课程门数占开设课程总门数比例
    from (
        select count(distinct 合作专业代码) as 合作专业数, isnull(sum(订单培养人数), 0) as 订单, isnull(sum(共同开发教材数), 0) as 教材,
            isnull(sum(技术服务收入), 0) as 技术服务, isnull(sum(培训员工数), 0) as 培训
        from 校企合作 where 学校代码 = @school and 学年 = @year
    ) H
        cross join (select count(1) as 专业数 from 开设专业 where 学校代码 = @school and 学年 = @year) Z
        cross join (select count(1) as 毕业生, count(case when 顶岗实习单位录用 = N'是' then 1 end) as 录用 from 应届毕业生信息表 where 学校代码 = @school and 学年 = @year) Y
        cross join (select count(1) as 课程, count(case when 校企合作开发 = N'是' then 1 end) as 合作开发 from 课程设置 where 学校代码 = @school and 学年 = @year) K
        cross join View_在校生数 S
end
GO

-- 教学管理 (第8部分): 专职教学管理人员 (学历 博士研究生、硕士研究生、大学 为本科及以上; 岗位 督导) 、评教情况
-- (参与评教比例 = 参评人数 / 应参评人数, 评教客体覆盖面 = 被评教师数 / 校内专任教师数)、教学与学生管理文件数
create procedure P_Count8
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        isnull(round(M.本科及以上 * 100.0 / nullif(M.人数, 0), 2), 0) as 具有本科及以上学历的专职教学管理人数占专职教学管理人员总数比例,
        isnull(round(M.督导工作时间 * 1.0 / nullif(M.督导人数, 0), 2), 0) as 专职督导人员平均周工作时间,
        isnull(round(P.社会参评 * 100.0 / nullif(P.社会应参评, 0), 2), 0) as 社会参与评教比例,
        isnull(round(P.同行参评 * 100.0 / nullif(P.同行应参评, 0), 2), 0) as 同行参与评教比例,
        isnull(round(P.学生参评 * 100.0 / nullif(P.学生应参评, 0), 2), 0) as 学生参与评教比例,
        isnull(round(P.被评教师 * 100.0 / nullif(J.专任教师数, 0), 2), 0) as 评教客体覆盖面,
        W.文件 as 已制定的文件总数
    from (
        select count(1) as 人数, count(case when 学历 in (N'博士研究生', N'硕士研究生', N'大学') then 1 end) as 本科及以上,
            count(case when 岗位 = N'督导' then 1 end) as 督导人数, isnull(sum(case when 岗位 = N'督导' then 周工作时间 end), 0) as 督导工作时间
        from 专职教学管理人员基本情况 where 学校代码 = @school and 学年 = @year
    ) M
        cross join (
            select isnull(sum(社会应参评人数), 0) as 社会应参评, isnull(sum(社会参评人数), 0) as 社会参评,
                isnull(sum(同行应参评人数), 0) as 同行应参评, isnull(sum(同行参评人数), 0) as 同行参评,
                isnull(sum(学生应参评人数), 0) as 学生应参评, isnull(sum(学生参评人数), 0) as 学生参评,
                isnull(sum(被评教师数), 0) as 被评教师
            from 评教情况 where 学校代码 = @school and 学年 = @year
        ) P
        cross join (select count(1) as 专任教师数 from 校内专任教师基本情况 where 学校代码 = @school and 学年 = @year) J
        cross join (select count(1) as 文件 from 教学与学生管理文件 where 学校代码 = @school and 学年 = @year) W
end
GO

-- 社会评价 (第10部分): 招生 (开设专业 计划招生数、实际录取数、实际报到数)、应届毕业生 按招生类型的就业、
-- 上届 (上一学年) 毕业生的年底就业、用人单位满意度 (占毕业生数)、学生报考本校原因 (合计占实际报到数, 各原因占合计)、
-- 复转军人及退役士兵情况、在校学生的地区与户口所在地及民族等情况、职业技能鉴定机构的社会鉴定人数、社会捐赠情况 各项的和
create procedure P_Count10
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        Z.计划 as 计划招生数,
        Z.录取 as 实际录取数人数,
        isnull(round(Z.录取 * 100.0 / nullif(Z.计划, 0), 2), 0) as 实际录取数比例,
        Z.报到 as 实际报到数人数,
        isnull(round(Z.报到 * 100.0 / nullif(Z.录取, 0), 2), 0) as 实际报到数比例,
        Y.毕业生 as 毕业生数,
        Y.就业 as 就业人数,
        isnull(round(Y.就业 * 100.0 / nullif(Y.毕业生, 0), 2), 0) as 就业比例,
        Y.普通高中生毕业生 as 普通高中生毕业生数,
        Y.普通高中生就业 as 普通高中生就业数,
        isnull(round(Y.普通高中生就业 * 100.0 / nullif(Y.普通高中生毕业生, 0), 2), 0) as 普通高中生比例,
        Y.三校生毕业生 as 三校生毕业生数,
        Y.三校生就业 as 三校生就业数,
        isnull(round(Y.三校生就业 * 100.0 / nullif(Y.三校生毕业生, 0), 2), 0) as 三校生比例,
        Y.[3加2毕业生] as [3加2毕业生数],
        Y.[3加2就业] as [3加2就业数],
        isnull(round(Y.[3加2就业] * 100.0 / nullif(Y.[3加2毕业生], 0), 2), 0) as [3加2比例],
        Y.五年制高职毕业生 as 五年制高职毕业生数,
        Y.五年制高职就业 as 五年制高职就业数,
        isnull(round(Y.五年制高职就业 * 100.0 / nullif(Y.五年制高职毕业生, 0), 2), 0) as 五年制高职比例,
        Y.基于高考的知识加技能招生毕业生 as 基于高考的知识加技能招生毕业生数,
        Y.基于高考的知识加技能招生就业 as 基于高考的知识加技能招生就业数,
        isnull(round(Y.基于高考的知识加技能招生就业 * 100.0 / nullif(Y.基于高考的知识加技能招生毕业生, 0), 2), 0) as 基于高考的知识加技能招生比例,
        Y.基于高考直接招生毕业生 as 基于高考直接招生毕业生数,
        Y.基于高考直接招生就业 as 基于高考直接招生就业数,
        isnull(round(Y.基于高考直接招生就业 * 100.0 / nullif(Y.基于高考直接招生毕业生, 0), 2), 0) as 基于高考直接招生比例,
        Y.对口招生毕业生 as 对口招生毕业生数,
        Y.对口招生就业 as 对口招生就业数,
        isnull(round(Y.对口招生就业 * 100.0 / nullif(Y.对口招生毕业生, 0), 2), 0) as 对口招生比例,
        Y.单独考试招生毕业生 as 单独考试招生毕业生数,
        Y.单独考试招生就业 as 单独考试招生就业数,
        isnull(round(Y.单独考试招生就业 * 100.0 / nullif(Y.单独考试招生毕业生, 0), 2), 0) as 单独考试招生比例,
        Y.综合评价招生毕业生 as 综合评价招生毕业生数,
        Y.综合评价招生就业 as 综合评价招生就业数,
        isnull(round(Y.综合评价招生就业 * 100.0 / nullif(Y.综合评价招生毕业生, 0), 2), 0) as 综合评价招生比例,
        Y.中高职贯通的招生毕业生 as 中高职贯通的招生毕业生数,
        Y.中高职贯通的招生就业 as 中高职贯通的招生就业数,
        isnull(round(Y.中高职贯通的招生就业 * 100.0 / nullif(Y.中高职贯通的招生毕业生, 0), 2), 0) as 中高职贯通的招生比例,
        Y.技能拔尖人才免试招生毕业生 as 技能拔尖人才免试招生毕业生数,
        Y.技能拔尖人才免试招生就业 as 技能拔尖人才免试招生就业数,
        isnull(round(Y.技能拔尖人才免试招生就业 * 100.0 / nullif(Y.技能拔尖人才免试招生毕业生, 0), 2), 0) as 技能拔尖人才免试招生比例,
        Y.其他毕业生 as 其他毕业生数,
        Y.其他就业 as 其他就业数,
        isnull(round(Y.其他就业 * 100.0 / nullif(Y.其他毕业生, 0), 2), 0) as [762其他比例],
        P.毕业生 as 上届毕业生情况,
        P.年底就业 as [12月31日就业人数],
        isnull(round(P.年底就业 * 100.0 / nullif(P.毕业生, 0), 2), 0) as [12月31日就业比例],
        Y.满意 as 用人单位满意度情况人数,
        isnull(round(Y.满意 * 100.0 / nullif(Y.毕业生, 0), 2), 0) as 用人单位满意度情况比例,
        Y.一般满意 as 一般满意人数,
        isnull(round(Y.一般满意 * 100.0 / nullif(Y.毕业生, 0), 2), 0) as 一般满意比例,
        Y.不满意 as 不满意人数,
        isnull(round(Y.不满意 * 100.0 / nullif(Y.毕业生, 0), 2), 0) as 不满意比例,
        B.合计 as 学生报考本校原因人数,
        isnull(round(B.合计 * 100.0 / nullif(Z.报到, 0), 2), 0) as 学生报考本校原因比例,
        B.专业爱好 as 专业爱好人数,
        isnull(round(B.专业爱好 * 100.0 / nullif(B.合计, 0), 2), 0) as 专业爱好比例,
        B.就业优势 as 就业优势人数,
        isnull(round(B.就业优势 * 100.0 / nullif(B.合计, 0), 2), 0) as 就业优势比例,
        B.技能培养 as 技能培养人数,
        isnull(round(B.技能培养 * 100.0 / nullif(B.合计, 0), 2), 0) as 技能培养比例,
        B.地理位置 as 地理位置人数,
        isnull(round(B.地理位置 * 100.0 / nullif(B.合计, 0), 2), 0) as 地理位置比例,
        B.他人推荐 as 他人推荐人数,
        isnull(round(B.他人推荐 * 100.0 / nullif(B.合计, 0), 2), 0) as 他人推荐比例,
        B.其他 as [763其他人数],
        isnull(round(B.其他 * 100.0 / nullif(B.合计, 0), 2), 0) as [763其他比例],
        F.学校当年招生总数,
        F.当年复转军人招生数,
        F.当年退役士兵招生数,
        F.学校当年在校生总数,
        F.在校生中的复转军人数,
        F.在校生中的退役士兵数,
        F.学校当年社会培训总数,
        F.社会培训中的复转军人,
        F.社会培训中的退役士兵,
        D.在校生总数 as 在校学生的地区户口所在地及民族等情况在校生总数,
        D.外省学生数 as 在校学生的地区户口所在地及民族等情况外省学生数,
        isnull(round(D.外省学生数 * 100.0 / nullif(D.在校生总数, 0), 2), 0) as 在校学生的地区户口所在地及民族等情况比例,
        D.西部地区学生数,
        isnull(round(D.西部地区学生数 * 100.0 / nullif(D.在校生总数, 0), 2), 0) as 西部地区学生数比例,
        D.农村学生数 as 常住户口所在地为农村的学生数,
        isnull(round(D.农村学生数 * 100.0 / nullif(D.在校生总数, 0), 2), 0) as 常住户口所在地为农村的学生数比例,
        D.贫困地区学生数,
        isnull(round(D.贫困地区学生数 * 100.0 / nullif(D.在校生总数, 0), 2), 0) as 贫困地区学生数比例,
        D.少数民族学生数,
        isnull(round(D.少数民族学生数 * 100.0 / nullif(D.在校生总数, 0), 2), 0) as 少数民族学生数比例,
        D.国际学生数,
        D.境外学生数,
        G.鉴定 as 学校职业技能鉴定站为社会鉴定总数,
        X.捐赠 as 学校获得社会捐赠的总数
    from (
        select isnull(sum(计划招生数), 0) as 计划, isnull(sum(实际录取数), 0) as 录取, isnull(sum(实际报到数), 0) as 报到
        from 开设专业 where 学校代码 = @school and 学年 = @year
    ) Z
        cross join (
            select count(1) as 毕业生,
                count(case when 是否就业 = N'是' then 1 end) as 就业,
                count(case when 招生类型 = N'普通高中生' then 1 end) as 普通高中生毕业生,
                count(case when 招生类型 = N'普通高中生' and 是否就业 = N'是' then 1 end) as 普通高中生就业,
                count(case when 招生类型 = N'三校生' then 1 end) as 三校生毕业生,
                count(case when 招生类型 = N'三校生' and 是否就业 = N'是' then 1 end) as 三校生就业,
                count(case when 招生类型 = N'3加2' then 1 end) as [3加2毕业生],
                count(case when 招生类型 = N'3加2' and 是否就业 = N'是' then 1 end) as [3加2就业],
                count(case when 招生类型 = N'五年制高职' then 1 end) as 五年制高职毕业生,
                count(case when 招生类型 = N'五年制高职' and 是否就业 = N'是' then 1 end) as 五年制高职就业,
                count(case when 招生类型 = N'基于高考的知识加技能招生' then 1 end) as 基于高考的知识加技能招生毕业生,
                count(case when 招生类型 = N'基于高考的知识加技能招生' and 是否就业 = N'是' then 1 end) as 基于高考的知识加技能招生就业,
                count(case when 招生类型 = N'基于高考直接招生' then 1 end) as 基于高考直接招生毕业生,
                count(case when 招生类型 = N'基于高考直接招生' and 是否就业 = N'是' then 1 end) as 基于高考直接招生就业,
                count(case when 招生类型 = N'对口招生' then 1 end) as 对口招生毕业生,
                count(case when 招生类型 = N'对口招生' and 是否就业 = N'是' then 1 end) as 对口招生就业,
                count(case when 招生类型 = N'单独考试招生' then 1 end) as 单独考试招生毕业生,
                count(case when 招生类型 = N'单独考试招生' and 是否就业 = N'是' then 1 end) as 单独考试招生就业,
                count(case when 招生类型 = N'综合评价招生' then 1 end) as 综合评价招生毕业生,
                count(case when 招生类型 = N'综合评价招生' and 是否就业 = N'是' then 1 end) as 综合评价招生就业,
                count(case when 招生类型 = N'中高职贯通的招生' then 1 end) as 中高职贯通的招生毕业生,
                count(case when 招生类型 = N'中高职贯通的招生' and 是否就业 = N'是' then 1 end) as 中高职贯通的招生就业,
                count(case when 招生类型 = N'技能拔尖人才免试招生' then 1 end) as 技能拔尖人才免试招生毕业生,
                count(case when 招生类型 = N'技能拔尖人才免试招生' and 是否就业 = N'是' then 1 end) as 技能拔尖人才免试招生就业,
                count(case when 招生类型 = N'其他' then 1 end) as 其他毕业生,
                count(case when 招生类型 = N'其他' and 是否就业 = N'是' then 1 end) as 其他就业,
                count(case when 用人单位满意度 = N'满意' then 1 end) as 满意,
                count(case when 用人单位满意度 = N'一般满意' then 1 end) as 一般满意,
                count(case when 用人单位满意度 = N'不满意' then 1 end) as 不满意
            from 应届毕业生信息表 where 学校代码 = @school and 学年 = @year
        ) Y
        cross join (
            select count(1) as 毕业生, count(case when 年底就业 = N'是' then 1 end) as 年底就业
            from 应届毕业生信息表 where 学校代码 = @school and 学年 = convert(nvarchar(10), convert(int, @year) - 1)
        ) P
        cross join (
            select isnull(sum(专业爱好), 0) as 专业爱好, isnull(sum(就业优势), 0) as 就业优势, isnull(sum(技能培养), 0) as 技能培养, isnull(sum(地理位置), 0) as 地理位置, isnull(sum(他人推荐), 0) as 他人推荐, isnull(sum(其他), 0) as 其他,
                isnull(sum(专业爱好), 0) + isnull(sum(就业优势), 0) + isnull(sum(技能培养), 0) + isnull(sum(地理位置), 0) + isnull(sum(他人推荐), 0) + isnull(sum(其他), 0) as 合计
            from 学生报考本校原因 where 学校代码 = @school and 学年 = @year
        ) B
        cross join (
            select isnull(sum(学校当年招生总数), 0) as 学校当年招生总数,
                isnull(sum(当年复转军人招生数), 0) as 当年复转军人招生数,
                isnull(sum(当年退役士兵招生数), 0) as 当年退役士兵招生数,
                isnull(sum(学校当年在校生总数), 0) as 学校当年在校生总数,
                isnull(sum(在校生中的复转军人数), 0) as 在校生中的复转军人数,
                isnull(sum(在校生中的退役士兵数), 0) as 在校生中的退役士兵数,
                isnull(sum(学校当年社会培训总数), 0) as 学校当年社会培训总数,
                isnull(sum(社会培训中的复转军人), 0) as 社会培训中的复转军人,
                isnull(sum(社会培训中的退役士兵), 0) as 社会培训中的退役士兵
            from 复转军人及退役士兵情况 where 学校代码 = @school and 学年 = @year
        ) F
        cross join (
            select isnull(sum(在校生总数), 0) as 在校生总数,
                isnull(sum(外省学生数), 0) as 外省学生数,
                isnull(sum(西部地区学生数), 0) as 西部地区学生数,
                isnull(sum(农村学生数), 0) as 农村学生数,
                isnull(sum(贫困地区学生数), 0) as 贫困地区学生数,
                isnull(sum(少数民族学生数), 0) as 少数民族学生数,
                isnull(sum(国际学生数), 0) as 国际学生数,
                isnull(sum(境外学生数), 0) as 境外学生数
            from 在校学生的地区与户口所在地及民族等情况 where 学校代码 = @school and 学年 = @year
        ) D
        cross join (select isnull(sum(社会鉴定人数), 0) as 鉴定 from 职业技能鉴定机构 where 学校代码 = @school and 学年 = @year) G
        cross join (select isnull(sum(捐赠金额), 0) as 捐赠 from 社会捐赠情况 where 学校代码 = @school and 学年 = @year) X
end
GO

-- 适应社会需求能力 (第11部分): 生均财政拨款 (财政经常性补助收入 / 全日制高职在校生数)、生均设备与用房 (按折合在校生数)、
-- 每百名学生教学用计算机、生均工位; 课程设置 的课程结构: 公式一 = (B类 + C类) / 总课程数, 公式二 = C类 / 总课程数, 公式三 = A类 / 总课程数;
-- 双师素质专任教师比例、订单培养学生比例、兼职教师课酬、企业提供的设备值、专业数、学生数、直接就业率、政府购买服务与技术服务到款额
create procedure P_Count11
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        isnull(round(I.财政经常性补助收入 * 1.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 年生均财政拨款水平,
        isnull(round(B.教学科研仪器设备值 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 生均教学仪器设备值,
        isnull(round(B.教学行政用房面积 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 生均教学及辅助行政办公用房面积,
        isnull(round(B.教学用计算机数 * 100 * 1.0 / nullif(S.折合在校生数, 0), 2), 0) as 每百名学生拥有教学用终端,
        isnull(round(B.校内实践教学工位数 * 1.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 生均校内实践教学工位数,
        isnull(round((K.B类 + K.C类) * 100.0 / nullif(K.课程, 0), 2), 0) as 公式一,
        isnull(round(K.C类 * 100.0 / nullif(K.课程, 0), 2), 0) as 公式二,
        isnull(round(K.A类 * 100.0 / nullif(K.课程, 0), 2), 0) as 公式三,
        isnull(round(J.双师素质 * 100.0 / nullif(J.专任教师数, 0), 2), 0) as 双师型教师比例,
        K.A类 as A类课程,
        K.B类 as B类课程,
        K.C类 as C类课程,
        K.课程 as 总课程数,
        isnull(round(H.订单 * 100.0 / nullif(S.全日制高职在校生数, 0), 2), 0) as 企业订单学生所占比例,
        O.聘请兼职教师费用 as 年支付企业兼职教师课酬,
        H.设备 as 企业提供的校内实践教学设备值,
        Z.专业数 as 专业总数,
        S.全日制高职在校生数 as 学生人数,
        isnull(round(Y.就业 * 100.0 / nullif(Y.毕业生, 0), 2), 0) as 直接就业率,
        I.政府购买服务到款额,
        H.技术服务 as 技术服务到款额
    from (
        select isnull(sum(财政经常性补助收入), 0) as 财政经常性补助收入, isnull(sum(政府购买服务到款额), 0) as 政府购买服务到款额
        from 经费收入基本信息 where 学校代码 = @school and 学年 = @year
    ) I
        cross join (select isnull(sum(聘请兼职教师费用), 0) as 聘请兼职教师费用 from 经费支出基本信息 where 学校代码 = @school and 学年 = @year) O
        cross join (
            select isnull(sum(教学科研仪器设备值), 0) as 教学科研仪器设备值, isnull(sum(教学行政用房面积), 0) as 教学行政用房面积,
                isnull(sum(教学用计算机数), 0) as 教学用计算机数, isnull(sum(校内实践教学工位数), 0) as 校内实践教学工位数
            from 基本办学条件 where 学校代码 = @school and 学年 = @year
        ) B
        cross join (
            select count(1) as 课程, count(case when 课程类型 like N'A类%' then 1 end) as A类,
                count(case when 课程类型 like N'B类%' then 1 end) as B类, count(case when 课程类型 like N'C类%' then 1 end) as C类
            from 课程设置 where 学校代码 = @school and 学年 = @year
        ) K
        cross join (
            select count(case when 类别 = '611' then 1 end) as 专任教师数, count(case when 类别 = '611' and 双师素质 = N'是' then 1 end) as 双师素质
            from View_教师
        ) J
        cross join (
            select isnull(sum(订单培养人数), 0) as 订单, isnull(sum(提供设备值), 0) as 设备, isnull(sum(技术服务收入), 0) as 技术服务
            from 校企合作 where 学校代码 = @school and 学年 = @year
        ) H
        cross join (select count(1) as 专业数 from 开设专业 where 学校代码 = @school and 学年 = @year) Z
        cross join (select count(1) as 毕业生, count(case when 是否就业 = N'是' then 1 end) as 就业 from 应届毕业生信息表 where 学校代码 = @school and 学年 = @year) Y
        cross join View_在校生数 S
end
GO

-- 课程设置中各专业(方向)的课时按课程类型的结构: 比例为占该专业(方向)总课时数的百分比 (anlifxi 第9部分的列表)
create view 课程设置_专业课程类型结构 as
select 专业代码, 专业名称, 专业方向代码, 专业方向名称, 总课时数,
    A类课时数, isnull(round(A类课时数 * 100.0 / nullif(总课时数, 0), 2), 0) as A类比例,
    B类课时数, isnull(round(B类课时数 * 100.0 / nullif(总课时数, 0), 2), 0) as B类比例,
    C类课时数, isnull(round(C类课时数 * 100.0 / nullif(总课时数, 0), 2), 0) as C类比例,
    课证融通课程课时数, isnull(round(课证融通课程课时数 * 100.0 / nullif(总课时数, 0), 2), 0) as 课证融通课程比例
from (
    select 专业代码, 专业名称, 专业方向代码, 专业方向名称, isnull(sum(课时数), 0) as 总课时数,
        isnull(sum(case when 课程类型 like N'A类%' then 课时数 end), 0) as A类课时数,
        isnull(sum(case when 课程类型 like N'B类%' then 课时数 end), 0) as B类课时数,
        isnull(sum(case when 课程类型 like N'C类%' then 课时数 end), 0) as C类课时数,
        isnull(sum(case when 课证融通 = N'是' then 课时数 end), 0) as 课证融通课程课时数
    from 课程设置 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
    group by 专业代码, 专业名称, 专业方向代码, 专业方向名称
) T
GO

-- 同上, 按课程属性 (公共课 为 公共基础课)
create view 课程设置_专业课程属性结构 as
select 专业代码, 专业名称, 专业方向代码, 专业方向名称, 总课时数,
    公共课课时数, isnull(round(公共课课时数 * 100.0 / nullif(总课时数, 0), 2), 0) as 公共课比例,
    专业基础课课时数, isnull(round(专业基础课课时数 * 100.0 / nullif(总课时数, 0), 2), 0) as 专业基础课比例,
    专业课课时数, isnull(round(专业课课时数 * 100.0 / nullif(总课时数, 0), 2), 0) as 专业课比例
from (
    select 专业代码, 专业名称, 专业方向代码, 专业方向名称, isnull(sum(课时数), 0) as 总课时数,
        isnull(sum(case when 课程属性 = N'公共基础课' then 课时数 end), 0) as 公共课课时数,
        isnull(sum(case when 课程属性 = N'专业基础课' then 课时数 end), 0) as 专业基础课课时数,
        isnull(sum(case when 课程属性 = N'专业课' then 课时数 end), 0) as 专业课课时数
    from 课程设置 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
    group by 专业代码, 专业名称, 专业方向代码, 专业方向名称
) T
GO

-- 专业与课程建设 (第9部分): 开设专业 (重点专业、特色专业 国家级/省级, 比例占专业设置总数)、课程设置 (精品课程 国家级/省级)、
-- 校内专任教师授课情况、应届毕业生的职业资格证书 (证书种类数 为证书等级 中级及以上的不同证书名称数);
-- 专业课程类型结构、专业课程属性结构 为各专业的合计行 (列表见 课程设置_专业课程类型结构、课程设置_专业课程属性结构)
create procedure P_Count12
as
begin
    declare @school nvarchar(20), @year nvarchar(10)
    select top 1 @school = CurrentSchoolID, @year = CurrentYear from 当前学校
    select
        Z.专业数 as 专业设置总数,
        Z.招生 as 招生专业数,
        Z.新增 as 新增专业数,
        Z.停招 as 停招专业数,
        Z.撤销 as 撤销专业数,
        Z.重点国家级 as 重点专业国家级,
        Z.重点省级 as 重点专业省级,
        isnull(round(Z.重点国家级 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 重点专业为国家级比例,
        Z.特色国家级 as 特色专业国家级,
        Z.特色省级 as 特色专业省级,
        isnull(round(Z.特色省级 * 100.0 / nullif(Z.专业数, 0), 2), 0) as 特色专业省级比例,
        K.课程 as 开设课程总数,
        K.A类 as 开设课程A类课程数,
        K.B类 as 开设课程B类课程数,
        K.C类 as 开设课程C类课程数,
        K.公共课 as 课程设置公共课,
        K.专业基础课 as 课程设置专业基础课,
        K.专业课 as 课程设置专业课,
        J.课程 as 专任教师授课情况课程总数,
        J.A类 as 专任教师授课情况A类课程数,
        J.B类 as 专任教师授课情况B类课程数,
        J.C类 as 专任教师授课情况C类课程数,
        J.公共课 as 专任教师授课情况公共课,
        J.专业基础课 as 专任教师授课情况专业基础课,
        J.专业课 as 专任教师授课情况专业课,
        K.精品国家级 as 精品课程情况国家级,
        K.精品省级 as 精品课程情况省市级,
        isnull(round((K.精品国家级 + K.精品省级) * 100.0 / nullif(K.课程, 0), 2), 0) as 精品课程情况比例,
        isnull(round(Y.证书 * 100.0 / nullif(Y.毕业生, 0), 2), 0) as 毕业生获得符合专业面向的职业资格证书率,
        Y.证书种类 as 中级及以上职业资格证书种类数,
        N'合计' as 专业课程类型结构专业代码,
        '' as 专业课程类型结构专业代码专业名称,
        '' as 专业课程类型结构专业方向代码,
        '' as 专业课程类型结构专业方向名称,
        K.总课时数 as 专业课程类型结构总课时数,
        K.A类课时数 as 专业课程类型结构课时数A类,
        isnull(round(K.A类课时数 * 100.0 / nullif(K.总课时数, 0), 2), 0) as 专业课程类型结构课时数A类比例,
        K.B类课时数 as 专业课程类型结构课时数B类,
        isnull(round(K.B类课时数 * 100.0 / nullif(K.总课时数, 0), 2), 0) as 专业课程类型结构课时数B类比例,
        K.C类课时数 as 专业课程类型结构课时数C类,
        isnull(round(K.C类课时数 * 100.0 / nullif(K.总课时数, 0), 2), 0) as 专业课程类型结构课时数C类比例,
        K.课证融通课时数 as 专业课程类型结构课证融通课程课时数,
        isnull(round(K.课证融通课时数 * 100.0 / nullif(K.总课时数, 0), 2), 0) as 专业课程类型结构课证融通课程比例,
        N'合计' as 专业课程属性结构专业代码,
        '' as 专业课程属性结构专业名称,
        '' as 专业课程属性结构专业方向代码,
        '' as 专业课程属性结构专业方向名称,
        K.总课时数 as 专业课程属性结构总课时数,
        K.公共课课时数 as 专业课程属性结构公共课课时数,
        isnull(round(K.公共课课时数 * 100.0 / nullif(K.总课时数, 0), 2), 0) as 专业课程属性结构公共课课时数比例,
        K.专业基础课课时数 as 专业课程属性结构专业基础课课时数,
        isnull(round(K.专业基础课课时数 * 100.0 / nullif(K.总课时数, 0), 2), 0) as 专业课程属性结构专业基础课比例,
        K.专业课课时数 as 专业课程属性结构专业课课时数,
        isnull(round(K.专业课课时数 * 100.0 / nullif(K.总课时数, 0), 2), 0) as 专业课程属性结构专业课比例
    from (
            select count(1) as 专业数,
                count(case when 是否招生 = N'是' then 1 end) as 招生,
                count(case when 是否新增 = N'是' then 1 end) as 新增,
                count(case when 是否停招 = N'是' then 1 end) as 停招,
                count(case when 是否撤销 = N'是' then 1 end) as 撤销,
                count(case when 重点专业 = N'国家级' then 1 end) as 重点国家级, count(case when 重点专业 = N'省级' then 1 end) as 重点省级,
                count(case when 特色专业 = N'国家级' then 1 end) as 特色国家级, count(case when 特色专业 = N'省级' then 1 end) as 特色省级
            from 开设专业 where 学校代码 = @school and 学年 = @year
        ) Z
        cross join (
            select count(1) as 课程,
                count(case when 课程类型 like N'A类%' then 1 end) as A类,
                count(case when 课程类型 like N'B类%' then 1 end) as B类,
                count(case when 课程类型 like N'C类%' then 1 end) as C类,
                count(case when 课程属性 = N'公共基础课' then 1 end) as 公共课,
                count(case when 课程属性 = N'专业基础课' then 1 end) as 专业基础课,
                count(case when 课程属性 = N'专业课' then 1 end) as 专业课,
                count(case when 精品课程 = N'国家级' then 1 end) as 精品国家级,
                count(case when 精品课程 = N'省级' then 1 end) as 精品省级,
                isnull(sum(课时数), 0) as 总课时数,
                isnull(sum(case when 课程类型 like N'A类%' then 课时数 end), 0) as A类课时数,
                isnull(sum(case when 课程类型 like N'B类%' then 课时数 end), 0) as B类课时数,
                isnull(sum(case when 课程类型 like N'C类%' then 课时数 end), 0) as C类课时数,
                isnull(sum(case when 课程属性 = N'公共基础课' then 课时数 end), 0) as 公共课课时数,
                isnull(sum(case when 课程属性 = N'专业基础课' then 课时数 end), 0) as 专业基础课课时数,
                isnull(sum(case when 课程属性 = N'专业课' then 课时数 end), 0) as 专业课课时数,
                isnull(sum(case when 课证融通 = N'是' then 课时数 end), 0) as 课证融通课时数
            from 课程设置 where 学校代码 = @school and 学年 = @year
        ) K
        cross join (
            select count(1) as 课程,
                count(case when 课程类型 like N'A类%' then 1 end) as A类,
                count(case when 课程类型 like N'B类%' then 1 end) as B类,
                count(case when 课程类型 like N'C类%' then 1 end) as C类,
                count(case when 课程属性 = N'公共基础课' then 1 end) as 公共课,
                count(case when 课程属性 = N'专业基础课' then 1 end) as 专业基础课,
                count(case when 课程属性 = N'专业课' then 1 end) as 专业课
            from 校内专任教师授课情况 where 学校代码 = @school and 学年 = @year
        ) J
        cross join (
            select count(1) as 毕业生, count(case when 职业资格证书 = N'是' then 1 end) as 证书,
                count(distinct case when 证书等级 in (N'中级', N'高级', N'技师', N'高级技师') then 证书名称 end) as 证书种类
            from 应届毕业生信息表 where 学校代码 = @school and 学年 = @year
        ) Y
end
GO

-- 数据检测: 课程代码维护 (DA_LessionInfo) 中当前学年的 课程设置 未填的课程 (/teacher/coursesettingtable.aspx)
create view View_coursesettingtable as
select ID, 授课年级, 课程代码, 课程名称, 所属专业代码, 所属专业名称, 专业方向代码, 专业方向名称, 课程类型, 课程属性, 课程性质
from DA_LessionInfo
where 课程代码 not in (select 课程代码 from 课程设置
    where 课程代码 is not null and 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校))
GO

-- 课程代码维护中的课程与当前学年各类教师授课情况中它的授课记录数: xnzy 校内专任教师, xnjk 校内兼课人员, xwjz 校外兼职教师, xwjk 校外兼课教师
-- (/teacher/nolessioncheck.aspx 列出四者都为 0 的课程)
create view View_nolessioncheck as
select L.ID, L.课程代码, L.课程名称, L.所属专业代码, L.所属专业名称, L.专业方向代码, L.专业方向名称, L.课程类型, L.课程属性, L.课程性质,
    (select count(1) from View_授课 T where T.类别 = '611' and T.课程代码 = L.课程代码) as xnzy,
    (select count(1) from View_授课 T where T.类别 = '621' and T.课程代码 = L.课程代码) as xnjk,
    (select count(1) from View_授课 T where T.类别 = '631' and T.课程代码 = L.课程代码) as xwjz,
    (select count(1) from View_授课 T where T.类别 = '641' and T.课程代码 = L.课程代码) as xwjk
from DA_LessionInfo L
GO

-- 当前学年 校内专任教师基本情况、校内兼课人员基本情况 中教工号不在 人员基本情况信息表 的行 (/jiance1.aspx);
-- init 为分页的键, 两表的行分别取 序号 的 2 倍和 2 倍加 1, 不会重复
create view 教工号与基础数据不相符 as
select 序号 * 2 as init, N'校内专任教师基本情况' as 表名, 序号, 教工号, 姓名
from 校内专任教师基本情况
where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
    and isnull(教工号, '') not in (select 教工号 from 人员基本情况信息表 where 教工号 is not null)
union all
select 序号 * 2 + 1, N'校内兼课人员基本情况', 序号, 教工号, 姓名
from 校内兼课人员基本情况
where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
    and isnull(教工号, '') not in (select 教工号 from 人员基本情况信息表 where 教工号 is not null)
GO

-- 数据校验规则 (/teacher/notbaseinfo.aspx 依次执行 Sqls, 列出其结果): isn 规则号, tableName 所查的表单, message 错误信息
create table ErrorSql (
    isn int identity(1,1) primary key,
    tableName nvarchar(100),
    Sqls nvarchar(max),
    message nvarchar(500)
)
GO

-- 数据关系 (/teacher/relationaldata.aspx): 专业（方向）数: 基础数据的专业、专业方向数与当前学年开设专业的情况
create view View_Relationaldata as
select (select count(1) from DA_DisciplineInfo) as 专业数,
    (select count(1) from DA_DisciplineAspect) as 专业方向数,
    count(1) as 开设专业数,
    count(case when 是否招生 = N'是' then 1 end) as 招生专业数,
    count(case when 是否新增 = N'是' then 1 end) as 新增专业数,
    count(case when 是否停招 = N'是' then 1 end) as 停招专业数,
    count(case when 是否撤销 = N'是' then 1 end) as 撤销专业数
from 开设专业
where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
GO

-- 学生人数: 基础数据 (班级代码) 的学生数、当前学年的在校生 (View_在校生数) 与应届毕业生数
create view View_Relational_men_data as
select (select count(1) from 班级代码) as 班级学生数, S.在校生总数, S.全日制在校生数, S.全日制高职在校生数, S.折合在校生数,
    (select count(1) from 应届毕业生信息表
        where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)) as 应届毕业生数
from View_在校生数 S
GO

-- 经费: 当前学年的收入与支出 (万元); 财政投入 = 财政经常性补助收入 + 中央地方财政专项投入,
-- 日常教学经费 = 实验实训耗材 + 实习专项 + 聘请兼职教师费用 + 体育维持费 + 其他日常教学经费
create view View_Relational_Jingfei as
select I.学费收入 + I.财政经常性补助收入 + I.中央地方财政专项投入 + I.社会捐赠金额 + I.其他收入 as 学校总收入, I.学费收入,
    I.财政经常性补助收入 + I.中央地方财政专项投入 as 财政投入,
    O.征地 + O.基础设施建设 + O.设备采购 + O.教学改革及研究 + O.师资建设 + O.图书购置费 + O.实验实训耗材 + O.实习专项 + O.聘请兼职教师费用 + O.体育维持费 + O.其他日常教学经费 + O.其他支出 as 学校总支出,
    O.实验实训耗材 + O.实习专项 + O.聘请兼职教师费用 + O.体育维持费 + O.其他日常教学经费 as 日常教学经费
from (
    select isnull(sum(学费收入), 0) as 学费收入, isnull(sum(财政经常性补助收入), 0) as 财政经常性补助收入,
        isnull(sum(中央地方财政专项投入), 0) as 中央地方财政专项投入, isnull(sum(社会捐赠金额), 0) as 社会捐赠金额,
        isnull(sum(其他收入), 0) as 其他收入
    from 经费收入基本信息 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
) I
    cross join (
    select isnull(sum(征地), 0) as 征地,
        isnull(sum(基础设施建设), 0) as 基础设施建设,
        isnull(sum(设备采购), 0) as 设备采购,
        isnull(sum(教学改革及研究), 0) as 教学改革及研究,
        isnull(sum(师资建设), 0) as 师资建设,
        isnull(sum(图书购置费), 0) as 图书购置费,
        isnull(sum(实验实训耗材), 0) as 实验实训耗材,
        isnull(sum(实习专项), 0) as 实习专项,
        isnull(sum(聘请兼职教师费用), 0) as 聘请兼职教师费用,
        isnull(sum(体育维持费), 0) as 体育维持费,
        isnull(sum(其他日常教学经费), 0) as 其他日常教学经费,
        isnull(sum(其他支出), 0) as 其他支出
    from 经费支出基本信息 where 学校代码 in (select CurrentSchoolID from 当前学校) and 学年 in (select CurrentYear from 当前学校)
) O
GO

-- 表单的字段设置 (/teacher/FormsAdd.aspx 添加字段时写入, /teacher/Forms.aspx 与表的列一同列出): FormID 为 DA_FormInfo.ID,
-- 真实字段 为表中的列名, 字段名称 为显示的名称, display yes/no 是否显示, 排序 为显示的次序, template 为数据格式 (校验, 如 validate:number);
-- 字段的类型、长度即表中列的类型、长度
create table DA_FormField (
    ID int identity(1,1) primary key,
    FormID int,
    字段名称 nvarchar(100),
    真实字段 nvarchar(100),
    display nvarchar(10),
    备注 nvarchar(500),
    排序 int,
    template nvarchar(500)
)
GO
