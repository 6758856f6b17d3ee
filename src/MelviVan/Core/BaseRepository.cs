/*
 * UnitOfWorkManage only stores the SqlSugarClient it is given and returns it. RepositoryBase
 * copies that client into Db once, in its constructor, so every repository built from one manager
 * shares one client. QueryDynamicDataBySql runs raw SQL through that client.
 */
using SqlSugar;

namespace DORDEBEXWCS_Core.BaseRepository
{
    public interface IUnitOfWorkManage
    {
        SqlSugarClient GetDbClient();
    }

    public class UnitOfWorkManage : IUnitOfWorkManage
    {
        private readonly SqlSugarClient _dbClient;

        public UnitOfWorkManage(SqlSugarClient dbClient)
        {
            _dbClient = dbClient;
        }

        public SqlSugarClient GetDbClient()
        {
            return _dbClient;
        }
    }

    public class RepositoryBase<TEntity>
    {
        public RepositoryBase(IUnitOfWorkManage unitOfWorkManage)
        {
            Db = unitOfWorkManage.GetDbClient();
        }

        public SqlSugarClient Db { get; set; }

        public List<dynamic> QueryDynamicDataBySql(string sql)
        {
            return Db.SqlQueryable<dynamic>(sql).ToList();
        }
    }
}
