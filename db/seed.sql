-- Rows a first start needs. The administrator logs in as admin / admin888 (README).
insert into [Manager] (id, role_id, role_type, user_name, password, salt, real_name, telephone, is_lock, add_time)
values (1, 1, 1, 'admin', sha2(concat('admin888', 'Rv7k2Q'), 256), 'Rv7k2Q', '系统管理员', '', 0, now());

-- One navigation row per admin page that ManagePage checks; name is the right the role needs.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'sys_set', '系统设置', 'manager/sys_set.aspx', 900),
  (0, 'sysRubbishWords_Edit', '敏感词设置', 'manager/sysRubbishWords_Edit.aspx', 901),
  (0, 'manager_conn', '访问地址列表', 'manager/manager_conn.aspx', 902);

-- issue 8: driver pages of user/ and user/car_verify/.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'carverify_list', '车贴验证设置', 'user/car_verify/carverify_list.aspx', 300),
  (0, 'verifybond_list', '车贴奖励设置', 'user/car_verify/verifybond_list.aspx', 301),
  (0, 'orderbond_list', '订单奖励设置', 'user/car_verify/orderbond_list.aspx', 302),
  (0, 'driver_list', '司机列表', 'user/driver_list.aspx', 303),
  (0, 'drivervip_list', '会员司机列表', 'user/drivervip_list.aspx', 304),
  (0, 'driverranking_list', '司机排行', 'user/driverranking_list.aspx', 305),
  (0, 'driverBonus_list', '司机奖励列表', 'user/driverBonus_list.aspx', 306),
  (0, 'driverworksetting_list', '司机出车设置', 'user/driverworksetting_list.aspx', 307),
  (0, 'heatMap', '订单热力图', 'user/heatMap.aspx', 309);
-- driverMsg.aspx needs ?id=<city> (driver_list links it per driver's city), so its row stays out of the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values (0, 'driverMsg', '推送司机消息', 'user/driverMsg.aspx', 308, 1);

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;
-- issue 8: a View right on driver_list is what limits a role to 顺丰车 drivers and hides the export (driver_list.aspx.cs);
-- the administrator (role_type 1) needs no right to open a page, so role 1 does not hold that one.
delete from [ManagerRoleValue] where role_id=1 and nav_name='driver_list' and action_type='View';

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
