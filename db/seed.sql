-- Rows a first start needs. The administrator logs in as admin / admin888 (README).
insert into [Manager] (id, role_id, role_type, user_name, password, salt, real_name, telephone, is_lock, add_time)
values (1, 1, 1, 'admin', sha2(concat('admin888', 'Rv7k2Q'), 256), 'Rv7k2Q', '系统管理员', '', 0, now());

-- One navigation row per admin page that ManagePage checks; name is the right the role needs.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'sys_set', '系统设置', 'manager/sys_set.aspx', 900),
  (0, 'sysRubbishWords_Edit', '敏感词设置', 'manager/sysRubbishWords_Edit.aspx', 901),
  (0, 'manager_conn', '访问地址列表', 'manager/manager_conn.aspx', 902);

-- City settings pages (issue 5)
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'area_list', '开通城市', 'settings/area_list.aspx', 500),
  (0, 'carTypearea_list', '车型地区设置', 'settings/carTypearea_list.aspx', 501),
  (0, 'car_list', '特殊车辆', 'settings/car_list.aspx', 502),
  (0, 'discount_list', '优惠券', 'settings/discount_list.aspx', 503),
  (0, 'discountWelfare_list', '福利券', 'settings/discountWelfare_list.aspx', 504),
  (0, 'package_list', '服务项', 'settings/package_list.aspx', 505),
  (0, 'discount_list', '企业充值金额', 'settings/companyAmount_list.aspx', 506);

-- Region dictionary the city pages pick from: provinces (level 1) and their cities (level 2, pid = province).
-- A city's first three digits are its province's id (cityqr_list finds the province that way).
insert into [City] (id, name, pid, level) values
  (110, '北京', 0, 1), (110100, '北京市', 110, 2),
  (320, '江苏省', 0, 1), (320100, '南京市', 320, 2), (320500, '苏州市', 320, 2),
  (350, '福建省', 0, 1), (350100, '福州市', 350, 2), (350500, '泉州市', 350, 2),
  (440, '广东省', 0, 1), (440100, '广州市', 440, 2), (440300, '深圳市', 440, 2);

-- Driver and worker levels, highest first: the city settings pages give each level its push turn.
insert into [UserLeavel] (id, leavelName, sortId, orderCount, star, workerOrderCount, workerStar) values
  ('5e000000-0000-0000-0000-000000000005', '五星', 5, 500, 4.9, 500, 4.9),
  ('5e000000-0000-0000-0000-000000000004', '四星', 4, 200, 4.7, 200, 4.7),
  ('5e000000-0000-0000-0000-000000000003', '三星', 3, 100, 4.5, 100, 4.5),
  ('5e000000-0000-0000-0000-000000000002', '二星', 2, 30, 4.0, 30, 4.0),
  ('5e000000-0000-0000-0000-000000000001', '一星', 1, 0, 0, 0, 0);

-- Order lists (issue 4): their paths contain order_list.aspx, so ManagePage skips the navigation check; the rows list them in the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'order_list', '订单列表', 'trip/order_list.aspx', 400),
  (0, 'order_list', '订单管理', 'order/order_list.aspx', 401);
-- Worker pages of src/user (issue 9).
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'worker_list', '工人列表', 'user/worker_list.aspx', 300),
  (0, 'workerBlock_list', '冻结工人列表', 'user/workerBlock_list.aspx', 301),
  (0, 'workerpic_list', '工人基本信息审核', 'user/workerpic_list.aspx', 302),
  (0, 'workervip_list', '会员工人列表', 'user/workervip_list.aspx', 303),
  (0, 'workervipExpire_list', '会员到期工人列表', 'user/workervipExpire_list.aspx', 304),
  (0, 'UserWorkerJob', '工人技能认证', 'user/UserWorkerJob.aspx', 305),
  (0, 'workerMsg', '推送工人消息', 'user/workerMsg.aspx', 306);

-- Activities and app update pages (issue 16); their *_edit pages are exempt (edit.aspx). The rules of a gift package are
-- reached from its list (?id=), so their row is kept out of the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values
  (0, 'activitiesgifsetting_list', '优惠礼包', 'other/activities/activitiesgifsetting_list.aspx', 600, 0),
  (0, 'activitiesgifrecord_list', '礼包使用统计', 'other/activities/activitiesgifrecord_list.aspx', 601, 0),
  (0, 'activitiesgifdetail_list', '礼包规则', 'other/activities/activitiesgifdetail_list.aspx', 602, 1),
  (0, 'activityexchangesetting_list', '兑换码', 'other/activities/activityexchangesetting_list.aspx', 603, 0),
  (0, 'activityexchangerecord_list', '兑换记录', 'other/activities/activityexchangerecord_list.aspx', 604, 0),
  (0, 'activitysweepsstakessettings_list', '扫码抽奖', 'other/activities/activitysweepsstakessettings_list.aspx', 605, 0),
  (0, 'activitysweepsstakesrecord_list', '中奖记录', 'other/activities/activitysweepsstakesrecord_list.aspx', 606, 0),
  (0, 'activityshare_list', '活动分享', 'other/activities/activityshare_list.aspx', 607, 0),
  (0, 'applicationupdatesetting_list', '应用更新', 'other/appUpdate/applicationupdatesetting_list.aspx', 608, 0);
-- Car types the activity pages' discount rows pick from (issue 16).
insert into [CarTypeDictionary] (id, code, name, status, sortId) values
  ('c7000000-0000-0000-0000-000000000001', 1, '小面包车', 1, 1),
  ('c7000000-0000-0000-0000-000000000002', 2, '中面包车', 1, 2),
  ('c7000000-0000-0000-0000-000000000003', 3, '厢式货车', 1, 3);

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
