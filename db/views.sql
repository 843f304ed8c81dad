-- Views the V_* models read; tables come first (db/schema.sql).

-- 邀请过司机的司机：司机资料与其邀请关系（最近一次邀请时间、专属码）
create or replace view V_DriverInviteInfo as
select u.id, u.name, u.tel, u.city, max(c.uniqCode) as uniqCode, max(c.createTime) as updateTime,
       u.status as dbo_User_status, u.id as dbo_User_id
from [UserBusiness] u join [DriverInviteCorrelation] c on c.userId = u.id
group by u.id, u.name, u.tel, u.city, u.status;

-- 司机奖励明细：订单奖励（type 1）与未被拒绝的车贴奖励（type 2）
create or replace view V_DriverBonusDetail as
select id, userId, orderNo, amount, 1 as type, finishedTime as createTime from [DriverBonus]
union all
select id, userId, '' as orderNo, awardAmount as amount, 2 as type, createTime from [DriverAwardRecord] where applyStatus<>3;
-- 车辆档案列表
create or replace view V_C_CarInfo as
select i.id, i.driverName, i.tel, i.idCardNum, i.originCity, i.city, i.carType, i.carBrand, i.plateNo, i.carEngineNo,
  i.carUniqCode, i.status, i.remorks, i.createTime, i.updateTime,
  d.carPlateRegisterDate, d.carDengPingDate, d.carShangYeXianDate, d.carQiangZhiXianDate
from C_CarInfo i left join C_CarDateDetail d on d.carId = i.id;

-- 车辆费用列表
create or replace view V_C_CarCostsDetailInfo as
select i.id, i.driverName, i.tel, i.plateNo, i.city, i.carType, t.typeName, i.status, i.createTime as C_CarInfo_createTime,
  c.servicesAmount, c.businessInsuranceAmount, c.compulsoryInsuranceAmount, c.trafficOneSeasonAmount, c.trafficTwoSeasonAmount,
  c.trafficThreeSeasonAmount, c.trafficFourSeasonAmount, c.discountAmunt, c.arrearageAmount, c.totalAmount
from C_CarInfo i left join C_CarCostsDetails c on c.carId = i.id left join C_CarType t on t.id = i.carType;

-- 代言人提现申请
create or replace view V_EndorserWithdraw as
select w.*, e.name, e.tel from EndorserWithdraw w left join Endorser e on e.id = w.endorserId;

-- 代言人推荐用户（货主）的订单
create or replace view V_EndorserOrder as
select o.*, c.endorserId, e.name, e.tel
from [Order] o join EndorserCorrelation c on c.userId = o.shipperId join Endorser e on e.id = c.endorserId;
-- 提现申请与用户姓名、电话（money）
create or replace view [V_Withdraw] as
select w.*, u.name, u.tel from [Withdraw] w left join [UserBusiness] u on u.id=w.userId;

create or replace view [V_SFWithdraw] as
select w.*, u.name, u.tel from [SFWithdraw] w left join [UserBusiness] u on u.id=w.userId;

-- 会员特权项及其价格、状态（各城市、车型的价格行取最大值）
create or replace view [V_UserVipItemSetting] as
select i.id, i.name, i.describe, i.pictureId, i.remorks, i.createTime,
  coalesce(max(s.amount),0) amount, coalesce(max(s.status),0) status
from [UserVIPItemSetting] i left join [UserVIPSetting] s on s.userVIPSettingItemId=i.id
group by i.id, i.name, i.describe, i.pictureId, i.remorks, i.createTime;
-- 司机、工人各推送等级的达标标准（等级表 UserLeavel 里两套条件）
create or replace view [V_UserLeavelInfoStandard] as
select id as UserLeavel_id, leavelName as UserLeavel_leavelName, sortId as UserLeavel_sortId, orderCount, star
from [UserLeavel];

create or replace view [V_WorkerLeavelInfoStandard] as
select id as UserLeavel_id, leavelName as UserLeavel_leavelName, sortId as UserLeavel_sortId, workerOrderCount as orderCount, workerStar as star
from [UserLeavel];
-- 考题（catalogue）
create or replace view [V_SubjectInfo] as
select q.id, q.categoryId, q.typeId, q.leavelId, q.content, q.remorks2 as SubjectQuestion_remorks2, q.createTime
from [SubjectQuestion] q;

-- 城市车型的考题（catalogue）
create or replace view [V_SubjectAreaInfo] as
select s.id, s.areaId, s.carTypeId, s.subjectId, q.categoryId, q.typeId, q.leavelId, q.content, s.createTime
from [SubjectAreaSetting] s join [SubjectQuestion] q on q.id = s.subjectId;
