-- 新站点的初始数据. 管理员 admin, 密码 123456 (存储为 MD5(MD5(密码)), 小写十六进制).
insert into [User] (LoginName, LoginPassWord, UserName, UserNo, TeamID, UserType, UserSate, DepName, ErJiYuanxi, AuditLevel, Question, Answer)
values (N'admin', '14e1b600b1fd579f47433b88e8d85291', N'管理员', '', 0, 1, 2, '', '', 0, N'我的学校', N'职业学院')
GO

-- 学校代码为空: 管理员在 /teacher/SchoolInfo_Manager.aspx 首次保存时填写, 之后锁定
insert into 当前学校 (CurrentSchoolID, CurrentYear, ReadOnly, Bulletin) values ('', '2024', 'r', '')
GO

insert into 版本记录 (version, webversion, 更新内容) values ('2.19', '2.19', N'状态数据采集系统')
GO

-- 采集时间段: 年月日、年月、年 格式的日期的起止
insert into DB_DateTime (sign, 名称, statrtime, endtime) values ('1', N'年月日', '1900-01-01', '2099-12-31')
insert into DB_DateTime (sign, 名称, statrtime, endtime) values ('2', N'年月', '1900-01-01', '2099-12-31')
insert into DB_DateTime (sign, 名称, statrtime, endtime) values ('3', N'年', '1900-01-01', '2099-12-31')
GO

-- 课程代码维护的下拉选项 (添加、修改课程; 课程导入只收这些授课年级)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'开课设置课程类型', N'A类（纯理论课）', N'A类（纯理论课）', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'开课设置课程类型', N'B类（理论+实践课）', N'B类（理论+实践课）', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'开课设置课程类型', N'C类（纯实践课）', N'C类（纯实践课）', 3)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'课程属性类别', N'公共基础课', N'公共基础课', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'课程属性类别', N'专业基础课', N'专业基础课', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'课程属性类别', N'专业课', N'专业课', 3)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'开课设置课程性质', N'必修课', N'必修课', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'开课设置课程性质', N'选修课', N'选修课', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内专任教师授课情况授课年级', N'2014级', N'2014级', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内专任教师授课情况授课年级', N'2015级', N'2015级', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内专任教师授课情况授课年级', N'2016级', N'2016级', 3)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内专任教师授课情况授课年级', N'2017级', N'2017级', 4)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内专任教师授课情况授课年级', N'2018级', N'2018级', 5)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内专任教师授课情况授课年级', N'其他（混合级）', N'其他（混合级）', 6)
GO

-- 专业库 (2015版专业目录) 中的几个专业, 供专业方向维护选择 (完整的目录另行载入)
insert into [2015_专业库表] (专业大类代码, 专业大类名称, 专业小类代码, 专业小类名称, 专业代码, 专业名称) values ('61', N'电子信息大类', '6102', N'计算机类', '610201', N'计算机应用技术')
insert into [2015_专业库表] (专业大类代码, 专业大类名称, 专业小类代码, 专业小类名称, 专业代码, 专业名称) values ('61', N'电子信息大类', '6102', N'计算机类', '610205', N'软件技术')
insert into [2015_专业库表] (专业大类代码, 专业大类名称, 专业小类代码, 专业小类名称, 专业代码, 专业名称) values ('63', N'财经商贸大类', '6303', N'财务会计类', '630302', N'会计')
GO

-- 人员基本情况的下拉选项 (人员基本情况的添加、修改与导入)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'民族', N'汉族', N'汉族', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'民族', N'回族', N'回族', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'民族', N'其他', N'其他', 3)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内兼课学历', N'研究生', N'研究生', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内兼课学历', N'本科', N'本科', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内兼课学历', N'专科', N'专科', 3)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内兼课学位', N'博士', N'博士', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内兼课学位', N'硕士', N'硕士', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'校内兼课学位', N'学士', N'学士', 3)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'专业技术职务等级', N'正高级', N'正高级', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'专业技术职务等级', N'副高级', N'副高级', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'专业技术职务等级', N'中级', N'中级', 3)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'专业技术职务等级', N'初级', N'初级', 4)
GO

