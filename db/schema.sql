-- IxraDex database schema for MariaDB (stands in for SQL Server).
-- Load:  mysql --default-character-set=utf8mb4 ixradex < db/schema.sql
-- Everything is created under sql_mode MSSQL: [bracketed] and "double-quoted" names are identifiers,
-- strings use single quotes, || concatenates. Procedures keep that mode when they run.
-- Re-runnable without losing data: tables are created only when missing, routines are replaced,
-- the first user is inserted only when missing.
-- Procedure parameters carry the C# SqlParameter names without '@'; a parameter the caller does not
-- send arrives as NULL (as a SQL Server default would), and is read as "all" / empty / default.
-- Column names equal parameter names in many places, and inside a procedure a bare name means the
-- parameter, so every column reference in a procedure body is qualified with its table alias.

SET NAMES utf8mb4;
SET sql_mode = 'MSSQL';
ALTER DATABASE CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;

-- =====================================================================================
-- Tables
-- =====================================================================================

CREATE TABLE IF NOT EXISTS [用户管理] (
    [ID]        INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [用户名]    VARCHAR(50)  NOT NULL,
    [密码]      VARCHAR(100) COLLATE utf8mb4_bin NOT NULL,
    [姓名]      VARCHAR(50)  NOT NULL DEFAULT '',
    [权限]      VARCHAR(20)  NOT NULL DEFAULT '操作员',
    [创建时间]  DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    [修改时间]  DATETIME NULL,
    UNIQUE KEY [UX_用户管理_用户名] ([用户名])
);

CREATE TABLE IF NOT EXISTS [记录_日志_项目运行日志] (
    [AID]          BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [工位号]       VARCHAR(50)  NULL,
    [日志类型]     VARCHAR(50)  NULL,
    [TaskID]       VARCHAR(100) NULL,
    [请求CMD]      VARCHAR(100) NULL,
    [请求FROM]     VARCHAR(50)  NULL,
    [请求TO]       VARCHAR(50)  NULL,
    [请求时间]     DATETIME(3)  NOT NULL,
    [请求内容]     LONGTEXT NULL,
    [请求内容安全] LONGTEXT NULL,
    [响应时间]     DATETIME(3)  NULL,
    [响应内容]     LONGTEXT NULL,
    KEY [IX_日志_请求时间] ([请求时间])
);

CREATE TABLE IF NOT EXISTS [报警记录] (
    [ID]            BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [工位号]        VARCHAR(50)  NULL,
    [TagTypeCodeID] INT NULL,
    [TagID]         VARCHAR(50)  NULL,
    [报警内容]      VARCHAR(200) NULL,
    [报警等级]      VARCHAR(20)  NULL,
    [开始时间]      DATETIME(3)  NOT NULL,
    [结束时间]      DATETIME(3)  NULL,
    [持续秒数]      DECIMAL(18,3) NULL,
    KEY [IX_报警_TagID] ([TagID], [结束时间]),
    KEY [IX_报警_开始时间] ([开始时间])
);

CREATE TABLE IF NOT EXISTS [设备状态记录] (
    [ID]        BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [工位号]    VARCHAR(50) NULL,
    [设备状态]  VARCHAR(50) NULL,
    [变化时间]  DATETIME(3) NOT NULL,
    KEY [IX_设备状态_工位] ([工位号], [变化时间])
);

CREATE TABLE IF NOT EXISTS [工件管理] (
    [ID]          INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [机型号]      VARCHAR(50)  NOT NULL,
    [说明]        VARCHAR(200) NULL,
    [加油量]      DECIMAL(18,4) NOT NULL DEFAULT 0,
    [抽油量]      DECIMAL(18,4) NOT NULL DEFAULT 0,
    [密度]        DECIMAL(18,4) NOT NULL DEFAULT 0,
    [残油量上限]  DECIMAL(18,4) NOT NULL DEFAULT 0,
    [残油量下限]  DECIMAL(18,4) NOT NULL DEFAULT 0,
    [创建时间]    DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    [修改时间]    DATETIME NULL,
    UNIQUE KEY [UX_工件管理_机型号] ([机型号])
);

CREATE TABLE IF NOT EXISTS [工具管理] (
    [ID]               INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [工具名称]         VARCHAR(100) NOT NULL,
    [说明]             VARCHAR(200) NULL,
    [校准值]           DECIMAL(18,4) NULL,
    [校准时间]         DATETIME NULL,
    [使用次数]         INT NOT NULL DEFAULT 0,
    [使用次数变更时间] DATETIME NULL,
    [创建时间]         DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    [修改时间]         DATETIME NULL
);

CREATE TABLE IF NOT EXISTS [过站记录] (
    [ID]        BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [发动机号]  VARCHAR(100) NULL,
    [机型号]    VARCHAR(50)  NULL,
    [工单号]    VARCHAR(100) NULL,
    [托盘号]    VARCHAR(50)  NULL,
    [工位号]    VARCHAR(50)  NULL,
    [工位名称]  VARCHAR(50)  NULL,
    [到站时间]  DATETIME(3)  NOT NULL,
    [离站时间]  DATETIME(3)  NULL,
    [停站时间]  INT NULL,
    [称重重量]  DECIMAL(18,4) NULL,
    [加油量]    DECIMAL(18,4) NULL,
    [抽油量]    DECIMAL(18,4) NULL,
    [油密度]    DECIMAL(18,4) NULL,
    [操作者]    VARCHAR(50)  NULL,
    KEY [IX_过站_发动机_工位] ([发动机号], [工位号]),
    KEY [IX_过站_到站时间] ([到站时间])
);

