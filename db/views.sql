-- Views the V_* models read; tables come first (db/schema.sql).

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
