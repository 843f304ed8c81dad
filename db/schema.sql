-- Written by scripts/schema.py from the model classes; edit the models, not this file.
create function getdate() returns datetime return now();

create table [Area] (
  [id] char(36) not null primary key,
  [cityId] bigint not null default 0,
  [name] text null,
  [status] int not null default 0
);

create table [CarTypeDictionary] (
  [id] char(36) not null primary key,
  [code] int not null default 0,
  [name] text null,
  [remorks] text null
);

create table [Comment] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [star] int not null default 0,
  [content] text null,
  [createTime] datetime null
);

create table [Device] (
  [id] char(36) not null primary key,
  [userid] text null,
  [DevicesSysType] text null,
  [DevicesSysVersion] text null,
  [AppVersion] text null,
  [Flag] text null
);

create table [DriverPoint] (
  [id] char(36) not null primary key,
  [userId] text null,
  [city] text null
);

create table [DriverSchoolSettingRead] (
  [id] char(36) not null primary key,
  [userId] text null,
  [schoolSettingId] char(36) null,
  [StudyCount] int not null default 0
);

create table [Manager] (
  [id] int not null auto_increment primary key,
  [role_id] int not null default 0,
  [role_type] int not null default 0,
  [user_name] text null,
  [password] text null,
  [salt] text null,
  [real_name] text null,
  [telephone] text null,
  [email] text null,
  [is_lock] int not null default 0,
  [add_time] datetime null,
  [areaname] text null,
  [channel] text null
);

create table [ManagerLog] (
  [id] int not null auto_increment primary key,
  [user_id] int not null default 0,
  [user_name] text null,
  [action_type] text null,
  [remark] text null,
  [content_key] text null,
  [category] int not null default 0,
  [user_ip] text null,
  [add_time] datetime null
);

create table [ManagerRoleValue] (
  [id] int not null auto_increment primary key,
  [role_id] int not null default 0,
  [nav_name] text null,
  [action_type] text null
);

create table [ManagerSetttings] (
  [id] int not null auto_increment primary key,
  [managerId] int not null default 0,
  [isAllowOpen] int not null default 0,
  [openStartTime] time null,
  [openEndTime] time null
);

create table [Navigation] (
  [id] int not null auto_increment primary key,
  [parent_id] int not null default 0,
  [name] text null,
  [title] text null,
  [link_url] text null,
  [sort_id] int not null default 0,
  [is_lock] int not null default 0,
  [action_type] text null
);

create table [Order] (
  [id] char(36) not null primary key,
  [orderNo] text null,
  [OrderTypes] int not null default 0,
  [status] int not null default 0,
  [cancelStatus] int not null default 0,
  [areaName] text null,
  [shipperId] text null,
  [businessId] text null,
  [totalAmount] decimal(18,2) not null default 0,
  [createTime] datetime null
);

create table [Picture] (
  [id] char(36) not null primary key,
  [path] text null,
  [fileMd5] text null,
  [createTime] datetime null
);

create table [Setting] (
  [id] varchar(64) not null primary key,
  [value] text null
);

create table [UserBusiness] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [city] text null,
  [createTime] datetime null
);

create table [UserPoint] (
  [id] char(36) not null primary key,
  [userId] text null,
  [city] text null
);

create table [UserShipper] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [createTime] datetime null
);

create table [UserVIPAccountLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [UserVIPSnapBuyLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [UserWorker] (
  [id] char(36) not null primary key,
  [name] text null,
  [tel] text null,
  [city] text null,
  [createTime] datetime null
);

create table [WorkerPoint] (
  [id] char(36) not null primary key,
  [userId] text null,
  [city] text null
);

create table [WorkerTypeDictionary] (
  [id] char(36) not null primary key,
  [code] int not null default 0,
  [name] text null,
  [remorks] text null
);

create table [WorkerVIPAccountLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);

create table [WorkerVIPSnapBuyLog] (
  [id] char(36) not null primary key,
  [userId] text null,
  [amount] decimal(18,2) not null default 0,
  [status] int not null default 0,
  [createTime] datetime null
);