-- One row per engine weighing. Hanging: the 空中 row is made at OP10's request work, gets 进站重量
-- (before oil) at OP10's save and 离站重量/放油量/残油量 (after oil) at OP20's save.
-- Ground: the 地面 row gets its one weight as 离站重量 at the save.
CREATE TABLE IF NOT EXISTS [称重记录] (
    [ID]          BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [工位号]      VARCHAR(50)  NULL,
    [称重类型]    VARCHAR(20)  NULL,
    [发动机号]    VARCHAR(100) NULL,
    [机型号]      VARCHAR(50)  NULL,
    [工单号]      VARCHAR(100) NULL,
    [托盘号]      VARCHAR(50)  NULL,
    [进站重量]    DECIMAL(18,4) NOT NULL DEFAULT 0,
    [离站重量]    DECIMAL(18,4) NOT NULL DEFAULT 0,
    [加油量]      DECIMAL(18,4) NOT NULL DEFAULT 0,
    [抽油量]      DECIMAL(18,4) NOT NULL DEFAULT 0,
    [密度]        DECIMAL(18,4) NOT NULL DEFAULT 0,
    [残油量上限]  DECIMAL(18,4) NOT NULL DEFAULT 0,
    [残油量下限]  DECIMAL(18,4) NOT NULL DEFAULT 0,
    [放油量]      DECIMAL(18,4) NOT NULL DEFAULT 0,
    [残油量]      DECIMAL(18,4) NOT NULL DEFAULT 0,
    [合格标志]    INT NOT NULL DEFAULT 0,
    [水含量]      DECIMAL(18,4) NOT NULL DEFAULT 0,
    [数据来源]    VARCHAR(50)  NULL,
    [操作者]      VARCHAR(50)  NULL,
    [是否完成]    INT NOT NULL DEFAULT 0,
    [判定说明]    VARCHAR(200) NULL,
    [完成工位号]  VARCHAR(50)  NULL,
    [创建时间]    DATETIME(3)  NOT NULL,
    [放油前时间]  DATETIME(3)  NULL,
    [完成时间]    DATETIME(3)  NULL,
    KEY [IX_称重_发动机] ([发动机号], [称重类型]),
    KEY [IX_称重_工位_发动机] ([工位号], [发动机号]),
    KEY [IX_称重_创建时间] ([创建时间])
);

CREATE TABLE IF NOT EXISTS [称重曲线段] (
    [ID]          BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [工位号]      VARCHAR(50)  NULL,
    [发动机号]    VARCHAR(100) NULL,
    [机型号]      VARCHAR(50)  NULL,
    [开始时间]    DATETIME(3)  NOT NULL,
    [结束时间]    DATETIME(3)  NULL,
    [持续秒数]    DECIMAL(18,3) NULL,
    [称重记录ID]  BIGINT NULL,
    [点数]        INT NOT NULL DEFAULT 0,
    [最大重量]    DECIMAL(18,4) NULL,
    [最小重量]    DECIMAL(18,4) NULL,
    [平均重量]    DECIMAL(18,4) NULL,
    [是否异常]    INT NOT NULL DEFAULT 0,
    [异常说明]    VARCHAR(100) NULL,
    KEY [IX_曲线段_称重记录] ([称重记录ID]),
    KEY [IX_曲线段_开始时间] ([开始时间])
);

CREATE TABLE IF NOT EXISTS [称重曲线点] (
    [ID]        BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    [段ID]      BIGINT NOT NULL,
    [序号]      INT NOT NULL,
    [采样时间]  DATETIME(3) NULL,
    [重量]      DECIMAL(18,4) NULL,
    UNIQUE KEY [UX_曲线点_段_序号] ([段ID], [序号])
);

-- The first user.
INSERT INTO [用户管理] ([用户名], [密码], [姓名], [权限], [创建时间], [修改时间])
SELECT 'admin', 'admin', '管理员', '管理员', NOW(), NOW() FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM [用户管理] u WHERE u.[用户名] = 'admin');

-- =====================================================================================
-- Functions and procedures
-- =====================================================================================

DELIMITER $$

DROP FUNCTION IF EXISTS [getdate] $$
CREATE FUNCTION [getdate]() RETURNS DATETIME(3) NOT DETERMINISTIC NO SQL
RETURN NOW(3) $$

-- Text time ('yyyy-MM-dd HH:mm:ss.fff', 'yyyy-MM-dd', ...) to DATETIME(3); NULL when blank or unreadable.
DROP FUNCTION IF EXISTS [fn_文本时间] $$
CREATE FUNCTION [fn_文本时间](t VARCHAR(40)) RETURNS DATETIME(3) DETERMINISTIC NO SQL
BEGIN
    IF t IS NULL OR TRIM(t) = '' THEN RETURN NULL; END IF;
    RETURN CAST(REPLACE(TRIM(t), 'T', ' ') AS DATETIME(3));
END $$

-- ------------------------------ 用户管理 ------------------------------

DROP PROCEDURE IF EXISTS [用户管理_登录验证] $$
CREATE PROCEDURE [用户管理_登录验证](IN 用户名 VARCHAR(50), IN 密码 VARCHAR(100))
BEGIN
    -- The user name ignores case, the password does not.
    SELECT u.[姓名] AS [姓名], u.[权限] AS [权限]
    FROM [用户管理] u
    WHERE u.[用户名] = TRIM(用户名)
      AND u.[密码] = 密码 COLLATE utf8mb4_bin
    LIMIT 1;
END $$

DROP PROCEDURE IF EXISTS [用户管理_分页查询] $$
CREATE PROCEDURE [用户管理_分页查询](IN 用户名 VARCHAR(50), IN PageCurrent INT, IN PageSize INT,
                                     OUT PageCount INT, OUT ItemCount INT)
BEGIN
    DECLARE v_kw VARCHAR(50) DEFAULT COALESCE(TRIM(用户名), '');
    DECLARE v_size BIGINT DEFAULT CASE WHEN PageSize IS NULL OR PageSize < 1 THEN 100 ELSE PageSize END;
    DECLARE v_page BIGINT DEFAULT CASE WHEN PageCurrent IS NULL OR PageCurrent < 1 THEN 1 ELSE PageCurrent END;
    DECLARE v_offset BIGINT;
    SET v_offset = (v_page - 1) * v_size;

    SELECT COUNT(*) INTO ItemCount FROM [用户管理] u
    WHERE v_kw = '' OR u.[用户名] LIKE CONCAT('%', v_kw, '%') OR u.[姓名] LIKE CONCAT('%', v_kw, '%');
    SET PageCount = CEIL(ItemCount / v_size);

    -- 密码 is returned (no grid column shows it): the edit dialog fills its password box from it.
    SELECT u.[ID] AS [ID], u.[用户名] AS [用户名], u.[密码] AS [密码], u.[姓名] AS [姓名], u.[权限] AS [权限],
           u.[创建时间] AS [创建时间], u.[修改时间] AS [修改时间]
    FROM [用户管理] u
    WHERE v_kw = '' OR u.[用户名] LIKE CONCAT('%', v_kw, '%') OR u.[姓名] LIKE CONCAT('%', v_kw, '%')
    ORDER BY u.[创建时间] DESC, u.[ID] DESC
    LIMIT v_offset, v_size;
END $$

