-- Tables and stored procedures that the data layer (BrariVio) calls.

CREATE TABLE dbo.X_Users
(
    U_Id int IDENTITY(1,1) PRIMARY KEY,
    U_Name varchar(50),
    U_Pass varchar(50),
    U_Question varchar(50),
    U_Answer varchar(50),
    U_RegTime varchar(50)
)
GO

CREATE TABLE dbo.X_Message
(
    M_Id int IDENTITY(1,1) PRIMARY KEY,
    M_Name varchar(50),
    M_NeiRong varchar(max),
    M_FaJianRen varchar(50),
    M_ShouJianRen varchar(50),
    M_Times varchar(50),
    M_ZhuangTai varchar(50)
)
GO

CREATE PROCEDURE dbo.WelberelMessage_RegUser
    @U_Name varchar(50),
    @U_Pass varchar(50),
    @U_Question varchar(50),
    @U_Answer varchar(50),
    @U_RegTime varchar(50)
AS
    INSERT INTO dbo.X_Users (U_Name, U_Pass, U_Question, U_Answer, U_RegTime)
    VALUES (@U_Name, @U_Pass, @U_Question, @U_Answer, @U_RegTime)
GO

CREATE PROCEDURE dbo.WelberelMessage_SearchUName
    @U_Name varchar(50)
AS
    SELECT COUNT(*) FROM dbo.X_Users WHERE U_Name = @U_Name
GO

CREATE PROCEDURE dbo.WelberelMessage_UserLogin
    @U_Name varchar(50),
    @U_Pass varchar(50)
AS
    SELECT COUNT(*) FROM dbo.X_Users WHERE U_Name = @U_Name AND U_Pass = @U_Pass
GO

CREATE PROCEDURE dbo.WelberelMessage_LosePassWord
    @U_Name varchar(50)
AS
    SELECT U_Pass, U_Question, U_Answer FROM dbo.X_Users WHERE U_Name = @U_Name
GO

CREATE PROCEDURE dbo.WelberelMessage_NewMessage
    @ZhuangTai varchar(50),
    @FaJianRen varchar(50),
    @ShouJianRen varchar(50),
    @Title varchar(50),
    @NeiRong varchar(max),
    @Times varchar(50)
AS
    INSERT INTO dbo.X_Message (M_ZhuangTai, M_FaJianRen, M_ShouJianRen, M_Name, M_NeiRong, M_Times)
    VALUES (@ZhuangTai, @FaJianRen, @ShouJianRen, @Title, @NeiRong, @Times)
GO

CREATE PROCEDURE dbo.WelberelMessage_ShowMessage
    @M_Id int
AS
    SELECT M_NeiRong FROM dbo.X_Message WHERE M_Id = @M_Id
GO

CREATE PROCEDURE dbo.WelberelMessage_DelShouJianBoxMessage
    @M_Id varchar(50)
AS
    DELETE FROM dbo.X_Message WHERE M_Id = @M_Id
GO

CREATE PROCEDURE dbo.WelberelMessage_DelFaJianBoxMessage
    @M_Id varchar(50)
AS
    DELETE FROM dbo.X_Message WHERE M_Id = @M_Id
GO
