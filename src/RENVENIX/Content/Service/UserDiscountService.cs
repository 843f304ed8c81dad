/*
 * Issues coupons to users and lists the coupons they hold. GainDiscount reads the coupon template
 * through DiscountService and can enforce its limits. It then inserts a UserDiscount row and moves
 * one unit from levelCount to getCount on the template. Search pages the rows and then attaches
 * each row's shipper and coupon. Where supplies the filter keys this service understands, and
 * isGetSpecial draws from one Random shared by all instances.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 用户领到的优惠券
    /// </summary>
    public class UserDiscountService : ServiceBase<UserDiscount>
    {
        /// <summary>
        /// Static, so every instance shares it. System.Random is not safe for concurrent calls,
        /// which is why isGetSpecial locks on it.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// 列表，每行带上领券的货主与优惠券
        /// </summary>
        public Repository.Page<UserDiscount> Search(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            var page = Page(pageIndex, pageSize, where, orderBy);
            foreach (var item in page.Items)
            {
                // Each row costs two extra single-row lookups. A missing shipper or coupon leaves
                // that property null instead of failing the page.
                item.User = Db.SingleOrDefaultById<UserShipper>(item.userId);
                item.Discount = Db.SingleOrDefaultById<Discount>(item.discountId);
            }
            return page;
        }

        /// <summary>
        /// 某张优惠券被领取的记录，新的在前
        /// </summary>
        public Repository.Page<UserDiscount> DiscoutnList(int pageIndex, int pageSize, Guid discountId)
        {
            return Search(pageIndex, pageSize, new Dictionary<string, string> { { "discountId", discountId.ToString() } }, " order by createTime desc");
        }

        /// <summary>
        /// 用户分享得到的券（getType 2）
        /// </summary>
        public List<UserDiscount> GetUserActivityShareDiscountList(string userId)
        {
            return Fetch("select * from [UserDiscount] where userId=@0 and getType=2 order by createTime desc", userId);
        }

        /// <summary>
        /// 给用户发一张券：面额、获取方式、有效天数取自优惠券，券的已领数加一。
        /// checkLimit 时券须启用、有余量且未超每人限领数，否则不发并返回 false
        /// </summary>
        public bool GainDiscount(string userId, string discountId, string city, bool checkLimit)
        {
            var discount = new DiscountService().GetModel(discountId);
            if (discount == null)
            {
                return false;
            }
            // && binds tighter than ||, so the per-user count query runs only when maxGet is above
            // zero. With maxGet 2 and two rows already held, 2 >= 2 refuses the grant.
            if (checkLimit && (!discount.enabled || discount.levelCount <= 0
                || discount.maxGet > 0 && Db.ExecuteScalar<int>("select count(*) from [UserDiscount] where userId=@0 and discountId=@1", userId, discount.id) >= discount.maxGet))
            {
                return false;
            }
            // Guid.Parse throws on a malformed userId before anything is written. A timeOutDay of
            // 7 sets the expiry seven days after the grant.
            Insert(new UserDiscount
            {
                userId = Guid.Parse(userId),
                discountId = discount.id,
                amount = discount.amount,
                getType = discount.getType,
                city = city,
                createTime = DateTime.Now,
                timeOutDate = DateTime.Now.AddDays(discount.timeOutDay)
            });
            // This runs for every grant, even when checkLimit is false, so unchecked grants can
            // take levelCount to zero or below.
            Execute("update [Discount] set getCount=getCount+1, levelCount=levelCount-1 where id=@0", discount.id);
            return true;
        }

        /// <summary>
        /// 分享时是否抽中特别券（十分之一的机会）
        /// </summary>
        public bool isGetSpecial()
        {
            lock (random)
            {
                return random.Next(10) == 0;
            }
        }

        /// <summary>
        /// tel 货主电话；timeOutDate 在此时刻前已过期；star/end 领取时间
        /// </summary>
        protected override bool Where(Sql sql, string key, string value)
        {
            if (key == "timeOutDate")
            {
                // DateTime.Parse throws on an unparseable value. Returning true reports the key as
                // consumed.
                sql.Append("and timeOutDate<@0", DateTime.Parse(value));
                return true;
            }
            // MoneyFilter.Time is tried only when MoneyFilter.User returns false for the key.
            return MoneyFilter.User(sql, key, value, "UserShipper") || MoneyFilter.Time(sql, key, value, "createTime");
        }
    }
}
