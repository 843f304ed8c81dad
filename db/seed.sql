-- Rows a first start needs. The administrator logs in as admin / admin888 (README).
insert into [Manager] (id, role_id, role_type, user_name, password, salt, real_name, telephone, is_lock, add_time)
values (1, 1, 1, 'admin', sha2(concat('admin888', 'Rv7k2Q'), 256), 'Rv7k2Q', '系统管理员', '', 0, now());

-- One navigation row per admin page that ManagePage checks; name is the right the role needs.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'sys_set', '系统设置', 'manager/sys_set.aspx', 900),
  (0, 'sysRubbishWords_Edit', '敏感词设置', 'manager/sysRubbishWords_Edit.aspx', 901),
  (0, 'manager_conn', '访问地址列表', 'manager/manager_conn.aspx', 902);

-- Shipper, partner and recruitment pages of src/user. The pop-ups that need an id (?id=) stay out of the menu (is_lock 1).
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values
  (0, 'shipper_list', '货主列表', 'user/shipper_list.aspx', 320, 0),
  (0, 'shipperSendMsg', '订单重新推送', 'user/shipperSendMsg.aspx', 321, 1),
  (0, 'senddiscount_list', '发券审核列表', 'user/senddiscount_list.aspx', 322, 0),
  (0, 'shipperdatastatistics_list', '货主数据统计', 'user/shipperdatastatistics_list.aspx', 323, 0),
  (0, 'userService_list', '业务员列表', 'user/userService_list.aspx', 324, 0),
  (0, 'addUserService', '添加业务员', 'user/addUserService.aspx', 325, 1),
  (0, 'userInviter', '邀请人列表', 'user/userInviter.aspx', 326, 0),
  (0, 'userpartner', '合伙人列表', 'user/userpartner.aspx', 327, 0),
  (0, 'user_list', '司机与供应商账号', 'user/user_list.aspx', 328, 0),
  (0, 'orderMsg', '订单信息', 'user/orderMsg.aspx', 329, 1),
  (0, 'sendMoneyLogList', '奖励金发放记录', 'user/sendMoneyLogList.aspx', 330, 0),
  (0, 'usertbl_list', '招聘方列表', 'user/userlist.aspx', 331, 0),
  (0, 'usertblJober_list', '求职者列表', 'user/userTblJober_list.aspx', 332, 0);

-- Work types of the recruitment order form (usertblAddOrder_edit lists their codes).
insert into [ZWorkerTypeDictionary] (id, code, name) values
  ('5d1c3f0e-0a10-4c1e-9a01-000000000001', 1, '搬运工'),
  ('5d1c3f0e-0a10-4c1e-9a01-000000000002', 2, '保洁工'),
  ('5d1c3f0e-0a10-4c1e-9a01-000000000003', 3, '安装工');
-- The recruiter account that usertblAddOrder_edit posts every recruitment order as (tel 13000000000).
insert into [Usertbl] (id, name, tel, userType, isLock, createTime) values
  ('80000000-0000-0000-0000-000000000001', '平台招聘', '13000000000', 1, 0, now());
-- City settings pages
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'area_list', '开通城市', 'settings/area_list.aspx', 500),
  (0, 'carTypearea_list', '车型地区设置', 'settings/carTypearea_list.aspx', 501),
  (0, 'car_list', '特殊车辆', 'settings/car_list.aspx', 502),
  (0, 'discount_list', '优惠券', 'settings/discount_list.aspx', 503),
  (0, 'discountWelfare_list', '福利券', 'settings/discountWelfare_list.aspx', 504),
  (0, 'package_list', '服务项', 'settings/package_list.aspx', 505),
  (0, 'discount_list', '企业充值金额', 'settings/companyAmount_list.aspx', 506);

-- Region dictionary the city pages pick from: provinces (level 1) and their cities (level 2, pid = province).
-- The code's numbering: provinces 101-135 (activityshare_list's GetPorviceNameById), a city is its province's id and three
-- digits (cityqr_list finds the province that way), and the lists fall back to 101001 when no city is picked.
insert into [City] (id, name, pid, level) values
  (101, '北京', 0, 1), (101001, '北京市', 101, 2),
  (110, '江苏省', 0, 1), (110001, '南京市', 110, 2), (110002, '苏州市', 110, 2),
  (113, '福建省', 0, 1), (113001, '福州市', 113, 2), (113002, '泉州市', 113, 2),
  (119, '广东省', 0, 1), (119001, '广州市', 119, 2), (119002, '深圳市', 119, 2);

