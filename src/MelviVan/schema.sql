CREATE TABLE Sys_Dictionary (DicId INT PRIMARY KEY, DicNo VARCHAR(50), Config TEXT, DBSql TEXT, Enable INT);
CREATE TABLE Sys_DictionaryList (DicId INT, DicName VARCHAR(100), DicValue VARCHAR(100), OrderNo INT);
CREATE TABLE Sys_Role (RoleId INT PRIMARY KEY, ParentId INT, RoleName VARCHAR(50), Enable INT);
