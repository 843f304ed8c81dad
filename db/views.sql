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
