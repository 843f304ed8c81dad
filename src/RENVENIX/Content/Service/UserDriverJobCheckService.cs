/*
 * Reads driver qualification-certificate submissions, either one by id or one user's submissions
 * paged newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    public class UserDriverJobCheckService : ServiceBase<UserDriverJobCheck>
    {
        public UserDriverJobCheck GetById(string id)
        {
            return FirstOrDefault("select * from [UserDriverJobCheck] where id=@0", id);
        }

        /// <summary>
        /// 司机提交的资格证
        /// </summary>
        public Repository.Page<UserDriverJobCheck> GetWorkerJobCheckList(string userId, int page, int size)
        {
            // Math.Max clamps the page to at least 1, so 0 or a negative page returns the first
            // page.
            return ToPage(Db.Page<UserDriverJobCheck>(Math.Max(page, 1), size, "select * from [UserDriverJobCheck] where userid=@0 order by createTime desc", userId));
        }
    }
}
