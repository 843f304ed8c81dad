-- Rows a first start needs. The administrator logs in as admin / admin888 (README).
insert into [Manager] (id, role_id, role_type, user_name, password, salt, real_name, telephone, is_lock, add_time)
values (1, 1, 1, 'admin', sha2(concat('admin888', 'Rv7k2Q'), 256), 'Rv7k2Q', '系统管理员', '', 0, now());

-- One navigation row per admin page that ManagePage checks; name is the right the role needs.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'sys_set', '系统设置', 'manager/sys_set.aspx', 900),
  (0, 'sysRubbishWords_Edit', '敏感词设置', 'manager/sysRubbishWords_Edit.aspx', 901),
  (0, 'manager_conn', '访问地址列表', 'manager/manager_conn.aspx', 902);

-- Worker pages of src/user (issue 9).
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'worker_list', '工人列表', 'user/worker_list.aspx', 300),
  (0, 'workerBlock_list', '冻结工人列表', 'user/workerBlock_list.aspx', 301),
  (0, 'workerpic_list', '工人基本信息审核', 'user/workerpic_list.aspx', 302),
  (0, 'workervip_list', '会员工人列表', 'user/workervip_list.aspx', 303),
  (0, 'workervipExpire_list', '会员到期工人列表', 'user/workervipExpire_list.aspx', 304),
  (0, 'UserWorkerJob', '工人技能认证', 'user/UserWorkerJob.aspx', 305),
  (0, 'workerMsg', '推送工人消息', 'user/workerMsg.aspx', 306);

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
