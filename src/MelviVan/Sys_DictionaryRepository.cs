/*
 * Builds dictionary option lists for a Vue front end. All enabled dictionaries are loaded with
 * their item lists and filtered to the requested codes, and each one becomes a DTO of value/label
 * pairs. When executeSql is set and a dictionary has its own SQL, that query's rows replace the
 * stored items. For role dictionaries, GetCustomDBSql and GetRolesSql first rewrite the SQL to the
 * supplied role nodes, unless the current user is a super admin. The tree_roles dictionary also
 * keeps id and parentId so the client can build a tree.
 */
using DORDEBEXWCS_Core.App;
using DORDEBEXWCS_Core.BaseRepository;
using DORDEBEXWCS_ISystemRepository;
using DORDEBEXWCS_Model.Models;
using DORDEBEXWCS_Model.Models.System;
using DORDEBEXWCS_DTO.System;

namespace MelviVan
{
    public class Sys_DictionaryRepository : RepositoryBase<Sys_Dictionary>, ISys_DictionaryRepository
    {
        public Sys_DictionaryRepository(IUnitOfWorkManage unitOfWorkManage)
            : base(unitOfWorkManage)
        {

        }

        /// <summary>
        /// Returns one DTO for each enabled dictionary whose DicNo is in dicNos. Codes with no
        /// match are dropped, and the result follows the order of the database query, not the order
        /// of dicNos.
        /// </summary>
        public IEnumerable<VueDictionaryDTO> GetDictionaries(IEnumerable<string> dicNos, List<RoleNodes> roleNodes, bool executeSql = true)
        {
            var all = GetAllDictionary();
            List<VueDictionaryDTO> list = new List<VueDictionaryDTO>();

            foreach (var item in all.Where(x => dicNos.Contains(x.DicNo)))
            {
                // By default, Data holds the stored items with the highest OrderNo first, as
                // anonymous value/label objects.
                var vueItem = new VueDictionaryDTO
                {
                    DicNo = item.DicNo,
                    Config = item.Config,
                    Data = item.DicList.OrderByDescending(o => o.OrderNo).Select(list => new { value = list.DicValue, label = list.DicName })
                };

                // Passing false keeps the stored items even when DBSql is present.
                if (executeSql)
                {
                    var sql = item.DBSql;
                    // tree_roles rows are sorted by id ascending and keep key and parentId.
                    // Results for other dictionaries are mapped to value/label only.
                    if (!string.IsNullOrEmpty(sql))
                    {
                        //覆写特殊字典sql
                        vueItem.Data = item.DicNo == "tree_roles" ?
                            QueryRole(GetCustomDBSql(item.DicNo, sql, roleNodes)).OrderBy(x => x.id).Select(list => new { key = list.id, parentId = list.parentId, value = list.DicValue, label = list.DicName }) :
                            Query(GetCustomDBSql(item.DicNo, sql, roleNodes)).OrderByDescending(o => o.OrderNo)
                                                                .Select(list => new { value = list.DicValue, label = list.DicName });
                    }
                }

                list.Add(vueItem);
            }

            return list;
        }

        private List<SourceKeyVaule> QueryRole(string sql)
        {
            try
            {
                // Each dynamic row must expose id, parentId, key and value columns. key becomes
                // the integer DicValue and value becomes DicName.
                return (from e in QueryDynamicDataBySql(sql)
                            select new SourceKeyVaule()
                            {
                                id = e.id,
                                parentId = e.parentId,
                                DicName = e.value,
                                DicValue = e.key,
                            }).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private List<Sys_DictionaryList> Query(string sql)
        {
            try
            {
                // Rows need key and value columns. key is converted to text, so numeric and string
                // keys both fit DicValue.
                return (from e in QueryDynamicDataBySql(sql)
                            select new Sys_DictionaryList()
                            {
                                DicName = e.value,
                                DicValue = e.key.ToString()
                            }).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取字典经过服务端定制的sql
        /// </summary>
        /// <param name="dicNo"></param>
        /// <param name="originalSql"></param>
        /// <returns></returns>
        public static string GetCustomDBSql(string dicNo, string originalSql, List<RoleNodes> roleNodes)
        {
            // Only the three role dictionary codes are rewritten. Any other code returns the
            // original SQL unchanged.
            switch (dicNo)
            {
                case "roles":
                case "t_roles":
                case "tree_roles":
                    originalSql = GetRolesSql(originalSql, roleNodes);
                    break;
            }

            return originalSql;
        }

        public static string GetRolesSql(string originalSql, List<RoleNodes> roleNodes)
        {
            // Super admins get the dictionary's own SQL without filtering.
            if (User.IsSuperAdmin)
            {
                return originalSql;
            }

            var nodeIds = roleNodes.Select(x => x.Id).ToList();

            // The stored SQL is replaced by a query for enabled roles among the node ids; for
            // example, ids 3 and 7 give "RoleId in (3,7)". Its column aliases match what QueryRole
            // and Query read.
            originalSql = @$"SELECT RoleId as 'key',RoleId AS id,ParentId AS parentId,RoleName as 'value' FROM Sys_Role 
                      WHERE Enable=1  and RoleId in ({string.Join(',', nodeIds)})";
            return originalSql;
        }

        /// <summary>
        /// 获取所有字典编码
        /// </summary>
        /// <returns></returns>
        private List<Sys_Dictionary> GetAllDictionary()
        {
            // Includes loads each dictionary's DicList in the same call so GetDictionaries can
            // read it. Dictionaries whose Enable is not 1 are excluded.
            return Db.Queryable<Sys_Dictionary>()
                          .Includes(x => x.DicList)
                          .Where(x => x.Enable == 1).ToList();
        }
    }
    /// <summary>
    /// Row shape for tree_roles results: tree links plus a numeric key and a name.
    /// </summary>
    public class SourceKeyVaule
    {
        public int id
        {
            get;
            set;
        }

        public int parentId
        {
            get;
            set;
        }

        public string DicName
        {
            get;
            set;
        }
        public int DicValue
        {
            get;
            set;
        }
    }
}
