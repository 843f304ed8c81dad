/*
 * Manages work clothes products with soft deletion, and lists, reviews and marks as paid the
 * purchase orders in WorkClothesOrder.
 */
using System;
using System.Collections.Generic;
using NPoco;
using RENVENIX.Content.Model.Ext;

namespace RENVENIX.Content.Service.Ext
{
    /// <summary>
    /// 工服商品与购买单
    /// </summary>
    public class WorkClothesService : ServiceBase<WorkClothes>
    {
        public List<WorkClothes> ManageList()
        {
            // Soft-deleted rows are excluded. Rows sort by Sort ascending, then newer ids first
            // within the same Sort.
            return Fetch("select * from WorkClothes where IsDelete=0 order by Sort, Id desc");
        }

        public WorkClothes Info(int id)
        {
            return FirstOrDefault("select * from WorkClothes where Id=@0", id);
        }

        public bool ManageAdd(WorkClothes model)
        {
            model.CreateTime = DateTime.Now;
            // Insert's returned key is converted to an int, and a key of 0 or below reports
            // failure.
            return Convert.ToInt32(Insert(model)) > 0;
        }

        /// <summary>
        /// 修改商品信息（图片不变）
        /// </summary>
        public bool ManageEdit(WorkClothes model)
        {
            // Images are left untouched and deleted products are not edited. The result is false
            // when no live row has that id.
            return Execute("update WorkClothes set Name=@1, OriginalPrice=@2, DiscountPrice=@3, SkuList=@4, OneUserMaxBuyCount=@5, Sort=@6, IsEnable=@7 where Id=@0 and IsDelete=0",
                model.Id, model.Name, model.OriginalPrice, model.DiscountPrice, model.SkuList, model.OneUserMaxBuyCount, model.Sort, model.IsEnable) > 0;
        }

        /// <summary>
        /// 删除（标记删除）
        /// </summary>
        public bool ManageDel(int id)
        {
            // The row stays in the table, and ManageList stops showing it.
            return Execute("update WorkClothes set IsDelete=1 where Id=@0", id) > 0;
        }

        /// <summary>
        /// 已支付的购买单：手机号、审核状态（-1 全部）、下单日期（yyyy-MM-dd），sort 1 为最早在前
        /// </summary>
        public List<WorkClothesOrder> OrderCheckList(int pageIndex, int pageSize, string mobile, int checkStatus, int sort, string date, out int total)
        {
            // Only paid orders are listed, and each optional filter appends one condition.
            var sql = new Sql("select * from WorkClothesOrder where PayStatus=1");
            if (!string.IsNullOrWhiteSpace(mobile))
            {
                sql.Append("and Mobile=@0", mobile);
            }
            // Any negative checkStatus, such as -1, skips this filter.
            if (checkStatus > -1)
            {
                sql.Append("and CheckStatus=@0", checkStatus);
            }
            if (!string.IsNullOrWhiteSpace(date))
            {
                // The date covers its whole day, from midnight up to but not including the next
                // midnight. An unparseable date throws.
                sql.Append("and CreateTime>=@0 and CreateTime<@1", DateTime.Parse(date).Date, DateTime.Parse(date).Date.AddDays(1));
            }
            // Any sort value other than 1 lists the newest first.
            sql.Append(sort == 1 ? "order by CreateTime" : "order by CreateTime desc");
            // A page index of 0 or below is clamped to 1, and total receives the full count before
            // paging.
            var page = Db.Page<WorkClothesOrder>(Math.Max(pageIndex, 1), pageSize, sql);
            total = (int)page.TotalItems;
            return page.Items;
        }

        public bool ChangeCheckStatus(string orderNo, int checkStatus)
        {
            return Execute("update WorkClothesOrder set CheckStatus=@1 where OrderNo=@0", orderNo, checkStatus) > 0;
        }

        /// <summary>
        /// 购买单已支付（按支付流水单号或购买单号），记下购买人类型
        /// </summary>
        public bool PayOrder(string transactionNo, int userType)
        {
            // Only unpaid rows are touched, so a repeated call keeps the first PayTime and
            // UserType.
            Execute("update WorkClothesOrder set PayStatus=1, PayTime=getdate(), UserType=@1 where (TransactionNo=@0 or OrderNo=@0) and PayStatus=0", transactionNo, userType);
            // Counting paid rows afterwards makes a repeated notification return true as well.
            // False means no order matched transactionNo in either column.
            return Db.ExecuteScalar<int>("select count(*) from WorkClothesOrder where (TransactionNo=@0 or OrderNo=@0) and PayStatus=1", transactionNo) > 0;
        }
    }
}
