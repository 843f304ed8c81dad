-- Tables the site reads and writes (MariaDB started with sql-mode=MSSQL, lower_case_table_names=1).
-- Guid keys are char(36); strings the pages search or sort on are varchar, long texts are text.

create function getdate() returns datetime return now();

create table [Manager] (
  [id] int not null auto_increment primary key,
  [role_id] int not null default 0,
  [role_type] int not null default 0,
  [user_name] varchar(100) not null,
  [password] varchar(100) not null,
  [salt] varchar(20) not null default '',
  [real_name] varchar(100),
  [telephone] varchar(30),
  [email] varchar(100),
  [is_lock] int not null default 0,
  [add_time] datetime,
  [areaname] varchar(100),
  [channel] varchar(100),
  unique key (user_name)
);

create table [ManagerRoleValue] (
  [id] int not null auto_increment primary key,
  [role_id] int not null,
  [nav_name] varchar(100) not null,
  [action_type] varchar(100) not null,
  key (role_id, nav_name)
);

create table [Navigation] (
  [id] int not null auto_increment primary key,
  [parent_id] int not null default 0,
  [name] varchar(100) not null,
  [title] varchar(100),
  [link_url] varchar(255) not null default '',
  [sort_id] int not null default 99,
  [is_lock] int not null default 0,
  [action_type] varchar(255),
  key (link_url)
);

create table [ManagerLog] (
  [id] int not null auto_increment primary key,
  [user_id] int not null default 0,
  [user_name] varchar(100),
  [action_type] varchar(100),
  [remark] text,
  [content_key] varchar(100),
  [category] int not null default 0,
  [user_ip] varchar(50),
  [add_time] datetime
);

create table [Setting] (
  [id] varchar(100) not null primary key,
  [value] text
);

create table [ManagerSetttings] (
  [id] int not null auto_increment primary key,
  [managerId] int not null,
  [isAllowOpen] int not null default 2,
  [openStartTime] time,
  [openEndTime] time
);
