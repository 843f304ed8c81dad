-- Rows a first start needs. The administrator logs in as admin / admin888 (README).
insert into [Manager] (id, role_id, role_type, user_name, password, salt, real_name, telephone, is_lock, add_time)
values (1, 1, 1, 'admin', sha2(concat('admin888', 'Rv7k2Q'), 256), 'Rv7k2Q', '系统管理员', '', 0, now());

-- One navigation row per admin page that ManagePage checks; name is the right the role needs.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'sys_set', '系统设置', 'manager/sys_set.aspx', 900),
  (0, 'sysRubbishWords_Edit', '敏感词设置', 'manager/sysRubbishWords_Edit.aspx', 901),
  (0, 'manager_conn', '访问地址列表', 'manager/manager_conn.aspx', 902);

-- Order lists (issue 4): their paths contain order_list.aspx, so ManagePage skips the navigation check; the rows list them in the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'order_list', '订单列表', 'trip/order_list.aspx', 400),
  (0, 'order_list', '订单管理', 'order/order_list.aspx', 401);

-- Statistics and map pages of other/ (issue 13).
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'dataSmsReport_list', '订单统计', 'other/dataSmsReport_list.aspx', 1300),
  (0, 'dataSmsReportAmount_list', '金额统计', 'other/dataSmsReportAmount_list.aspx', 1301),
  (0, 'dataSmsReportReg_list', '注册统计', 'other/dataSmsReportReg_list.aspx', 1302),
  (0, 'endpointvisualization', '卸货地点分布', 'other/endpointvisualization.aspx', 1303),
  (0, 'visualizationofstartingpoint', '出发地点分布', 'other/visualizationofstartingpoint.aspx', 1304),
  (0, 'orderDictionaryInfo_Statistics', '订单统计分析', 'other/orderDictionaryInfo_Statistics.aspx', 1305),
  (0, 'orderanduserreport_list', '订单与用户报表', 'other/orderanduserreport_list.aspx', 1306),
  (0, 'orderavgresponsetime', '订单平均响应时间', 'other/orderavgresponsetime.aspx', 1307),
  (0, 'orderdistinctdata_list', '订单数据筛选', 'other/orderdistinctdata_list.aspx', 1308),
  (0, 'visualmapdriverdistribution_list', '司机分布', 'other/visualmapdriverdistribution_list.aspx', 1309);

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