-- Driver and worker levels, highest first: the city settings pages give each level its push turn.
insert into [UserLeavel] (id, leavelName, sortId, orderCount, star, workerOrderCount, workerStar) values
  ('5e000000-0000-0000-0000-000000000005', '五星', 5, 500, 4.9, 500, 4.9),
  ('5e000000-0000-0000-0000-000000000004', '四星', 4, 200, 4.7, 200, 4.7),
  ('5e000000-0000-0000-0000-000000000003', '三星', 3, 100, 4.5, 100, 4.5),
  ('5e000000-0000-0000-0000-000000000002', '二星', 2, 30, 4.0, 30, 4.0),
  ('5e000000-0000-0000-0000-000000000001', '一星', 1, 0, 0, 0, 0);

-- Order lists: their paths contain order_list.aspx, so ManagePage skips the navigation check; the rows list them in the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'order_list', '订单列表', 'trip/order_list.aspx', 400),
  (0, 'order_list', '订单管理', 'order/order_list.aspx', 401);
-- Worker pages of src/user.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'worker_list', '工人列表', 'user/worker_list.aspx', 300),
  (0, 'workerBlock_list', '冻结工人列表', 'user/workerBlock_list.aspx', 301),
  (0, 'workerpic_list', '工人基本信息审核', 'user/workerpic_list.aspx', 302),
  (0, 'workervip_list', '会员工人列表', 'user/workervip_list.aspx', 303),
  (0, 'workervipExpire_list', '会员到期工人列表', 'user/workervipExpire_list.aspx', 304),
  (0, 'UserWorkerJob', '工人技能认证', 'user/UserWorkerJob.aspx', 305);
-- workerMsg.aspx needs ?id=<city>, so its row stays out of the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values (0, 'workerMsg', '推送工人消息', 'user/workerMsg.aspx', 306, 1);

-- Order pages of src/other. Placeorder_list, cargrouporder_list and noopenorder_list contain order_list.aspx (no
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
-- Statistics and map pages of other/.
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
-- Driver pages of user/ and user/car_verify/.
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

-- Finance pages; invoice_edit and withdraw_edit are exempt (edit.aspx).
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

-- Car types, worker types and prices; the features are what carType_edit ticks for a type.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'cartype_list', '车型列表', 'other/cartype_list.aspx', 610),
  (0, 'cartypeCapatity_list', '车型容量', 'other/cartypeCapatity_list.aspx', 611),
  (0, 'workertype_list', '工种列表', 'other/workertype_list.aspx', 612),
  (0, 'carTypePrice_list', '用车价格配置', 'other/carTypePrice_list.aspx', 613),
  (0, 'carTypeMoveHomePrice_list', '搬家价格配置', 'other/carTypeMoveHomePrice_list.aspx', 614);
insert into [CarTypeFeatureDictionary] (id, featureName) values
  ('c7000000-0000-0000-0000-000000000001', '可拆座椅'), ('c7000000-0000-0000-0000-000000000002', '厢式'),
  ('c7000000-0000-0000-0000-000000000003', '带尾板');
-- Activities and app update pages; their *_edit pages are exempt (edit.aspx). The rules of a gift package are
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
-- Car types the activity pages' discount rows pick from, and 顺丰车, the type the 顺丰车 views find by name.
insert into [CarTypeDictionary] (id, code, name, status, sortId) values
  ('c7000000-0000-0000-0000-000000000001', 1, '小面包车', 1, 1),
  ('c7000000-0000-0000-0000-000000000002', 2, '中面包车', 1, 2),
  ('c7000000-0000-0000-0000-000000000003', 3, '厢式货车', 1, 3),
  ('c7000000-0000-0000-0000-000000000004', 4, '顺丰车', 1, 4);
