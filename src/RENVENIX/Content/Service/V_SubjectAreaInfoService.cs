/*
 * Pages the subject view by area and car type pairs: Page returns one row per pair with its latest
 * createTime, GetTotalCount counts the same pairs for paging, and the other methods list, page or
 * count the subjects of a single pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Content.Model;
using RENVENIX.Repository;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 城市车型考题视图
    /// </summary>
    public class V_SubjectAreaInfoService : ServiceBase<V_SubjectAreaInfo>
    {
        /// <summary>
        /// 一页城市车型组合（每组一行，最近设置的在前）
        /// </summary>
        public new List<V_SubjectAreaInfo> Page(int pageIndex, int pageSize, Dictionary<string, string> where, string orderBy)
        {
            // Skip comes from a 1-based index: page 3 of size 10 skips 20 rows, and an index of 0
            // or less is treated as 1 and skips none.
            return Db.SkipTake<V_SubjectAreaInfo>((Math.Max(pageIndex, 1) - 1) * pageSize, pageSize,
                "select areaId, carTypeId, max(createTime) as createTime from [V_SubjectAreaInfo] group by areaId, carTypeId order by max(createTime) desc");
        }

        /// <summary>
        /// 城市车型组合数
        /// </summary>
        public int GetTotalCount()
        {
            // Counts distinct pairs so the total matches the grouped rows Page returns.
            return Db.ExecuteScalar<int>("select count(*) from (select distinct areaId, carTypeId from [V_SubjectAreaInfo]) t");
        }

        /// <summary>
        /// 组合的前 top 道考题
        /// </summary>
        public List<V_SubjectAreaInfo> GetListByAearIdAndCarTypeId(string areaId, Guid carTypeId, string top)
        {
            // top is parsed with Convert.ToInt32, which throws FormatException for non-numeric
            // text and gives 0 for null.
            return Fetch("select * from [V_SubjectAreaInfo] where areaId=@0 and carTypeId=@1 order by createTime limit @2", areaId, carTypeId, Convert.ToInt32(top));
        }

        /// <summary>
        /// 组合的一页考题
        /// </summary>
        public Page<V_SubjectAreaInfo> GetListByAraeIdAndCarId(int pageIndex, int pageSize, string areaId, Guid carTypeId)
        {
            return ToPage(Db.Page<V_SubjectAreaInfo>(Math.Max(pageIndex, 1), pageSize, "select * from [V_SubjectAreaInfo] where areaId=@0 and carTypeId=@1 order by createTime", areaId, carTypeId));
        }

        /// <summary>
        /// Counts the rows of one pair, the same rows GetListByAraeIdAndCarId pages through.
        /// </summary>
        public int GetTotalCountByAreaIdAndCarId(string areaId, Guid carTypeId)
        {
            return Db.ExecuteScalar<int>("select count(*) from [V_SubjectAreaInfo] where areaId=@0 and carTypeId=@1", areaId, carTypeId);
        }
    }
}
