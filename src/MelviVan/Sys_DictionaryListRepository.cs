/*
 * Repository for Sys_DictionaryList entities that adds no members of its own, using RepositoryBase
 * with the supplied unit-of-work manager.
 */
using DORDEBEXWCS_Core.BaseRepository;
using DORDEBEXWCS_ISystemRepository;
using DORDEBEXWCS_Model.Models;

namespace MelviVan
{
    public class Sys_DictionaryListRepository : RepositoryBase<Sys_DictionaryList>, ISys_DictionaryListRepository
    {
        public Sys_DictionaryListRepository(IUnitOfWorkManage unitOfWorkManage) : base(unitOfWorkManage)
        {
        }
    }
}
