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
