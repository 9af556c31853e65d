-- 计件工资数据库（SQL Server）；Access 数据库 jjgz.mdb 中有相同的表
create table chanpin(id int identity(1,1) primary key, jdid int, bm varchar(50), mc varchar(50), zt varchar(50), bz varchar(200));
create table gongxu(id int identity(1,1) primary key, cpid int, bm varchar(50), mc varchar(50), zjm varchar(50), dj decimal(18,2), zt varchar(50), bz varchar(200));
create table yuangong(id int identity(1,1) primary key, bm varchar(50), xm varchar(50), gz varchar(50), cj varchar(50), zw varchar(50), yhzh varchar(50), sfzh varchar(50), zt varchar(50), bz varchar(200));
create table caozuoyuan(id int identity(1,1) primary key, bm varchar(50), mc varchar(50), mm varchar(50), bz varchar(200));
create table jijiangongzi(id int identity(1,1) primary key, cpid int, gxid int, ygid int, sl int, dj decimal(18,2), je decimal(18,2), scrq datetime, lrrq datetime, czyid int, bz varchar(200));
insert into caozuoyuan(bm,mc,mm,bz) values ('admin','管理员','admin','');