-- 数据表单: 学校概况 (单行), 培训项目 (多行). Excel 模板为 web/ExcelTemplate/A<编号> <tablename>.xls, 工作表 <tablename>,
-- 第 2 行为列名, 数据自第 3 行第 1 列(序号)起; toexamine0~4 为 1 时列表显示 添加、查看、编辑、导入、全部删除
insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, tablename, SheelName, RowStartIndex, CellStartIndex, CellCount, RowStartIndex2, CellStartIndex2, CellCount2,
    表单类型, 行级管理, ExceRead, ExcelImport, 导入导出忽略列, 导入导出忽略列2, orderasc, orderno, RoleDisplay, toexamine0, toexamine1, toexamine2, toexamine3, toexamine4,
    OrderWidth, UserWidth, 读取基本数据)
values (N'学校概况', '1.1', N'学校概况', N'学校概况', N'A1-1学校概况', 3, 1, 4, 3, 1, 4,
    '0', '0', '1', '1', N'[学校代码],[学年],[录入人],[二级院系]', N'[学校代码],[学年],[录入人],[二级院系]', 1, 1, 'block', '1', '1', '1', '1', '1',
    '60', '80', '0')
GO

insert into DA_FormInfo (表单名称, 编号, 软件显示表单名称, tablename, SheelName, RowStartIndex, CellStartIndex, CellCount, RowStartIndex2, CellStartIndex2, CellCount2,
    表单类型, 行级管理, ExceRead, ExcelImport, 导入导出忽略列, 导入导出忽略列2, orderasc, orderno, RoleDisplay, toexamine0, toexamine1, toexamine2, toexamine3, toexamine4,
    OrderWidth, UserWidth, 读取基本数据)
values (N'培训项目', '2.1', N'培训项目', N'培训项目', N'A2-1培训项目', 3, 1, 5, 3, 1, 5,
    '1', '0', '1', '1', N'[学校代码],[学年],[录入人],[二级院系]', N'[学校代码],[学年],[录入人],[二级院系]', 2, 2, 'block', '1', '1', '1', '1', '1',
    '60', '80', '0')
GO

-- 表单的下拉选项 (Types 为 列名 或 表单名称+列名)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'举办者类型', N'公办', N'公办', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'举办者类型', N'民办', N'民办', 2)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'培训项目培训类型', N'社会培训', N'社会培训', 1)
insert into 下拉选择数据 (Types, Keys, Value, OrderNo) values (N'培训项目培训类型', N'企业培训', N'企业培训', 2)
GO

-- 表单树: 左侧菜单中的分组
insert into FromTree (IDS, BH, FTabelName)
select convert(varchar(50), A.ID) + ',' + convert(varchar(50), B.ID), '1', N'学校基本信息'
from DA_FormInfo A, DA_FormInfo B where A.表单名称 = N'学校概况' and B.表单名称 = N'培训项目'
GO

-- 采集员 collector, 密码 123456 (学生类用户: 采集员框架), 其角色可填报两个数据表单
insert into [User] (LoginName, LoginPassWord, UserName, UserNo, TeamID, UserType, UserSate, DepName, ErJiYuanxi, AuditLevel, Question, Answer)
values (N'collector', '14e1b600b1fd579f47433b88e8d85291', N'数据采集员', '', 0, 3, 2, '', '', 0, N'我的学校', N'职业学院')
GO

insert into DA_Authority (职务, 工作机构, 内容, 角色职责描述)
select N'数据采集员', N'教务处', ',' + convert(varchar(50), A.ID) + ',' + convert(varchar(50), B.ID) + ',', N'填报学校概况、培训项目'
from DA_FormInfo A, DA_FormInfo B where A.表单名称 = N'学校概况' and B.表单名称 = N'培训项目'
GO

