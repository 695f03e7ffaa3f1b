-- 程序注册库（MySQL）
CREATE TABLE T_程序信息表 (
    程序ID char(36) NOT NULL,
    程序名称 varchar(50),
    程序发布日期 datetime NOT NULL,
    程序发布版本号 varchar(50),
    程序到期日期 datetime NOT NULL,
    程序帮助URL varchar(200),
    备注 varchar(200)
);

CREATE TABLE T_程序更新地址表 (
    程序ID char(36) NOT NULL,
    程序文件更新地址 varchar(200),
    文件名称 varchar(100)
);
