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

-- Car types, worker types and prices (issue 14); the features are what carType_edit ticks for a type.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'cartype_list', '车型列表', 'other/cartype_list.aspx', 610),
  (0, 'cartypeCapatity_list', '车型容量', 'other/cartypeCapatity_list.aspx', 611),
  (0, 'workertype_list', '工种列表', 'other/workertype_list.aspx', 612),
  (0, 'carTypePrice_list', '用车价格配置', 'other/carTypePrice_list.aspx', 613),
  (0, 'carTypeMoveHomePrice_list', '搬家价格配置', 'other/carTypeMoveHomePrice_list.aspx', 614);
insert into [CarTypeFeatureDictionary] (id, featureName) values
  ('c7000000-0000-0000-0000-000000000001', '可拆座椅'), ('c7000000-0000-0000-0000-000000000002', '厢式'),
  ('c7000000-0000-0000-0000-000000000003', '带尾板');

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
