/*
 * Reads and maintains the worker type dictionary: lookups by code, id or name, the enabled list,
 * removal together with area settings, and two helpers that turn names or ids into comma-ended
 * strings appended to ref arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENVENIX.Common;
using RENVENIX.Content.Model;

namespace RENVENIX.Content.Service
{
    /// <summary>
    /// 工种字典
    /// </summary>
    public class WorkerTypeDictionaryService : ServiceBase<WorkerTypeDictionary>
    {
        public WorkerTypeDictionary GetModelByWorkerCode(string code)
        {
            return FirstOrDefault("select * from [WorkerTypeDictionary] where code=@0", code);
        }

        public WorkerTypeDictionary GetModelById(Guid id)
        {
            return GetModel(id);
        }

        public WorkerTypeDictionary GetWorkerListById(Guid id)
        {
            // Same result as GetModelById: the single row for the id.
            return GetModel(id);
        }

        public WorkerTypeDictionary GetWorkerIdByName(string name)
        {
            return FirstOrDefault("select * from [WorkerTypeDictionary] where name=@0", name);
        }

        /// <summary>
        /// 启用的工种，按编码
        /// </summary>
        public List<WorkerTypeDictionary> GetWorkerListByStatus()
        {
            return Fetch("select * from [WorkerTypeDictionary] where status=1 order by code");
        }

        /// <summary>
        /// 删除工种及它的开通地区
        /// </summary>
        public bool RemoveById(string id)
        {
            // Area settings go first so no WorkerAreaSetting row is left pointing at a removed
            // type; the return value reflects only the dictionary removal.
            Execute("delete from [WorkerAreaSetting] where workerTypeId=@0", id);
            return Remove(id);
        }

        /// <summary>
        /// 逗号分隔的工种名换成逗号结尾的工种 id 串
        /// </summary>
        public void GetWorkerTypeIdByName(string names, ref string ids)
        {
            // Null names count as empty, empty parts from doubled commas are skipped, and names
            // not found add nothing.
            foreach (var name in (names ?? "").Split(',').Where(n => n != ""))
            {
                var type = GetWorkerIdByName(name);
                if (type != null)
                {
                    // Appends to what ids already holds: with ids empty and names A,B both found,
                    // ids ends as idA,idB, with a trailing comma.
                    ids += type.id + ",";
                }
            }
        }

        /// <summary>
        /// 列表里各 WorkerTypeId 去重后，拼出逗号结尾的 id 串和工种名串
        /// </summary>
        public void GetWorkerTypeNameById(List<CurrentClass> list, ref string ids, ref string names)
        {
            // Empty and repeated ids are dropped before lookup, so each type appears once.
            foreach (var id in list.Select(c => c.WorkerTypeId).Where(a => !string.IsNullOrEmpty(a)).Distinct())
            {
                var type = GetModel(id.ToGuid());
                if (type != null)
                {
                    // ids and names grow together and only for types found, so their entries stay
                    // aligned.
                    ids += type.id + ",";
                    names += type.name + ",";
                }
            }
        }
    }
}