-- The nationwide push rows (area "1", pusharea_edit's NationalCityCode), one per car type: a new push city copies them.
insert into [CarPushAreaSetting] (id, areaId, carTypeId, checkBondStatus, status, insertTime) values
  ('c8000000-0000-0000-0000-000000000001', '1', 'c7000000-0000-0000-0000-000000000001', 0, 1, now()),
  ('c8000000-0000-0000-0000-000000000002', '1', 'c7000000-0000-0000-0000-000000000002', 0, 1, now()),
  ('c8000000-0000-0000-0000-000000000003', '1', 'c7000000-0000-0000-0000-000000000003', 0, 1, now()),
  ('c8000000-0000-0000-0000-000000000004', '1', 'c7000000-0000-0000-0000-000000000004', 0, 1, now());
-- Content and service-desk pages of src/other; helplog_list checks the gongfu_list right.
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
  (0, 'youmeng_list', '友盟推送', 'other/youmeng_list.aspx', 1518),
  (0, 'wxmsg', '微信消息', 'other/wxmsg.aspx', 1519);

-- Member center: VIP members, fee logs and packages; the edit pages are exempt (edit.aspx).
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'member_list', '司机会员列表', 'other/memberCenter/member_list.aspx', 1900),
  (0, 'Workermember_list', '工人会员列表', 'other/memberCenter/Workermember_list.aspx', 1901),
  (0, 'UserVipSnapBuyMember_list', '司机会费购买记录', 'other/memberCenter/UserVipSnapBuyMember_list.aspx', 1902),
  (0, 'WorkerVipSnapBuyMember_list', '工人会费购买记录', 'other/memberCenter/WorkerVipSnapBuyMember_list.aspx', 1903),
  (0, 'memberwithdraw_list', '司机会员费记录', 'other/memberCenter/memberwithdraw_list.aspx', 1904),
  (0, 'memberworkerwithdraw_list', '工人会员费记录', 'other/memberCenter/memberworkerwithdraw_list.aspx', 1905),
  (0, 'membergroupsetting_list', '司机会员套餐', 'other/memberCenter/membergroupsetting_list.aspx', 1906),
  (0, 'memberitemsetting_list', '会员特权', 'other/memberCenter/memberitemsetting_list.aspx', 1907),
  (0, 'Workergroupsetting_list', '工人会员套餐', 'other/memberCenter/Workergroupsetting_list.aspx', 1908);

-- Area monitor and query pages: plain pages (no navigation check) fed by their ajax handlers; the rows list them in the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'AreaMonitorUserList', '区域班长', 'AreaMonitor/AreaMonitorUserList.aspx', 700),
  (0, 'AreaMonitorAreaList', '区域列表', 'AreaMonitor/AreaMonitorAreaList.aspx', 701),
  (0, 'AreaMonitor_Config', '区域经销商配置', 'qusay/AreaMonitor_Config.aspx', 702),
  (0, 'BigMoveLog', '大件搬家申请', 'qusay/BigMoveLog.aspx', 703),
  (0, 'BusinessCooperation', '商务合作', 'qusay/BusinessCooperation.aspx', 704),
  (0, 'UserDialog', '用户对话', 'qusay/UserDialog.aspx', 705),
  (0, 'OrderViolationLog', '订单违规记录', 'qusay/OrderViolationLog.aspx', 706),
  (0, 'DyOrder', '抖音订单', 'qusay/DyOrder.aspx', 707),
  (0, 'workerclothes', '工服', 'qusay/workerclothes.aspx', 709);
-- OrderTransaction.aspx needs ?orderno= (DyOrder links it per order), so its row stays out of the menu.
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values (0, 'OrderTransaction', '订单交易记录', 'qusay/OrderTransaction.aspx', 708, 1);

