/*
 * Fetches a user's points record, taking the first row whose userId matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserPointService : ServiceBase<UserPoint>
    {
        public UserPoint GetUserPoint(string userId)
        {
            return FirstOrDefault("select * from [UserPoint] where userId=@0", userId);
        }
    }
}
