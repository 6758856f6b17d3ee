/*
 * Rebuilds a melvivan_test database once, in the static constructor, from schema.sql plus a few
 * seeded rows. Each test then compares the repository's JSON output with an exact string, so key
 * order and value types matter. User.IsSuperAdmin is static and shared, so the tests that depend
 * on it set it first.
 */
using Dapper;
using DORDEBEXWCS_Core.App;
using DORDEBEXWCS_Core.BaseRepository;
using DORDEBEXWCS_Model.Models;
using DORDEBEXWCS_Model.Models.System;
using MelviVan;
using MySqlConnector;
using Newtonsoft.Json;
using SqlSugar;
using Xunit;

public class DictionaryTests
{
    private const string Server = "Server=/run/mysqld/mysqld.sock;User ID=root";

    private static readonly UnitOfWorkManage _unitOfWorkManage;

    /// <summary>
    /// The ids keep the order 2, 3, 1, and the last test expects that same order in the rewritten
    /// SQL.
    /// </summary>
    private static readonly List<RoleNodes> _roleNodes = new[] { 2, 3, 1 }.Select(id => new RoleNodes { Id = id }).ToList();

    static DictionaryTests()
    {
        // The connection string names no database, so the DROP and CREATE statements can run. USE
        // then makes the statements from schema.sql and the inserts land in melvivan_test.
        using var connection = new MySqlConnection(Server);
        connection.Execute("DROP DATABASE IF EXISTS melvivan_test; CREATE DATABASE melvivan_test; USE melvivan_test;"
            + File.ReadAllText("../../../../src/MelviVan/schema.sql") + @"
INSERT INTO Sys_Dictionary VALUES (1,'yesno','c','',1),(2,'off','',NULL,0),(3,'own','','SELECT RoleId AS `key`, RoleName AS value FROM Sys_Role WHERE RoleId = 2',1),(4,'tree_roles','','x',1);
INSERT INTO Sys_DictionaryList VALUES (1,'No','0',1),(1,'Yes','1',2),(2,'Off','0',1),(3,'Kept','k',1);
INSERT INTO Sys_Role VALUES (1,0,'admin',1),(2,1,'clerk',1),(3,1,'guest',0),(4,1,'other',1);");
        // Every test reuses this one client, which points at the fresh database.
        _unitOfWorkManage = new UnitOfWorkManage(new SqlSugarClient(Server + ";Database=melvivan_test"));
    }

    /// <summary>
    /// Always asks for "off" as well, which is seeded with Enable 0. Because every expected result
    /// holds one entry, each test also checks that disabled dictionaries are left out.
    /// </summary>
    private static string GetDictionaries(string dicNo, bool executeSql = true)
    {
        return JsonConvert.SerializeObject(new Sys_DictionaryRepository(_unitOfWorkManage).GetDictionaries(new[] { dicNo, "off" }, _roleNodes, executeSql));
    }

    [Fact]
    public void GetDictionariesGivesEnabledItemsByOrderNoDescending()
    {
        // "No" is seeded with OrderNo 1 and "Yes" with 2, and "Yes" is expected first. DicValue
        // becomes value and DicName becomes label.
        Assert.Equal("""[{"DicNo":"yesno","Config":"c","Data":[{"value":"1","label":"Yes"},{"value":"0","label":"No"}]}]""", GetDictionaries("yesno"));
    }

    [Fact]
    public void DBSqlRowsReplaceItemsOnlyWhenExecuteSql()
    {
        // Dictionary 3 has SQL that selects role 2, so its row (2, clerk) replaces the list item.
        // With executeSql false, the item Kept with value k stays.
        Assert.Equal("""[{"DicNo":"own","Config":"","Data":[{"value":"2","label":"clerk"}]}]""", GetDictionaries("own"));
        Assert.Equal("""[{"DicNo":"own","Config":"","Data":[{"value":"k","label":"Kept"}]}]""", GetDictionaries("own", false));
    }

    [Fact]
    public void TreeRolesGiveEnabledRolesAmongRoleNodes()
    {
        User.IsSuperAdmin = false;
        // Role 3 is seeded with 0 in its last column, and role 4 is not among the role nodes, so
        // only roles 1 and 2 remain, each with its parentId.
        Assert.Equal("""[{"DicNo":"tree_roles","Config":"","Data":[{"key":1,"parentId":0,"value":1,"label":"admin"},{"key":2,"parentId":1,"value":2,"label":"clerk"}]}]""", GetDictionaries("tree_roles"));
    }

    [Fact]
    public void GetCustomDBSqlRewritesRoleDictionariesOfOtherUsers()
    {
        User.IsSuperAdmin = true;
        // For a super admin, even a roles dictionary keeps its SQL unchanged. After that, a
        // non-roles dictionary keeps its SQL, and "t_roles" gets a filter on the role ids.
        Assert.Equal("x", Sys_DictionaryRepository.GetCustomDBSql("roles", "x", _roleNodes));
        User.IsSuperAdmin = false;
        Assert.Equal("x", Sys_DictionaryRepository.GetCustomDBSql("yesno", "x", _roleNodes));
        Assert.EndsWith("RoleId in (2,3,1)", Sys_DictionaryRepository.GetCustomDBSql("t_roles", "x", _roleNodes));
    }

    [Fact]
    public void DictionaryListRepositoryReadsItemsThroughDb()
    {
        // Queryable loads the whole item table and Where keeps only the rows for DicId 3.
        var items = new Sys_DictionaryListRepository(_unitOfWorkManage).Db.Queryable<Sys_DictionaryList>().Where(x => x.DicId == 3).ToList();
        Assert.Equal("""[{"DicId":3,"DicName":"Kept","DicValue":"k","OrderNo":1}]""", JsonConvert.SerializeObject(items));
    }
}
