-- 新站点的初始数据. 管理员 admin, 密码 123456 (存储为 MD5(MD5(密码)), 小写十六进制).
insert into [User] (LoginName, LoginPassWord, UserName, UserNo, TeamID, UserType, UserSate, DepName, ErJiYuanxi, AuditLevel, Question, Answer)
values (N'admin', '14e1b600b1fd579f47433b88e8d85291', N'管理员', '', 0, 1, 2, '', '', 0, N'我的学校', N'职业学院')
GO

insert into 当前学校 (CurrentSchoolID, CurrentYear, ReadOnly, Bulletin) values ('10000', '2024', 'r', '')
GO

insert into 版本记录 (version, webversion, 更新内容) values ('2.19', '2.19', N'状态数据采集系统')
GO
