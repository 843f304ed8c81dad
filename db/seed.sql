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

-- Order pages of src/other (issue 12). Placeorder_list, cargrouporder_list and noopenorder_list contain order_list.aspx (no
-- navigation check): their rows list them in the menu. orderpic_list and orderLarge_list check the right of order_list, as
-- their code does; orderMap (the address picker of addorder_edit) is kept out of the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values
  (0, 'Placeorder_list', '区域订单列表', 'other/Placeorder_list.aspx', 410, 0),
  (0, 'cargrouporder_list', '车队订单列表', 'other/cargrouporder_list.aspx', 411, 0),
  (0, 'orderFalse_list', '订单展示列表', 'other/orderFalse_list.aspx', 412, 0),
  (0, 'order_list', '订单图片列表', 'other/orderpic_list.aspx', 413, 0),
  (0, 'ordersurvival_list', '订单存活跟踪', 'other/ordersurvival_list.aspx', 414, 0),
  (0, 'order_list', '大件运输订单', 'other/orderLarge_list.aspx', 415, 0),
  (0, 'noopenorder_list', '未开通城市订单', 'other/noopenorder_list.aspx', 416, 0),
  (0, 'orderMap', '订单地图选点', 'other/orderMap.aspx', 417, 1),
  (0, 'reminder_list', '温馨提示', 'other/reminder_list.aspx', 418, 0),
  (0, 'orderSetDictionaryInfo_list', '订单常规项', 'other/orderSetDictionaryInfo_list.aspx', 419, 0),
  (0, 'userRecruit_list', '招工订单', 'other/userRecruit_list.aspx', 420, 0),
  (0, 'userRecruitCall_list', '招工通话记录', 'other/userRecruitCall_list.aspx', 421, 0);

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;
-- The "Edit" right of Placeorder_list, orderFalse_list and order_list is, on those lists, the 顺丰车-only view (orderFalse_list
-- and orderpic_list then show nothing): the administrator's role does not hold it (issue 12).
delete from [ManagerRoleValue] where role_id=1 and action_type='Edit' and nav_name in ('Placeorder_list', 'orderFalse_list', 'order_list');

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
