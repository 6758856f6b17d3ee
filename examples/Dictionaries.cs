// Prints as JSON the dictionaries named in the first argument for a user with the role ids that
// follow (none: super admin), from the database in MELVIVAN_DB, else the local melvivan:
// dotnet run examples/Dictionaries.cs -- <dicNo,dicNo,...> [roleId ...]
#:project ../src/MelviVan/MelviVan.csproj
#:package Newtonsoft.Json@13.0.3
#:property PublishAot=false
using DORDEBEXWCS_Core.App;
using DORDEBEXWCS_Core.BaseRepository;
using DORDEBEXWCS_Model.Models.System;
using MelviVan;
using Newtonsoft.Json;
using SqlSugar;

// Each argument after the first is a role id; a non-numeric one makes int.Parse throw before any
// connection opens.
var roleNodes = args.Skip(1).Select(id => new RoleNodes { Id = int.Parse(id) }).ToList();
// Giving no role ids means the user is treated as super admin.
User.IsSuperAdmin = roleNodes.Count == 0;
var db = new SqlSugarClient(Environment.GetEnvironmentVariable("MELVIVAN_DB") ?? "Server=/run/mysqld/mysqld.sock;User ID=root;Database=melvivan");
var repository = new Sys_DictionaryRepository(new UnitOfWorkManage(db));
Console.WriteLine(JsonConvert.SerializeObject(repository.GetDictionaries(args[0].Split(','), roleNodes), Formatting.Indented));
