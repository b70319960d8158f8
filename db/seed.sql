-- 新站点的初始数据. 管理员 admin, 密码 123456 (存储为 MD5(MD5(密码)), 小写十六进制).
insert into [User] (LoginName, LoginPassWord, UserName, UserNo, TeamID, UserType, UserSate, DepName, ErJiYuanxi, AuditLevel, Question, Answer)
values (N'admin', '14e1b600b1fd579f47433b88e8d85291', N'管理员', '', 0, 1, 2, '', '', 0, N'我的学校', N'职业学院')
GO

insert into 当前学校 (CurrentSchoolID, CurrentYear, ReadOnly, Bulletin) values ('10000', '2024', 'r', '')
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
