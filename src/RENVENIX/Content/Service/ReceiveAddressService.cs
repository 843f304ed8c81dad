/*
 * Fetches a user's most recently created ReceiveAddress. Rows must match both userId and userType,
 * and a user with none gets null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class ReceiveAddressService : ServiceBase<ReceiveAddress>
    {
        /// <summary>
        /// 用户最近的一条地址
        /// </summary>
        public ReceiveAddress GetModelByUserId(string userId, int userType)
        {
            return FirstOrDefault("select * from [ReceiveAddress] where userId=@0 and userType=@1 order by createTime desc", userId, userType);
        }
    }
}
