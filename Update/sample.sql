-- 程序注册库样例数据（测试与示例共用）
INSERT INTO T_程序信息表 (程序ID, 程序名称, 程序发布日期, 程序发布版本号, 程序到期日期, 程序帮助URL, 备注)
VALUES ('3f2a6c1e-8b4d-4e2a-9c71-5d0e8f6a1b23', '服务商系统', '2017-03-06 00:00:00', '正式 V1 17.03.06', '2030-12-31 00:00:00', 'http://127.0.0.1:8188/help', NULL);

INSERT INTO T_程序更新地址表 (程序ID, 程序文件更新地址, 文件名称)
VALUES ('3f2a6c1e-8b4d-4e2a-9c71-5d0e8f6a1b23', 'http://127.0.0.1:8188/update/', 'FuWuShangXiTong.dll'),
       ('3f2a6c1e-8b4d-4e2a-9c71-5d0e8f6a1b23', 'http://127.0.0.1:8188/update/', 'Update.dll');
