-- Views the V_* models read; tables come first (db/schema.sql).

-- 司机、工人各推送等级的达标标准（等级表 UserLeavel 里两套条件）
create or replace view [V_UserLeavelInfoStandard] as
select id as UserLeavel_id, leavelName as UserLeavel_leavelName, sortId as UserLeavel_sortId, orderCount, star
from [UserLeavel];

create or replace view [V_WorkerLeavelInfoStandard] as
select id as UserLeavel_id, leavelName as UserLeavel_leavelName, sortId as UserLeavel_sortId, workerOrderCount as orderCount, workerStar as star
from [UserLeavel];
