-- Views the V_* models read; tables come first (db/schema.sql).

-- 考题（catalogue）
create or replace view [V_SubjectInfo] as
select q.id, q.categoryId, q.typeId, q.leavelId, q.content, q.remorks2 as SubjectQuestion_remorks2, q.createTime
from [SubjectQuestion] q;

-- 城市车型的考题（catalogue）
create or replace view [V_SubjectAreaInfo] as
select s.id, s.areaId, s.carTypeId, s.subjectId, q.categoryId, q.typeId, q.leavelId, q.content, s.createTime
from [SubjectAreaSetting] s join [SubjectQuestion] q on q.id = s.subjectId;