insert into DA_RoleConfig (教工编号, 角色)
select U.UserID, A.角色 from [User] U, DA_Authority A where U.LoginName = N'collector' and A.职务 = N'数据采集员' and A.工作机构 = N'教务处'
GO

-- 数据填报情况页 (/teacher/Data_Search.aspx): Sign 为 组-号 的行是母表单(分组), 组-号-号 的行是其子表单; 两个表单是一组的子表单.
-- 审核列不导入导出; toexamine0~4 存其序号(0~4), 该页的复选框按此显示 新建、查看、更新、导入、删除
update DA_FormInfo set Sign = N'1-1-1',
    导入导出忽略列 = 导入导出忽略列 + N',[审核人],[审核状态],[审核类型]', 导入导出忽略列2 = 导入导出忽略列2 + N',[审核人],[审核状态],[审核类型]',
    toexamine0 = '0', toexamine2 = '2', toexamine3 = '3', toexamine4 = '4'
where 表单名称 in (N'学校概况', N'培训项目')
GO

-- 采集员角色的 内容 写成 ID,ID (角色管理页写入的形式): 填报查询 (UserDA.SearchUserData) 以 id in (内容) 读取角色的表单
update DA_Authority set 内容 = (select convert(varchar(50), A.ID) + ',' + convert(varchar(50), B.ID)
    from DA_FormInfo A, DA_FormInfo B where A.表单名称 = N'学校概况' and B.表单名称 = N'培训项目')
where 职务 = N'数据采集员' and 工作机构 = N'教务处'
GO

-- 数据校验规则 (/teacher/notbaseinfo.aspx 依次执行, 列出其查出的行): 当前学年采集的数据中与基础数据不相符的行
insert into ErrorSql (tableName, Sqls, message) values (N'校内专任教师基本情况',
    N'select 序号, 教工号, 姓名 from 校内专任教师基本情况 where 学年 in (select CurrentYear from 当前学校) and isnull(教工号, '''') not in (select 教工号 from 人员基本情况信息表 where 教工号 is not null)',
    N'教工号不在人员基本情况信息表中')
insert into ErrorSql (tableName, Sqls, message) values (N'开设专业',
    N'select 序号, 专业代码, 专业名称 from 开设专业 where 学年 in (select CurrentYear from 当前学校) and isnull(专业代码, '''') not in (select 专业代码 from DA_DisciplineInfo where 专业代码 is not null)',
    N'专业代码不在专业代码维护中')
insert into ErrorSql (tableName, Sqls, message) values (N'课程设置',
    N'select 序号, 专业代码, 课程代码, 课程名称 from 课程设置 where 学年 in (select CurrentYear from 当前学校) and isnull(课程代码, '''') not in (select 课程代码 from DA_LessionInfo where 课程代码 is not null)',
    N'课程代码不在课程代码维护中')
GO

-- Excel 导出 (/ExportExcel.aspx 与 NorlaVan): DA_FormInfo.ExcelImportUserID 为正在导出的用户的 ',<UserID>' 列表 (导出时接在其后, 故为空串而非 null);
-- ImportTotal 为网络版填报包中的表单 (TableName 为 表单名称), 导出时 ImportType 置 1, 导出一个置回 0
update DA_FormInfo set ExcelImportUserID = '' where 表单名称 in (N'学校概况', N'培训项目')
insert into ImportTotal (TableName, ImportType) values (N'学校概况', 0)
insert into ImportTotal (TableName, ImportType) values (N'培训项目', 0)
GO

-- 模板表单 (/TemplateForm.aspx?TypesFormID=1&OperateType=Add|Edit|View): 类型 Types 下的表单 TypesForm, Url 为 web/ 下的 GB2312 静态页面
insert into Types (TypesName, InOut, SubTypesName, Part, TypesNameOrder, SubTypesNameOrderNo, FlashUrl) values (N'数据表单', '', N'培训项目', '', 1, 1, '')
insert into TypesForm (TypesID, TableName, FormName, Url, OrderNo) select max(TypesID), N'培训项目', N'培训项目', N'Template/培训项目.html', 1 from Types
GO