-- Car archive, customer center and driver invitation pages; the add and edit pages are exempt (edit.aspx).
-- The car archive's driver list is named after its page code: user/driver_list already holds the name driver_list.
-- The pages that need ?id= (or ?imgurl=) stay out of the menu (is_lock 1).
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values
  (0, 'carmanage_list', '车辆管理', 'other/carManagement/carmanage_list.aspx', 1700, 0),
  (0, 'cardriver_list', '车辆档案', 'other/carManagement/driver_list.aspx', 1701, 0),
  (0, 'invalidcar_list', '无效车辆', 'other/carManagement/invalidcar_list.aspx', 1702, 0),
  (0, 'cost_list', '车辆费用', 'other/carManagement/cost_list.aspx', 1703, 0),
  (0, 'PhotoGraph', '拍照上传', 'other/carManagement/PhotoGraph.aspx', 1704, 0),
  (0, 'driver_list_show', '司机档案详情', 'other/carManagement/driver_list_show.aspx', 1705, 1),
  (0, 'displaycarImg', '查看车辆图片', 'other/carManagement/displaycarImg.aspx', 1706, 1),
  (0, 'customerquestionsetting_list', '常见问题设置', 'other/customerCenter/customerquestionsetting_list.aspx', 1710, 0),
  (0, 'customerunsolvedreason_list', '未解决原因', 'other/customerCenter/customerunsolvedreason_list.aspx', 1711, 0),
  (0, 'customerquestionrecord_list', '问题反馈', 'other/customerCenter/customerquestionrecord_list.aspx', 1712, 0),
  (0, 'driverinvitationpool_list', '司机邀约池', 'other/driverInvitation/driverinvitationpool_list.aspx', 1720, 0),
  (0, 'driverinvitationcollar_list', '我领取的司机', 'other/driverInvitation/driverinvitationcollar_list.aspx', 1721, 0),
  (0, 'driverinvitationsignin_list', '培训签到', 'other/driverInvitation/driverinvitationsignin_list.aspx', 1722, 0),
  (0, 'driverinvitationdetail_list', '司机邀约详情', 'other/driverInvitation/driverinvitationdetail_list.aspx', 1723, 1),
  (0, 'driverinvitationpopup', '司机邀约', 'other/driverInvitation/driverinvitationpopup.aspx', 1724, 1),
  (0, 'driverinvitationsigninpopup', '培训签到登记', 'other/driverInvitation/driverinvitationsigninpopup.aspx', 1725, 1);
-- The car archive's car types and brands (add_driver_edit's drop-downs; no page of the project edits them).
insert into [C_CarType] (id, typeCode, typeName) values
  ('c1000000-0000-0000-0000-000000000001', 1, '小面包车'), ('c1000000-0000-0000-0000-000000000002', 2, '中面包车'),
  ('c1000000-0000-0000-0000-000000000003', 3, '小货车'), ('c1000000-0000-0000-0000-000000000004', 4, '中货车');
insert into [C_CarBrand] (id, chineseName, nickName) values
  ('cb000000-0000-0000-0000-000000000001', '五菱宏光', '五菱'), ('cb000000-0000-0000-0000-000000000002', '金杯海狮', '金杯'),
  ('cb000000-0000-0000-0000-000000000003', '江淮帅铃', '江淮');

-- Operations pages of src/other. The pages that need an id (?no=, ?id=) stay out of the menu (is_lock 1).
-- The dictionaries are what the problem-order and exam-question drop-downs list; subject_edit files every question
-- under the level dfb7675c-..., which subject_list names.
insert into [Navigation] (parent_id, name, title, link_url, sort_id, is_lock) values
  (0, 'OfficialEventsSetting_list', '官方活动', 'other/official/OfficialEventsSetting_list.aspx', 2000, 0),
  (0, 'orderquestion_list', '订单问题列表', 'other/orderQuestion/orderquestion_list.aspx', 2001, 0),
  (0, 'QuestionProcessFlow_list', '问题处理记录', 'other/orderQuestion/QuestionProcessFlow_list.aspx', 2002, 1),
  (0, 'DeviceLog_list', '设备日志', 'other/orderQuestion/DeviceLog_list.aspx', 2003, 0),
  (0, 'privacyTelNums_list', '隐私号码列表', 'other/privacyTelNumsManagement/privacyTelNums_list.aspx', 2004, 0),
  (0, 'pusharea_list', '推送地区设置', 'other/pushSettings/pusharea_list.aspx', 2005, 0),
  (0, 'push_whitelist', '推送白名单', 'other/pushSettings/push_whitelist.aspx', 2006, 0),
  (0, 'pushorderRecord_list', '订单推送记录', 'other/pushSettings/pushorderRecord_list.aspx', 2007, 0),
  (0, 'carveritybond_list', '司机车贴奖励', 'other/rewardActivities/carveritybond_list.aspx', 2008, 0),
  (0, 'carveritystaments_list', '车贴补助发放', 'other/rewardActivities/carveritystaments_list.aspx', 2009, 0),
  (0, 'rewardbonddetail_list', '奖励明细', 'other/rewardActivities/rewardbonddetail_list.aspx', 2010, 1),
  (0, 'stevedore_list', '搬运工列表', 'other/stevedore/stevedore_list.aspx', 2011, 0),
  (0, 'subject_list', '考题列表', 'other/subjectCenter/subject_list.aspx', 2012, 0),
  (0, 'SubjectAreaSetting_list', '城市车型考题', 'other/subjectCenter/SubjectAreaSetting_list.aspx', 2013, 0);
