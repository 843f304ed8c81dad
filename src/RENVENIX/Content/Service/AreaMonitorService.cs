/*
 * Manages area monitor city configs and the monitor users who each hold a circular area. User
 * lists start from UserSql, which adds city and keyword filters, append more filters, then go
 * through PageList, which adds the sort and reports the total by ref. Overlap checks load one user
 * and scan approved users for a center closer than the sum of both ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPoco;
using RENVENIX.Content.Model.AreaMonitor;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 区域经销商（班长）：城市配置、人员与区域
    /// </summary>
    public class AreaMonitorService : ServiceBase<AreaMonitor_User>
    {
        public List<AreaMonitor_Config> ConfigList()
        {
            return Db.Fetch<AreaMonitor_Config>("select * from AreaMonitor_Config order by Id desc");
        }

        public AreaMonitor_Config Info(int id)
        {
            return Db.FirstOrDefault<AreaMonitor_Config>("select * from AreaMonitor_Config where Id=@0", id);
        }

        /// <summary>
        /// 新增城市配置（每个城市一条）
        /// </summary>
        public bool AddConfig(AreaMonitor_Config model)
        {
            // One config per city: an existing row with the same City stops the insert and returns
            // false.
            if (Db.ExecuteScalar<int>("select count(*) from AreaMonitor_Config where City=@0", model.City) > 0)
            {
                return false;
            }
            // CreateTime is set here, overwriting whatever the caller supplied.
            model.CreateTime = DateTime.Now;
            Db.Insert(model);
            return true;
        }

        public bool EditConfig(AreaMonitor_Config model)
        {
            // Writes every editable column from the model by Id, CreateTime excluded; false when
            // no row has that Id.
            return Db.Execute("update AreaMonitor_Config set City=@1, DefaultRange=@2, Deposit=@3, OperationMobile=@4, OperationQrUrl=@5, IsEnable=@6 where Id=@0",
                model.Id, model.City, model.DefaultRange, model.Deposit, model.OperationMobile, model.OperationQrUrl, model.IsEnable) > 0;
        }

        /// <summary>
        /// 已开通的城市
        /// </summary>
        public List<string> CityList()
        {
            return Db.Fetch<string>("select name from Area where status=1");
        }

        /// <summary>
        /// 人员列表：城市、姓名或手机关键字、状态、申请日期（yyyy-MM-dd）、押金状态
        /// </summary>
        public List<AreaMonitor_User> AreaMonitorUserList(string city, string kwd, string status, string createDate, string payStatus, int pageIndex, int pageSize, ref int total)
        {
            // Each Append numbers its own parameters from @0 and NPoco renumbers them, so filters
            // can be added in any order.
            var sql = UserSql(city, kwd);
            if (!string.IsNullOrWhiteSpace(status))
            {
                // status and payStatus must be integer text; int.Parse throws on anything else.
                sql.Append("and Status=@0", int.Parse(status));
            }
            if (!string.IsNullOrWhiteSpace(createDate))
            {
                // The date becomes a half-open range from its midnight to the next midnight, so
                // every time on that day matches; unparseable text makes DateTime.Parse throw.
                sql.Append("and CreateTime>=@0 and CreateTime<@1", DateTime.Parse(createDate).Date, DateTime.Parse(createDate).Date.AddDays(1));
            }
            if (!string.IsNullOrWhiteSpace(payStatus))
            {
                sql.Append("and PayStatus=@0", int.Parse(payStatus));
            }
            return PageList(sql, pageIndex, pageSize, ref total);
        }

        /// <summary>
        /// 地图上的人员（已通过的）
        /// </summary>
        public List<AreaMonitor_User> MapUserList(string city, string kwd, string status, string createDate, string payStatus, int pageIndex, int pageSize, ref int total)
        {
            return AreaMonitorUserList(city, kwd, status, createDate, payStatus, pageIndex, pageSize, ref total);
        }

        /// <summary>
        /// 已划定区域的人员：城市、区域名或手机关键字
        /// </summary>
        public List<AreaMonitor_User> AreaMonitorAreaList(string city, string kwd, int pageIndex, int pageSize, ref int total)
        {
            // kwd goes to UserSql as null so that here it matches area name or mobile instead of
            // name or mobile; coalesce makes a null Area count as empty.
            var sql = UserSql(city, null).Append("and coalesce(Area,'')<>''");
            if (!string.IsNullOrWhiteSpace(kwd))
            {
                sql.Append("and (Area like @0 or Mobile like @0)", "%" + kwd + "%");
            }
            return PageList(sql, pageIndex, pageSize, ref total);
        }

        private static Sql UserSql(string city, string kwd)
        {
            // The where 1=1 lets every later filter begin with and.
            var sql = new Sql("select * from AreaMonitor_User where 1=1");
            if (!string.IsNullOrWhiteSpace(city))
            {
                sql.Append("and City=@0", city);
            }
            if (!string.IsNullOrWhiteSpace(kwd))
            {
                // The keyword is wrapped in % on both sides for a contains match.
                sql.Append("and (Name like @0 or Mobile like @0)", "%" + kwd + "%");
            }
            return sql;
        }

        private List<AreaMonitor_User> PageList(Sql sql, int pageIndex, int pageSize, ref int total)
        {
            // Page numbers below 1 become 1; the sort is appended to the caller's Sql object
            // itself, after all filters.
            var page = Db.Page<AreaMonitor_User>(Math.Max(pageIndex, 1), pageSize, sql.Append("order by Id desc"));
            // NPoco reports TotalItems as a long; it is narrowed to int for the ref total.
            total = (int)page.TotalItems;
            return page.Items;
        }

        /// <summary>
        /// 与该人员区域重叠的其他已通过人员（没有冲突为 null）
        /// </summary>
        public AreaMonitor_User GetExistsAreaUser(string userId)
        {
            var user = GetUser(userId);
            // Uses the user's stored area center; an unknown userId returns null, the same as no
            // conflict.
            return user == null ? null : Conflict(user, user.AreaLng, user.AreaLat);
        }

        /// <summary>
        /// 把该人员区域中心移到新坐标后，与之重叠的其他已通过人员（没有冲突为 null）
        /// </summary>
        public AreaMonitor_User GetExistsAreaUser(string userId, decimal lng, decimal lat)
        {
            var user = GetUser(userId);
            return user == null ? null : Conflict(user, lng, lat);
        }

        private AreaMonitor_User Conflict(AreaMonitor_User user, decimal lng, decimal lat)
        {
            // Candidates are approved (Status 2) users other than this one who have an area. They
            // overlap when OrderService.Km between centers is below the sum of both
            // DistributionRange values: ranges 3 and 2 conflict at distance 4.9 but not at 5. Only
            // the first such user comes back.
            return Fetch("select * from AreaMonitor_User where Status=2 and UserId<>@0 and coalesce(Area,'')<>''", user.UserId)
                .FirstOrDefault(u => OrderService.Km(lat, lng, u.AreaLat, u.AreaLng) < user.DistributionRange + u.DistributionRange);
        }

        private AreaMonitor_User GetUser(string userId)
        {
            return FirstOrDefault("select * from AreaMonitor_User where UserId=@0", userId);
        }

        /// <summary>
        /// This and the updates below return true when at least one row with that UserId changed.
        /// </summary>
        public bool ChangeAreaRange(string userId, decimal range)
        {
            return Execute("update AreaMonitor_User set DistributionRange=@1 where UserId=@0", userId, range) > 0;
        }

        public bool ChangeUserStatus(string userId, int status)
        {
            return Execute("update AreaMonitor_User set Status=@1 where UserId=@0", userId, status) > 0;
        }

        public bool ChangeUserRemark(string userId, string remark)
        {
            return Execute("update AreaMonitor_User set Remark=@1 where UserId=@0", userId, remark) > 0;
        }

        /// <summary>
        /// lat goes to AreaLat and lng to AreaLng; the parameter order is lat then lng, the reverse
        /// of GetExistsAreaUser.
        /// </summary>
        public bool UpdateArea(string userId, decimal lat, decimal lng, string city, string areaName)
        {
            return Execute("update AreaMonitor_User set AreaLat=@1, AreaLng=@2, City=@3, Area=@4 where UserId=@0", userId, lat, lng, city, areaName) > 0;
        }

        /// <summary>
        /// 禁止提现
        /// </summary>
        public bool setDisableWithdraw(string userId)
        {
            return Execute("update AreaMonitor_User set DisableWithdraw=1 where UserId=@0", userId) > 0;
        }

        public bool clearDisableWithdraw(string userId)
        {
            return Execute("update AreaMonitor_User set DisableWithdraw=0 where UserId=@0", userId) > 0;
        }
    }
}
