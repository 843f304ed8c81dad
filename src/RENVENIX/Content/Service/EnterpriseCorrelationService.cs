/*
 * Adds, counts, finds and removes the links between users and enterprises.
 */
using System;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 企业与其用户的绑定
    /// </summary>
    public class EnterpriseCorrelationService : ServiceBase<EnterpriseCorrelation>
    {
        public void Add(EnterpriseCorrelation model)
        {
            // Inserts the model as given; nothing here checks whether the same pair is already
            // linked.
            Insert(model);
        }

        /// <summary>
        /// 企业绑定的用户数
        /// </summary>
        public int GeteEnterpirsePeopleCount(Guid enterpriseId)
        {
            return Db.ExecuteScalar<int>("select count(*) from [EnterpriseCorrelation] where enterpriseId=@0", enterpriseId);
        }

        public EnterpriseCorrelation GetModelByUserIdAndCompanyId(Guid userId, Guid enterpriseId)
        {
            // Returns the first row for the pair, or null when the two are not linked.
            return FirstOrDefault("select * from [EnterpriseCorrelation] where userId=@0 and enterpriseId=@1", userId, enterpriseId);
        }

        /// <summary>
        /// 解除用户与企业的已有绑定（重新绑定前）
        /// </summary>
        public void ContactBindingUserAndEnterID(Guid userId, string enterpriseId)
        {
            // Deletes every row for the pair, duplicates included. The enterprise id arrives as a
            // string and is passed as the parameter unchanged.
            Execute("delete from [EnterpriseCorrelation] where userId=@0 and enterpriseId=@1", userId, enterpriseId);
        }
    }
}