insert into [QuestionCategory] (id, name, remorks) values
  ('a2000000-0000-0000-0000-000000000001', '货物损坏', ''), ('a2000000-0000-0000-0000-000000000002', '费用纠纷', ''),
  ('a2000000-0000-0000-0000-000000000003', '服务投诉', '');
insert into [SubjectCategory] (id, name) values
  ('a2000000-0000-0000-0000-000000000011', '安全知识'), ('a2000000-0000-0000-0000-000000000012', '服务规范');
insert into [SubjectType] (id, name) values
  ('a2000000-0000-0000-0000-000000000021', '入驻考试'), ('a2000000-0000-0000-0000-000000000022', '培训考试');
insert into [SubjectLeavel] (id, name) values
  ('dfb7675c-b3ed-4d51-871a-3bd081e69612', '初级'), ('a2000000-0000-0000-0000-000000000032', '中级');
-- Endorser and enterprise pages; endorserOrder_list is exempt (order_list.aspx) but listed in the menu, the
-- edit pages and enterpriseusersetting_list (?id= of a company) are exempt. The professions are endorser_list's drop-down.
insert into [Navigation] (parent_id, name, title, link_url, sort_id) values
  (0, 'endorser_list', '代言人列表', 'other/endorserSettings/endorser_list.aspx', 700),
  (0, 'endorserOrder_list', '代言用户关联订单', 'other/endorserSettings/endorserOrder_list.aspx', 701),
  (0, 'endorserdriver_list', '司机邀请列表', 'other/endorserSettings/endorserdriver_list.aspx', 702),
  (0, 'endorserdriverWidthraw_list', '司机推荐奖励列表', 'other/endorserSettings/endorserdriverWidthraw_list.aspx', 703),
  (0, 'endorserdriversetting_list', '司机邀请奖励设置', 'other/endorserSettings/endorserdriversetting_list.aspx', 704),
  (0, 'enterprisesetting_list', '企业账户列表', 'other/enterprise/enterprisesetting_list.aspx', 705),
  (0, 'enterprisemanager_list', '企业余额管理', 'other/enterprise/enterprisemanager_list.aspx', 706),
  (0, 'EnterpriseCooperation_list', '企业合作申请', 'other/enterprise/EnterpriseCooperation_list.aspx', 707);
insert into [EndorserDictionary] (Id, value) values
  ('e1000000-0000-0000-0000-000000000001', '学生'), ('e1000000-0000-0000-0000-000000000002', '司机'),
  ('e1000000-0000-0000-0000-000000000003', '销售'), ('e1000000-0000-0000-0000-000000000004', '其他');

-- Role 1 (the administrator's) may view, add, edit and delete on every page.
insert into [ManagerRoleValue] (role_id, nav_name, action_type)
select 1, n.name, a.action_type from [Navigation] n
cross join (select 'View' as action_type union all select 'Add' union all select 'Edit' union all select 'Delete') a;
-- The "Edit" right of Placeorder_list, orderFalse_list and order_list is, on those lists, the 顺丰车-only view (orderFalse_list
-- and orderpic_list then show nothing): the administrator's role does not hold it.
delete from [ManagerRoleValue] where role_id=1 and action_type='Edit' and nav_name in ('Placeorder_list', 'orderFalse_list', 'order_list');
-- A View right on driver_list is what limits a role to 顺丰车 drivers and hides the export (driver_list.aspx.cs);
-- the administrator (role_type 1) needs no right to open a page, so role 1 does not hold that one.
delete from [ManagerRoleValue] where role_id=1 and nav_name='driver_list' and action_type='View';

insert into [Setting] (id, value) values
  ('web:tel', '400-000-0000'), ('web:email', 'service@example.com'), ('web:bank', ''), ('web:bank1', ''),
  ('web:bankno', ''), ('web:account', ''), ('web:percen', '0'), ('web:open', '1');
