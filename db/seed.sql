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

-- Content and service-desk pages of src/other (issue 15); helplog_list checks the gongfu_list right.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'ad_list', '广告列表', 'other/ad_list.aspx', 1500),
  (0, 'article_list', '帮助文章', 'other/article_list.aspx', 1501),
  (0, 'articleWorker_list', '工人招募文案', 'other/articleWorker_list.aspx', 1502),
  (0, 'comment_list', '评价列表', 'other/comment_list.aspx', 1503),
  (0, 'commentFalse_list', '五星评价', 'other/commentFalse_list.aspx', 1504),
  (0, 'discountgroup_list', '组合优惠券', 'other/discountgroup_list.aspx', 1505),
  (0, 'driverschoolsetting_list', '司机学堂', 'other/driverschoolsetting_list.aspx', 1506),
  (0, 'driverschoolsettingread_list', '司机学堂学习记录', 'other/driverschoolsettingread_list.aspx', 1507),
  (0, 'drivervalidaterecord_list', '司机验证记录', 'other/drivervalidaterecord_list.aspx', 1508),
  (0, 'feedback_list', '意见反馈', 'other/feedback_list.aspx', 1509),
  (0, 'gongfu_list', '工服申请记录', 'other/gongfu_list.aspx', 1510),
  (0, 'gongyou_list', '工友申请', 'other/gongyou_list.aspx', 1511),
  (0, 'gongfu_list', '助力领券记录', 'other/helplog_list.aspx', 1512),
  (0, 'message_list', '系统消息', 'other/message_list.aspx', 1513),
  (0, 'notice_list', '公告', 'other/notice_list.aspx', 1514),
  (0, 'openscreenad_list', '开屏广告', 'other/openscreenad_list.aspx', 1515),
  (0, 'picture_list', '图片库', 'other/picture_list.aspx', 1516),
  (0, 'userdiscount_list', '用户优惠券', 'other/userdiscount_list.aspx', 1517),
  (0, 'youmeng_list', '友盟推送', 'other/youmeng_list.aspx', 1518);

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
