// Stand-in for SqlSugar, which no registry here serves: the members this project calls, on Dapper.
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using Dapper;
using MySqlConnector;

namespace SqlSugar
{
    public enum NavigateType
    {
        OneToMany
    }

    public class Navigate : Attribute
    {
        public Navigate(NavigateType navigateType, string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    public class SqlSugarClient
    {
        private readonly string _connectionString;

        public SqlSugarClient(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Unlike SqlSugar, which builds a query and runs it only at ToList, this stub runs SELECT
        /// * at once and holds every row in memory.
        /// </summary>
        public SugarQueryable<T> Queryable<T>()
        {
            return SqlQueryable<T>($"SELECT * FROM {typeof(T).Name}");
        }

        public SugarQueryable<T> SqlQueryable<T>(string sql)
        {
            return new SugarQueryable<T>(Query(typeof(T), sql).Cast<T>().ToList(), this);
        }

        internal List<object> Query(Type type, string sql)
        {
            using var connection = new MySqlConnection(_connectionString);
            return connection.Query(type, sql).ToList();
        }
    }

    public class SugarQueryable<T>
    {
        private readonly SqlSugarClient _client;

        private List<T> _rows;

        public SugarQueryable(List<T> rows, SqlSugarClient client)
        {
            _rows = rows;
            _client = client;
        }

        public SugarQueryable<T> Includes<TList>(Expression<Func<T, TList>> navigation)
        {
            var property = (PropertyInfo)((MemberExpression)navigation.Body).Member;
            var column = property.GetCustomAttribute<Navigate>().Name;
            var childType = property.PropertyType.GetGenericArguments()[0];
            var children = _client.Query(childType, $"SELECT * FROM {childType.Name}");
            foreach (var row in _rows)
            {
                var key = typeof(T).GetProperty(column).GetValue(row);
                var items = (IList)Activator.CreateInstance(property.PropertyType);
                foreach (var child in children.Where(c => Equals(childType.GetProperty(column).GetValue(c), key)))
                {
                    items.Add(child);
                }
                property.SetValue(row, items);
            }
            return this;
        }

        /// <summary>
        /// Filters rows already loaded by the compiled expression, where SqlSugar would turn it
        /// into a SQL WHERE clause.
        /// </summary>
        public SugarQueryable<T> Where(Expression<Func<T, bool>> expression)
        {
            _rows = _rows.Where(expression.Compile()).ToList();
            return this;
        }

        public List<T> ToList()
        {
            return _rows;
        }
    }
}