DROP PROCEDURE IF EXISTS [用户管理_增加] $$
CREATE PROCEDURE [用户管理_增加](IN 用户名 VARCHAR(50), IN 密码 VARCHAR(100), IN 姓名 VARCHAR(50), IN 权限 VARCHAR(20))
BEGIN
    IF EXISTS (SELECT 1 FROM [用户管理] u WHERE u.[用户名] = 用户名) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '用户名已存在';
    END IF;
    INSERT INTO [用户管理] ([用户名], [密码], [姓名], [权限], [创建时间], [修改时间])
    VALUES (用户名, 密码, 姓名, 权限, NOW(), NOW());
    SELECT 1 AS [result], LAST_INSERT_ID() AS [ID];
END $$

DROP PROCEDURE IF EXISTS [用户管理_编辑] $$
CREATE PROCEDURE [用户管理_编辑](IN ID INT, IN 用户名 VARCHAR(50), IN 密码 VARCHAR(100), IN 姓名 VARCHAR(50), IN 权限 VARCHAR(20))
BEGIN
    IF EXISTS (SELECT 1 FROM [用户管理] u WHERE u.[用户名] = 用户名 AND u.[ID] <> ID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '用户名已存在';
    END IF;
    UPDATE [用户管理] u
    SET u.[用户名] = 用户名, u.[密码] = 密码, u.[姓名] = 姓名, u.[权限] = 权限, u.[修改时间] = NOW()
    WHERE u.[ID] = ID;
    SELECT 1 AS [result], ID AS [ID];
END $$

DROP PROCEDURE IF EXISTS [用户管理_删除] $$
CREATE PROCEDURE [用户管理_删除](IN ID INT)
BEGIN
    DELETE u FROM [用户管理] u WHERE u.[ID] = ID;
    SELECT CASE WHEN ROW_COUNT() > 0 THEN 1 ELSE 0 END AS [result];
END $$

-- ------------------------------ 运行日志 ------------------------------

DROP PROCEDURE IF EXISTS [Event_Log_Request] $$
CREATE PROCEDURE [Event_Log_Request](IN 工位号 VARCHAR(50), IN 日志类型 VARCHAR(50), IN TaskID VARCHAR(100),
                                     IN 请求CMD VARCHAR(100), IN 请求FROM VARCHAR(50), IN 请求TO VARCHAR(50),
                                     IN 请求时间 VARCHAR(40), IN 请求内容 LONGTEXT, IN 请求内容安全 LONGTEXT)
BEGIN
    INSERT INTO [记录_日志_项目运行日志]
        ([工位号], [日志类型], [TaskID], [请求CMD], [请求FROM], [请求TO], [请求时间], [请求内容], [请求内容安全])
    VALUES (COALESCE(工位号, ''), 日志类型, TaskID, 请求CMD, 请求FROM, 请求TO,
            COALESCE([fn_文本时间](请求时间), NOW(3)), 请求内容, 请求内容安全);
    SELECT LAST_INSERT_ID() AS [AID];
END $$

DROP PROCEDURE IF EXISTS [Event_Log_Respond] $$
CREATE PROCEDURE [Event_Log_Respond](IN AID BIGINT, IN 响应时间 VARCHAR(40), IN 响应内容 LONGTEXT)
BEGIN
    -- A later response is added below the earlier ones.
    UPDATE [记录_日志_项目运行日志] l
    SET l.[响应内容] = CASE WHEN l.[响应内容] IS NULL OR l.[响应内容] = '' THEN 响应内容
                            WHEN 响应内容 IS NULL THEN l.[响应内容]
                            ELSE CONCAT(l.[响应内容], CHAR(10 USING utf8mb4), 响应内容) END,
        l.[响应时间] = COALESCE([fn_文本时间](响应时间), NOW(3))
    WHERE l.[AID] = AID;
END $$

-- ------------------------------ 报警 / 设备状态 ------------------------------

DROP PROCEDURE IF EXISTS [Event_Alarm_Start] $$
CREATE PROCEDURE [Event_Alarm_Start](IN OpName VARCHAR(50), IN TagTypeCodeID INT, IN AlarmText VARCHAR(200),
                                     IN AlarmLevel VARCHAR(20), IN ChangeTime VARCHAR(40), IN TagID VARCHAR(50))
BEGIN
    -- One open alarm per TagID: a second start while it is open does nothing.
    IF NOT EXISTS (SELECT 1 FROM [报警记录] a WHERE a.[TagID] = TagID AND a.[结束时间] IS NULL) THEN
        INSERT INTO [报警记录] ([工位号], [TagTypeCodeID], [TagID], [报警内容], [报警等级], [开始时间])
        VALUES (COALESCE(OpName, ''), TagTypeCodeID, TagID, AlarmText, AlarmLevel,
                COALESCE([fn_文本时间](ChangeTime), NOW(3)));
    END IF;
END $$

DROP PROCEDURE IF EXISTS [Event_Alarm_End] $$
CREATE PROCEDURE [Event_Alarm_End](IN OpName VARCHAR(50), IN TagTypeCodeID INT, IN AlarmText VARCHAR(200),
                                   IN AlarmLevel VARCHAR(20), IN ChangeTime VARCHAR(40), IN TagID VARCHAR(50))
BEGIN
    DECLARE v_t DATETIME(3) DEFAULT COALESCE([fn_文本时间](ChangeTime), NOW(3));
    UPDATE [报警记录] a
    SET a.[结束时间] = GREATEST(v_t, a.[开始时间]),
        a.[持续秒数] = TIMESTAMPDIFF(MICROSECOND, a.[开始时间], GREATEST(v_t, a.[开始时间])) / 1000000
    WHERE a.[TagID] = TagID AND a.[结束时间] IS NULL;
END $$

DROP PROCEDURE IF EXISTS [Query_AlarmData] $$
CREATE PROCEDURE [Query_AlarmData](IN OpName VARCHAR(50))
BEGIN
    -- Always one row. With no station given, every station's open alarms, each prefixed by its station.
    DECLARE v_op VARCHAR(50) DEFAULT COALESCE(TRIM(OpName), '');
    SELECT COUNT(*) AS [COUNT],
           COALESCE(GROUP_CONCAT(CASE WHEN v_op = '' THEN CONCAT(a.[工位号], ':', COALESCE(a.[报警内容], ''))
                                      ELSE COALESCE(a.[报警内容], '') END
                                 ORDER BY a.[开始时间], a.[ID] SEPARATOR '；'), '') AS [TEXT]
    FROM [报警记录] a
    WHERE a.[结束时间] IS NULL AND (v_op = '' OR a.[工位号] = v_op);
END $$

DROP PROCEDURE IF EXISTS [Event_DeviceStatus_Change] $$
CREATE PROCEDURE [Event_DeviceStatus_Change](IN OpName VARCHAR(50), IN DeviceStatus VARCHAR(50), IN ChangeTime VARCHAR(40))
BEGIN
    INSERT INTO [设备状态记录] ([工位号], [设备状态], [变化时间])
    VALUES (COALESCE(OpName, ''), DeviceStatus, COALESCE([fn_文本时间](ChangeTime), NOW(3)));
END $$

-- ------------------------------ 工件管理 ------------------------------

DROP PROCEDURE IF EXISTS [工件管理_分页查询] $$
CREATE PROCEDURE [工件管理_分页查询](IN 机型号 VARCHAR(50), IN PageCurrent INT, IN PageSize INT,
                                     OUT PageCount INT, OUT ItemCount INT)
BEGIN
    DECLARE v_kw VARCHAR(50) DEFAULT COALESCE(TRIM(机型号), '');
    DECLARE v_size BIGINT DEFAULT CASE WHEN PageSize IS NULL OR PageSize < 1 THEN 100 ELSE PageSize END;
    DECLARE v_page BIGINT DEFAULT CASE WHEN PageCurrent IS NULL OR PageCurrent < 1 THEN 1 ELSE PageCurrent END;
    DECLARE v_offset BIGINT;
    SET v_offset = (v_page - 1) * v_size;

    SELECT COUNT(*) INTO ItemCount FROM [工件管理] w
    WHERE v_kw = '' OR w.[机型号] LIKE CONCAT('%', v_kw, '%');
    SET PageCount = CEIL(ItemCount / v_size);

    SELECT w.[ID] AS [ID], w.[机型号] AS [机型号], w.[说明] AS [说明], w.[加油量] AS [加油量], w.[抽油量] AS [抽油量],
           w.[密度] AS [密度], w.[残油量上限] AS [残油量上限], w.[残油量下限] AS [残油量下限],
           w.[创建时间] AS [创建时间], w.[修改时间] AS [修改时间]
    FROM [工件管理] w
    WHERE v_kw = '' OR w.[机型号] LIKE CONCAT('%', v_kw, '%')
    ORDER BY w.[创建时间] DESC, w.[ID] DESC
    LIMIT v_offset, v_size;
END $$

DROP PROCEDURE IF EXISTS [工件管理_增加] $$
CREATE PROCEDURE [工件管理_增加](IN 机型号 VARCHAR(50), IN 说明 VARCHAR(200), IN 加油量 DECIMAL(18,4),
                                 IN 抽油量 DECIMAL(18,4), IN 密度 DECIMAL(18,4),
                                 IN 残油量上限 DECIMAL(18,4), IN 残油量下限 DECIMAL(18,4))
BEGIN
    DECLARE v_model VARCHAR(50) DEFAULT COALESCE(TRIM(机型号), '');
    IF EXISTS (SELECT 1 FROM [工件管理] w WHERE w.[机型号] = v_model) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '机型号已存在';
    END IF;
    INSERT INTO [工件管理] ([机型号], [说明], [加油量], [抽油量], [密度], [残油量上限], [残油量下限], [创建时间], [修改时间])
    VALUES (v_model, COALESCE(说明, ''), COALESCE(加油量, 0), COALESCE(抽油量, 0), COALESCE(密度, 0),
            COALESCE(残油量上限, 0), COALESCE(残油量下限, 0), NOW(), NOW());
    SELECT 1 AS [result], LAST_INSERT_ID() AS [ID], '新增成功' AS [msg];
END $$

DROP PROCEDURE IF EXISTS [工件管理_编辑] $$
CREATE PROCEDURE [工件管理_编辑](IN ID INT, IN 机型号 VARCHAR(50), IN 说明 VARCHAR(200), IN 加油量 DECIMAL(18,4),
                                 IN 抽油量 DECIMAL(18,4), IN 密度 DECIMAL(18,4),
                                 IN 残油量上限 DECIMAL(18,4), IN 残油量下限 DECIMAL(18,4))
BEGIN
    DECLARE v_model VARCHAR(50) DEFAULT COALESCE(TRIM(机型号), '');
    IF EXISTS (SELECT 1 FROM [工件管理] w WHERE w.[机型号] = v_model AND w.[ID] <> ID) THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '机型号已存在';
    END IF;
    UPDATE [工件管理] w
    SET w.[机型号] = v_model, w.[说明] = COALESCE(说明, ''),
        w.[加油量] = COALESCE(加油量, 0), w.[抽油量] = COALESCE(抽油量, 0), w.[密度] = COALESCE(密度, 0),
        w.[残油量上限] = COALESCE(残油量上限, 0), w.[残油量下限] = COALESCE(残油量下限, 0),
        w.[修改时间] = NOW()
    WHERE w.[ID] = ID;
    SELECT 1 AS [result], ID AS [ID], '修改成功' AS [msg];
END $$

DROP PROCEDURE IF EXISTS [工件管理_删除] $$
CREATE PROCEDURE [工件管理_删除](IN ID INT)
BEGIN
    DELETE w FROM [工件管理] w WHERE w.[ID] = ID;
    SELECT CASE WHEN ROW_COUNT() > 0 THEN 1 ELSE 0 END AS [result];
END $$

-- ------------------------------ 工具管理 ------------------------------

DROP PROCEDURE IF EXISTS [工具管理_分页查询] $$
CREATE PROCEDURE [工具管理_分页查询](IN 工具名称 VARCHAR(100), IN PageCurrent INT, IN PageSize INT,
                                     OUT PageCount INT, OUT ItemCount INT)
BEGIN
    DECLARE v_kw VARCHAR(100) DEFAULT COALESCE(TRIM(工具名称), '');
    DECLARE v_size BIGINT DEFAULT CASE WHEN PageSize IS NULL OR PageSize < 1 THEN 100 ELSE PageSize END;
    DECLARE v_page BIGINT DEFAULT CASE WHEN PageCurrent IS NULL OR PageCurrent < 1 THEN 1 ELSE PageCurrent END;
    DECLARE v_offset BIGINT;
    SET v_offset = (v_page - 1) * v_size;

    SELECT COUNT(*) INTO ItemCount FROM [工具管理] t
    WHERE v_kw = '' OR t.[工具名称] LIKE CONCAT('%', v_kw, '%');
    SET PageCount = CEIL(ItemCount / v_size);

    SELECT t.[ID] AS [ID], t.[工具名称] AS [工具名称], t.[说明] AS [说明], t.[校准值] AS [校准值],
           t.[校准时间] AS [校准时间], t.[使用次数] AS [使用次数], t.[使用次数变更时间] AS [使用次数变更时间],
           t.[创建时间] AS [创建时间], t.[修改时间] AS [修改时间]
    FROM [工具管理] t
    WHERE v_kw = '' OR t.[工具名称] LIKE CONCAT('%', v_kw, '%')
    ORDER BY t.[创建时间] DESC, t.[ID] DESC
    LIMIT v_offset, v_size;
END $$

-- 校准值 comes from a text box as text: blank means none, anything not a number is refused.
DROP PROCEDURE IF EXISTS [工具管理_增加] $$
CREATE PROCEDURE [工具管理_增加](IN 工具名称 VARCHAR(100), IN 说明 VARCHAR(200), IN 校准值 VARCHAR(50),
                                 IN 校准时间 DATETIME, IN 使用次数 INT)
BEGIN
    DECLARE v_name VARCHAR(100) DEFAULT COALESCE(TRIM(工具名称), '');
    DECLARE v_cal VARCHAR(50) DEFAULT COALESCE(TRIM(校准值), '');
    IF v_cal <> '' AND v_cal NOT REGEXP '^[+-]?([0-9]+([.][0-9]*)?|[.][0-9]+)$' THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '校准值必须是数字';
    END IF;
    INSERT INTO [工具管理] ([工具名称], [说明], [校准值], [校准时间], [使用次数], [使用次数变更时间], [创建时间], [修改时间])
    VALUES (v_name, COALESCE(说明, ''), CASE WHEN v_cal = '' THEN NULL ELSE CAST(v_cal AS DECIMAL(18,4)) END,
            校准时间, COALESCE(使用次数, 0), NOW(), NOW(), NOW());
    SELECT 1 AS [result], LAST_INSERT_ID() AS [ID], '新增成功' AS [msg];
END $$

DROP PROCEDURE IF EXISTS [工具管理_编辑] $$
CREATE PROCEDURE [工具管理_编辑](IN ID INT, IN 工具名称 VARCHAR(100), IN 说明 VARCHAR(200), IN 校准值 VARCHAR(50),
                                 IN 校准时间 DATETIME, IN 使用次数 INT)
BEGIN
    DECLARE v_name VARCHAR(100) DEFAULT COALESCE(TRIM(工具名称), '');
    DECLARE v_cal VARCHAR(50) DEFAULT COALESCE(TRIM(校准值), '');
    IF v_cal <> '' AND v_cal NOT REGEXP '^[+-]?([0-9]+([.][0-9]*)?|[.][0-9]+)$' THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = '校准值必须是数字';
    END IF;
    -- 使用次数变更时间 moves only when 使用次数 changes (a NULL 使用次数 keeps the old count).
    UPDATE [工具管理] t
    SET t.[使用次数变更时间] = CASE WHEN 使用次数 IS NOT NULL AND 使用次数 <> t.[使用次数] THEN NOW()
                                    ELSE t.[使用次数变更时间] END,
        t.[使用次数] = COALESCE(使用次数, t.[使用次数]),
        t.[工具名称] = v_name,
        t.[说明] = COALESCE(说明, ''),
        t.[校准值] = CASE WHEN v_cal = '' THEN NULL ELSE CAST(v_cal AS DECIMAL(18,4)) END,
        t.[校准时间] = 校准时间,
        t.[修改时间] = NOW()
    WHERE t.[ID] = ID;
    SELECT 1 AS [result], ID AS [ID], '修改成功' AS [msg];
END $$

DROP PROCEDURE IF EXISTS [工具管理_删除] $$
CREATE PROCEDURE [工具管理_删除](IN ID INT)
BEGIN
    DELETE t FROM [工具管理] t WHERE t.[ID] = ID;
    SELECT CASE WHEN ROW_COUNT() > 0 THEN 1 ELSE 0 END AS [result];
END $$

-- ------------------------------ 称重 ------------------------------

DROP PROCEDURE IF EXISTS [称重_查询工件参数] $$
CREATE PROCEDURE [称重_查询工件参数](IN 机型号 VARCHAR(50))
BEGIN
    IF EXISTS (SELECT 1 FROM [工件管理] w WHERE w.[机型号] = TRIM(机型号)) THEN
        SELECT 1 AS [result], w.[ID] AS [ID], w.[加油量] AS [加油量], w.[抽油量] AS [抽油量], w.[密度] AS [密度],
               w.[残油量上限] AS [残油量上限], w.[残油量下限] AS [残油量下限]
        FROM [工件管理] w WHERE w.[机型号] = TRIM(机型号) LIMIT 1;
    ELSE
        SELECT 0 AS [result], NULL AS [ID], NULL AS [加油量], NULL AS [抽油量], NULL AS [密度],
               NULL AS [残油量上限], NULL AS [残油量下限];
    END IF;
END $$

DROP PROCEDURE IF EXISTS [称重记录_增加] $$
CREATE PROCEDURE [称重记录_增加](IN 工位号 VARCHAR(50), IN 称重类型 VARCHAR(20), IN 发动机号 VARCHAR(100),
                                 IN 机型号 VARCHAR(50), IN 工单号 VARCHAR(100), IN 托盘号 VARCHAR(50),
                                 IN 进站重量 DECIMAL(18,4), IN 离站重量 DECIMAL(18,4),
                                 IN 加油量 DECIMAL(18,4), IN 抽油量 DECIMAL(18,4), IN 密度 DECIMAL(18,4),
                                 IN 残油量上限 DECIMAL(18,4), IN 残油量下限 DECIMAL(18,4),
                                 IN 放油量 DECIMAL(18,4), IN 残油量 DECIMAL(18,4), IN 合格标志 INT,
                                 IN 水含量 DECIMAL(18,4), IN 数据来源 VARCHAR(50), IN 操作者 VARCHAR(50),
                                 IN 是否完成 INT)
BEGIN
    INSERT INTO [称重记录] ([工位号], [称重类型], [发动机号], [机型号], [工单号], [托盘号], [进站重量], [离站重量],
                            [加油量], [抽油量], [密度], [残油量上限], [残油量下限], [放油量], [残油量], [合格标志],
                            [水含量], [数据来源], [操作者], [是否完成], [完成工位号], [创建时间], [完成时间])
    VALUES (工位号, 称重类型, 发动机号, 机型号, 工单号, 托盘号, COALESCE(进站重量, 0), COALESCE(离站重量, 0),
            COALESCE(加油量, 0), COALESCE(抽油量, 0), COALESCE(密度, 0), COALESCE(残油量上限, 0), COALESCE(残油量下限, 0),
            COALESCE(放油量, 0), COALESCE(残油量, 0), COALESCE(合格标志, 0), COALESCE(水含量, 0), 数据来源, 操作者,
            COALESCE(是否完成, 0),
            CASE WHEN 是否完成 = 1 THEN 工位号 END,
            NOW(3),
            CASE WHEN 是否完成 = 1 THEN NOW(3) END);
    SELECT 1 AS [result], LAST_INSERT_ID() AS [ID];
END $$

-- The newest 空中 record of the engine that has a before-oil weight.
DROP PROCEDURE IF EXISTS [称重记录_查询放油前] $$
CREATE PROCEDURE [称重记录_查询放油前](IN 发动机号 VARCHAR(100))
BEGIN
    DECLARE v_id BIGINT;
    SELECT r.[ID] INTO v_id FROM [称重记录] r
    WHERE r.[发动机号] = 发动机号 AND r.[称重类型] = '空中' AND r.[进站重量] > 0
    ORDER BY r.[创建时间] DESC, r.[ID] DESC LIMIT 1;
    IF v_id IS NULL THEN
        SELECT 0 AS [result], NULL AS [ID], NULL AS [进站重量], NULL AS [加油量], NULL AS [抽油量], NULL AS [密度];
    ELSE
        SELECT 1 AS [result], r.[ID] AS [ID], r.[进站重量] AS [进站重量], r.[加油量] AS [加油量],
               r.[抽油量] AS [抽油量], r.[密度] AS [密度]
        FROM [称重记录] r WHERE r.[ID] = v_id;
    END IF;
END $$

-- The newest record of that station and engine, of any type.
DROP PROCEDURE IF EXISTS [称重记录_查询最新] $$
CREATE PROCEDURE [称重记录_查询最新](IN 工位号 VARCHAR(50), IN 发动机号 VARCHAR(100))
BEGIN
    DECLARE v_id BIGINT;
    SELECT r.[ID] INTO v_id FROM [称重记录] r
    WHERE r.[工位号] = 工位号 AND r.[发动机号] = 发动机号
    ORDER BY r.[创建时间] DESC, r.[ID] DESC LIMIT 1;
    IF v_id IS NULL THEN
        SELECT 0 AS [result], NULL AS [ID], NULL AS [进站重量], NULL AS [加油量], NULL AS [抽油量], NULL AS [密度];
    ELSE
        SELECT 1 AS [result], r.[ID] AS [ID], r.[进站重量] AS [进站重量], r.[加油量] AS [加油量],
               r.[抽油量] AS [抽油量], r.[密度] AS [密度]
        FROM [称重记录] r WHERE r.[ID] = v_id;
    END IF;
END $$

-- result is the quality flag: 1 合格, 2 不合格 (or the record could not be updated); msg says why.
--   空中放油前: stores 进站重量 (and 水含量) and answers 1.
--   地面 / 空中放油后: stores 离站重量, 放油量, 残油量, 水含量, 合格标志, completes the record, and answers
--   1 when 残油量下限 <= 残油量 <= 残油量上限 (the record's limits, taken from 工件管理 when it was made), else 2.
DROP PROCEDURE IF EXISTS [称重记录_完成更新] $$
CREATE PROCEDURE [称重记录_完成更新](IN ID BIGINT, IN 称重类型 VARCHAR(20), IN 工位号 VARCHAR(50),
                                     IN 称重重量 DECIMAL(18,4), IN 放油量 DECIMAL(18,4), IN 残油量 DECIMAL(18,4),
                                     IN 水含量 DECIMAL(18,4))
BEGIN
    DECLARE v_found INT DEFAULT 0;
    DECLARE v_upper DECIMAL(18,4);
    DECLARE v_lower DECIMAL(18,4);
    DECLARE v_rest DECIMAL(18,4) DEFAULT COALESCE(残油量, 0);
    DECLARE v_result INT;
    DECLARE v_msg VARCHAR(200);

    SELECT 1, r.[残油量上限], r.[残油量下限] INTO v_found, v_upper, v_lower
    FROM [称重记录] r WHERE r.[ID] = ID;

    IF v_found = 0 THEN
        SELECT 2 AS [result], CONCAT('称重记录不存在(ID=', COALESCE(ID, 'NULL'), ')') AS [msg];
    ELSEIF 称重类型 = '空中放油前' THEN
        UPDATE [称重记录] r
        SET r.[进站重量] = COALESCE(称重重量, 0),
            r.[水含量] = COALESCE(水含量, r.[水含量]),
            r.[放油前时间] = NOW(3)
        WHERE r.[ID] = ID;
        SELECT 1 AS [result], '放油前重量已保存' AS [msg];
    ELSEIF 称重类型 IN ('地面', '空中放油后') THEN
        IF v_rest >= v_lower AND v_rest <= v_upper THEN
            SET v_result = 1;
            SET v_msg = '合格';
        ELSE
            SET v_result = 2;
            SET v_msg = CONCAT('残油量', v_rest, '超出范围[', v_lower, ',', v_upper, ']');
        END IF;
        UPDATE [称重记录] r
        SET r.[离站重量] = COALESCE(称重重量, 0),
            r.[放油量] = COALESCE(放油量, 0),
            r.[残油量] = v_rest,
            r.[水含量] = COALESCE(水含量, 0),
            r.[合格标志] = v_result,
            r.[判定说明] = v_msg,
            r.[是否完成] = 1,
            r.[完成工位号] = 工位号,
            r.[完成时间] = NOW(3)
        WHERE r.[ID] = ID;
        SELECT v_result AS [result], v_msg AS [msg];
    ELSE
        SELECT 2 AS [result], CONCAT('未知称重类型[', COALESCE(称重类型, ''), ']') AS [msg];
    END IF;
END $$

DROP PROCEDURE IF EXISTS [称重记录_分页查询] $$
CREATE PROCEDURE [称重记录_分页查询](IN 发动机号 VARCHAR(100), IN 机型号 VARCHAR(50), IN 工单号 VARCHAR(100),
                                     IN 开始时间 VARCHAR(40), IN 结束时间 VARCHAR(40),
                                     IN PageCurrent INT, IN PageSize INT, OUT PageCount INT, OUT ItemCount INT)
BEGIN
    DECLARE v_engine VARCHAR(100) DEFAULT COALESCE(TRIM(发动机号), '');
    DECLARE v_model VARCHAR(50) DEFAULT COALESCE(TRIM(机型号), '');
    DECLARE v_order VARCHAR(100) DEFAULT COALESCE(TRIM(工单号), '');
    DECLARE v_start DATETIME(3) DEFAULT [fn_文本时间](开始时间);
    DECLARE v_end DATETIME(3) DEFAULT [fn_文本时间](结束时间);
    DECLARE v_size BIGINT DEFAULT CASE WHEN PageSize IS NULL OR PageSize < 1 THEN 100 ELSE PageSize END;
    DECLARE v_page BIGINT DEFAULT CASE WHEN PageCurrent IS NULL OR PageCurrent < 1 THEN 1 ELSE PageCurrent END;
    DECLARE v_offset BIGINT;
    SET v_offset = (v_page - 1) * v_size;

    SELECT COUNT(*) INTO ItemCount FROM [称重记录] r
    WHERE (v_engine = '' OR r.[发动机号] LIKE CONCAT('%', v_engine, '%'))
      AND (v_model = '' OR r.[机型号] LIKE CONCAT('%', v_model, '%'))
      AND (v_order = '' OR r.[工单号] LIKE CONCAT('%', v_order, '%'))
      AND (v_start IS NULL OR r.[创建时间] >= v_start)
      AND (v_end IS NULL OR r.[创建时间] < v_end);
    SET PageCount = CEIL(ItemCount / v_size);

    SELECT r.[ID] AS [ID], r.[发动机号] AS [发动机号], r.[机型号] AS [机型号], r.[工单号] AS [订单号],
           r.[称重类型] AS [称重类型], r.[托盘号] AS [托盘号], r.[进站重量] AS [进站重量], r.[离站重量] AS [离站重量],
           r.[加油量] AS [加油量], r.[抽油量] AS [抽油量], r.[放油量] AS [放油量], r.[残油量] AS [残留量],
           r.[密度] AS [油密度], r.[残油量上限] AS [残油量上限], r.[残油量下限] AS [残油量下限], r.[水含量] AS [水含量],
           r.[合格标志] AS [合格标志], r.[是否完成] AS [是否完成], r.[判定说明] AS [判定说明],
           r.[操作者] AS [操作员], r.[创建时间] AS [进站时间], COALESCE(r.[完成时间], r.[创建时间]) AS [测试时间],
           COALESCE(r.[完成工位号], r.[工位号]) AS [设备编号]
    FROM [称重记录] r
    WHERE (v_engine = '' OR r.[发动机号] LIKE CONCAT('%', v_engine, '%'))
      AND (v_model = '' OR r.[机型号] LIKE CONCAT('%', v_model, '%'))
      AND (v_order = '' OR r.[工单号] LIKE CONCAT('%', v_order, '%'))
      AND (v_start IS NULL OR r.[创建时间] >= v_start)
      AND (v_end IS NULL OR r.[创建时间] < v_end)
    ORDER BY r.[创建时间] DESC, r.[ID] DESC
    LIMIT v_offset, v_size;
END $$

-- ------------------------------ 过站记录 ------------------------------

DROP PROCEDURE IF EXISTS [过站记录_新增] $$
CREATE PROCEDURE [过站记录_新增](IN 发动机号 VARCHAR(100), IN 机型号 VARCHAR(50), IN 工单号 VARCHAR(100),
                                 IN 托盘号 VARCHAR(50), IN 工位号 VARCHAR(50), IN 工位名称 VARCHAR(50),
                                 IN 加油量 DECIMAL(18,4), IN 抽油量 DECIMAL(18,4), IN 油密度 DECIMAL(18,4),
                                 IN 操作者 VARCHAR(50))
BEGIN
    INSERT INTO [过站记录] ([发动机号], [机型号], [工单号], [托盘号], [工位号], [工位名称], [到站时间],
                            [加油量], [抽油量], [油密度], [操作者])
    VALUES (发动机号, 机型号, 工单号, 托盘号, 工位号, 工位名称, NOW(3), 加油量, 抽油量, 油密度, 操作者);
    SELECT 1 AS [result], LAST_INSERT_ID() AS [ID];
END $$

-- Closes the newest open pass of that engine at that station.
DROP PROCEDURE IF EXISTS [过站记录_完成] $$
CREATE PROCEDURE [过站记录_完成](IN 发动机号 VARCHAR(100), IN 工位号 VARCHAR(50), IN 称重重量 DECIMAL(18,4))
BEGIN
    DECLARE v_id BIGINT;
    DECLARE v_now DATETIME(3) DEFAULT NOW(3);
    SELECT p.[ID] INTO v_id FROM [过站记录] p
    WHERE p.[发动机号] = 发动机号 AND p.[工位号] = 工位号 AND p.[离站时间] IS NULL
    ORDER BY p.[到站时间] DESC, p.[ID] DESC LIMIT 1;
    IF v_id IS NULL THEN
        SELECT 0 AS [result], NULL AS [ID];
    ELSE
        UPDATE [过站记录] p
        SET p.[离站时间] = v_now,
            p.[停站时间] = TIMESTAMPDIFF(SECOND, p.[到站时间], v_now),
            p.[称重重量] = 称重重量
        WHERE p.[ID] = v_id;
        SELECT 1 AS [result], v_id AS [ID];
    END IF;
END $$

DROP PROCEDURE IF EXISTS [过站记录_分页查询] $$
CREATE PROCEDURE [过站记录_分页查询](IN 发动机号 VARCHAR(100), IN 机型号 VARCHAR(50),
                                     IN 开始时间 VARCHAR(40), IN 结束时间 VARCHAR(40),
                                     IN PageCurrent INT, IN PageSize INT, OUT PageCount INT, OUT ItemCount INT)
BEGIN
    DECLARE v_engine VARCHAR(100) DEFAULT COALESCE(TRIM(发动机号), '');
    DECLARE v_model VARCHAR(50) DEFAULT COALESCE(TRIM(机型号), '');
    DECLARE v_start DATETIME(3) DEFAULT [fn_文本时间](开始时间);
    DECLARE v_end DATETIME(3) DEFAULT [fn_文本时间](结束时间);
    DECLARE v_size BIGINT DEFAULT CASE WHEN PageSize IS NULL OR PageSize < 1 THEN 100 ELSE PageSize END;
    DECLARE v_page BIGINT DEFAULT CASE WHEN PageCurrent IS NULL OR PageCurrent < 1 THEN 1 ELSE PageCurrent END;
    DECLARE v_offset BIGINT;
    SET v_offset = (v_page - 1) * v_size;

    SELECT COUNT(*) INTO ItemCount FROM [过站记录] p
    WHERE (v_engine = '' OR p.[发动机号] LIKE CONCAT('%', v_engine, '%'))
      AND (v_model = '' OR p.[机型号] LIKE CONCAT('%', v_model, '%'))
      AND (v_start IS NULL OR p.[到站时间] >= v_start)
      AND (v_end IS NULL OR p.[到站时间] < v_end);
    SET PageCount = CEIL(ItemCount / v_size);

    SELECT p.[ID] AS [ID], p.[发动机号] AS [发动机号], p.[机型号] AS [机型号], p.[工单号] AS [工单号],
           p.[托盘号] AS [托盘号], p.[工位号] AS [工位号], p.[工位名称] AS [工位名称],
           p.[到站时间] AS [到站时间], p.[离站时间] AS [离站时间], p.[停站时间] AS [停站时间],
           p.[称重重量] AS [称重重量], p.[加油量] AS [加油量], p.[抽油量] AS [抽油量], p.[油密度] AS [油密度],
           p.[操作者] AS [操作者]
    FROM [过站记录] p
    WHERE (v_engine = '' OR p.[发动机号] LIKE CONCAT('%', v_engine, '%'))
      AND (v_model = '' OR p.[机型号] LIKE CONCAT('%', v_model, '%'))
      AND (v_start IS NULL OR p.[到站时间] >= v_start)
      AND (v_end IS NULL OR p.[到站时间] < v_end)
    ORDER BY p.[到站时间] DESC, p.[ID] DESC
    LIMIT v_offset, v_size;
END $$

-- ------------------------------ 称重曲线 ------------------------------

DROP PROCEDURE IF EXISTS [称重曲线_开始段] $$
CREATE PROCEDURE [称重曲线_开始段](IN 工位号 VARCHAR(50), IN 发动机号 VARCHAR(100), IN 机型号 VARCHAR(50))
BEGIN
    INSERT INTO [称重曲线段] ([工位号], [发动机号], [机型号], [开始时间])
    VALUES (工位号, 发动机号, 机型号, NOW(3));
    SELECT 1 AS [result], LAST_INSERT_ID() AS [ID];
END $$

-- 采样数据: JSON array of {"seqNo":1,"sampleTime":"yyyy-MM-ddTHH:mm:ss.fff","weight":12.5}.
-- count = points written (a point already stored under the same seqNo is not written twice).
DROP PROCEDURE IF EXISTS [称重曲线_批量写入] $$
CREATE PROCEDURE [称重曲线_批量写入](IN 段ID BIGINT, IN 采样数据 LONGTEXT)
BEGIN
    DECLARE v_count INT DEFAULT 0;
    IF NOT EXISTS (SELECT 1 FROM [称重曲线段] s WHERE s.[ID] = 段ID) THEN
        SELECT 0 AS [result], 0 AS [count], '曲线段不存在' AS [msg];
    ELSEIF 采样数据 IS NULL OR JSON_VALID(采样数据) = 0 OR JSON_TYPE(采样数据) <> 'ARRAY' THEN
        SELECT 0 AS [result], 0 AS [count], '采样数据不是JSON数组' AS [msg];
    ELSE
        INSERT IGNORE INTO [称重曲线点] ([段ID], [序号], [采样时间], [重量])
        SELECT 段ID, j.seqNo, [fn_文本时间](j.sampleTime), j.weight
        FROM JSON_TABLE(采样数据, '$[*]' COLUMNS (
                 seqNo      INT           PATH '$.seqNo',
                 sampleTime VARCHAR(40)   PATH '$.sampleTime',
                 weight     DECIMAL(18,4) PATH '$.weight')) AS j
        WHERE j.seqNo IS NOT NULL;
        SET v_count = ROW_COUNT();
        SELECT 1 AS [result], v_count AS [count], '' AS [msg];
    END IF;
END $$

-- 是否异常 = 1 when the segment has no points or is not linked to a weighing record.
DROP PROCEDURE IF EXISTS [称重曲线_结束段] $$
CREATE PROCEDURE [称重曲线_结束段](IN 段ID BIGINT, IN 称重记录ID BIGINT)
BEGIN
    DECLARE v_n INT DEFAULT 0;
    DECLARE v_max DECIMAL(18,4);
    DECLARE v_min DECIMAL(18,4);
    DECLARE v_avg DECIMAL(18,4);
    DECLARE v_rec BIGINT DEFAULT CASE WHEN 称重记录ID > 0 THEN 称重记录ID END;
    DECLARE v_now DATETIME(3) DEFAULT NOW(3);

    IF NOT EXISTS (SELECT 1 FROM [称重曲线段] s WHERE s.[ID] = 段ID) THEN
        SELECT 0 AS [result], '曲线段不存在' AS [msg];
    ELSE
        SELECT COUNT(*), MAX(pt.[重量]), MIN(pt.[重量]), AVG(pt.[重量]) INTO v_n, v_max, v_min, v_avg
        FROM [称重曲线点] pt WHERE pt.[段ID] = 段ID;
        UPDATE [称重曲线段] s
        SET s.[结束时间] = v_now,
            s.[持续秒数] = TIMESTAMPDIFF(MICROSECOND, s.[开始时间], v_now) / 1000000,
            s.[称重记录ID] = v_rec,
            s.[点数] = v_n,
            s.[最大重量] = v_max,
            s.[最小重量] = v_min,
            s.[平均重量] = v_avg,
            s.[是否异常] = CASE WHEN v_n = 0 OR v_rec IS NULL THEN 1 ELSE 0 END,
            s.[异常说明] = CASE WHEN v_n = 0 AND v_rec IS NULL THEN '无采样点；未关联称重记录'
                                WHEN v_n = 0 THEN '无采样点'
                                WHEN v_rec IS NULL THEN '未关联称重记录' END
        WHERE s.[ID] = 段ID;
        SELECT 1 AS [result], '' AS [msg];
    END IF;
END $$

DELIMITER ;
