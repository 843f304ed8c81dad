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

-- Finance pages (issue 11); invoice_edit and withdraw_edit are exempt (edit.aspx).
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'Deposit_list', '保证金提取列表', 'other/Deposit_list.aspx', 500),
  (0, 'bondwithdrawliushui_list', '保证金流水列表', 'other/bondwithdrawliushui_list.aspx', 501),
  (0, 'WorkerWithdraw_list', '工人提现列表', 'other/WorkerWithdraw_list.aspx', 502),
  (0, 'endorserWithdraw_list', '代言人提现列表', 'other/endorserWithdraw_list.aspx', 503),
  (0, 'PlatformIncomeAndPayment_list', '平台损益明细', 'other/PlatformIncomeAndPayment_list.aspx', 504),
  (0, 'fanancialsummary_list', '平台财务数据汇总', 'other/fanancialsummary_list.aspx', 505),
  (0, 'liushui_list', '资金流水', 'other/liushui_list.aspx', 506),
  (0, 'liushuifalse_list', '资金流水二', 'other/liushuifalse_list.aspx', 507),
  (0, 'qushi_charge', '收入趋势', 'other/qushi_charge.aspx', 508),
  (0, 'withdraw_list', '司机提现列表', 'other/withdraw_list.aspx', 509),
  (0, 'sfwithdraw_list', '顺丰车提现列表', 'other/sfwithdraw_list.aspx', 510),
  (0, 'shipperChargeList', '货主充值记录', 'other/shipperChargeList.aspx', 511),
  (0, 'shipperChargePayList', '货主余额支付记录', 'other/shipperChargePayList.aspx', 512),
  (0, 'workerTelVipAccountlogList', '工人电话会员购买记录', 'other/workerTelVipAccountlogList.aspx', 513),
  (0, 'invoice_list', '发票列表', 'other/invoice_list.aspx', 514);

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
