// Stand-in for ServiceStack.OrmLite (not served here): the few calls a small SQLite store makes, over ADO.NET with Mono.Data.Sqlite.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Mono.Data.Sqlite;
using ServiceStack.DataAnnotations;

namespace ServiceStack.OrmLite
{
    /// <summary>Opens connections to one SQLite database file (or ":memory:").</summary>
    public class OrmLiteConnectionFactory
    {
        public OrmLiteConnectionFactory(string path)
        {
            // The argument is used as the database file path. ServiceStack's one-argument factory
            // takes a whole connection string.
            ConnectionString = new SqliteConnectionStringBuilder { DataSource = path, Version = 3 }.ToString();
        }

        public string ConnectionString { get; private set; }

        public IDbConnection OpenDbConnection()
        {
            var connection = new SqliteConnection(ConnectionString);
            connection.Open();
            return connection;
        }
    }

    /// <summary>Schema and writes. Table = class name, columns = public read/write properties of simple types, Id = primary key.</summary>
    public static class OrmLiteWriteApi
    {
        /// <summary>Creates the table of T unless it exists; true when it was created.</summary>
        public static bool CreateTableIfNotExists<T>(this IDbConnection db)
        {
            var table = TableDef.Of(typeof(T));
            var exists = Convert.ToInt64(Sql.Scalar(db, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name",
                new[] { Sql.Arg("name", table.Name) })) > 0;
            if (exists)
                return false;
            var columns = table.Columns.Select(p => Sql.Quote(p.Name) + " " + TableDef.ColumnType(p) + (p == table.Id ? " PRIMARY KEY" : ""));
            Sql.Execute(db, "CREATE TABLE " + Sql.Quote(table.Name) + " (" + string.Join(", ", columns) + ")", null);
            return true;
        }

        public static void Insert<T>(this IDbConnection db, T obj)
        {
            var table = TableDef.Of(typeof(T));
            Sql.Execute(db, InsertSql(table), table.Values(obj));
        }

        /// <summary>Inserts every object in one transaction.</summary>
        public static void InsertAll<T>(this IDbConnection db, IEnumerable<T> objs)
        {
            var table = TableDef.Of(typeof(T));
            var sql = InsertSql(table);
            using (var transaction = db.BeginTransaction())
            {
                foreach (var obj in objs)
                    Sql.Execute(db, sql, table.Values(obj), transaction);
                transaction.Commit();
            }
        }

        /// <summary>Updates the row with the object's Id; returns the number of rows changed.</summary>
        public static int Update<T>(this IDbConnection db, T obj)
        {
            var table = TableDef.Of(typeof(T));
            var id = table.RequireId();
            var sets = table.Columns.Where(p => p != id).Select(p => Sql.Quote(p.Name) + " = @" + p.Name);
            return Sql.Execute(db, "UPDATE " + Sql.Quote(table.Name) + " SET " + string.Join(", ", sets)
                + " WHERE " + Sql.Quote(id.Name) + " = @" + id.Name, table.Values(obj));
        }

        /// <summary>Updates the row with the object's Id, or inserts it; true when inserted.</summary>
        public static bool Save<T>(this IDbConnection db, T obj)
        {
            if (db.Update(obj) > 0)
                return false;
            db.Insert(obj);
            return true;
        }

        private static string InsertSql(TableDef table)
        {
            return "INSERT INTO " + Sql.Quote(table.Name) + " (" + string.Join(", ", table.Columns.Select(p => Sql.Quote(p.Name)))
                + ") VALUES (" + string.Join(", ", table.Columns.Select(p => "@" + p.Name)) + ")";
        }
    }

    /// <summary>Reads rows back into objects.</summary>
    public static class OrmLiteReadApi
    {
        /// <summary>The row whose Id equals id, or null.</summary>
        public static T SingleById<T>(this IDbConnection db, object id)
        {
            var table = TableDef.Of(typeof(T));
            var key = table.RequireId();
            return Sql.Query<T>(db, "SELECT * FROM " + Sql.Quote(table.Name) + " WHERE " + Sql.Quote(key.Name) + " = @id",
                new[] { Sql.Arg("id", id) }).FirstOrDefault();
        }

        /// <summary>
        /// Rows matching a where text ("Name = @name", "WHERE ...", "ORDER BY ..." or a whole SELECT);
        /// the public properties of anonParams are bound to the @names of the same name.
        /// </summary>
        public static List<T> Select<T>(this IDbConnection db, string sqlWhere = null, object anonParams = null)
        {
            var args = anonParams == null ? null : anonParams.GetType().GetProperties()
                .Select(p => Sql.Arg(p.Name, p.GetValue(anonParams, null))).ToList();
            return Sql.Query<T>(db, Sql.FullSelect(TableDef.Of(typeof(T)), sqlWhere), args);
        }
    }

    /// <summary>Mapping of a POCO type to its table.</summary>
    internal class TableDef
    {
        private static readonly ConcurrentDictionary<Type, TableDef> Cache = new ConcurrentDictionary<Type, TableDef>();

        public string Name;
        public Type Type;
        public List<PropertyInfo> Columns;
        public PropertyInfo Id;

        public static TableDef Of(Type type)
        {
            return Cache.GetOrAdd(type, t =>
            {
                // Properties of complex types are left out of the table here, while ServiceStack
                // stores them serialized as text.
                var columns = t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetGetMethod() != null && p.GetSetMethod() != null
                        && p.GetIndexParameters().Length == 0 && Sql.IsSimple(p.PropertyType))
                    .OrderBy(p => p.Name == "Id" ? 0 : 1).ToList();
                // Table name and key come only from the class name and a property named Id.
                // ServiceStack also honours attributes such as Alias and PrimaryKey.
                return new TableDef { Name = t.Name, Type = t, Columns = columns, Id = columns.FirstOrDefault(p => p.Name == "Id") };
            });
        }

        public static string ColumnType(PropertyInfo p)
        {
            var type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            if (type == typeof(bool) || (type.IsPrimitive && type != typeof(char) && type != typeof(float) && type != typeof(double)))
                return "INTEGER";
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                return "REAL";
            var length = (StringLengthAttribute)Attribute.GetCustomAttribute(p, typeof(StringLengthAttribute));
            return length != null ? "VARCHAR(" + length.MaximumLength + ")" : "TEXT";
        }

        public PropertyInfo RequireId()
        {
            if (Id == null)
                throw new InvalidOperationException(Name + " has no Id property");
            return Id;
        }

        public List<KeyValuePair<string, object>> Values(object obj)
        {
            return Columns.Select(p => Sql.Arg(p.Name, p.GetValue(obj, null))).ToList();
        }
    }

    /// <summary>Commands, parameters and value conversion shared by the extension methods.</summary>
    internal static class Sql
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fffffff";

        public static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        public static KeyValuePair<string, object> Arg(string name, object value)
        {
            return new KeyValuePair<string, object>(name, value);
        }

        public static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Guid);
        }

        /// <summary>Completes a where text to a SELECT of the table; a whole SELECT stays as given.</summary>
        public static string FullSelect(TableDef table, string where)
        {
            var select = "SELECT * FROM " + Quote(table.Name);
            var text = (where ?? "").Trim();
            if (text.Length == 0)
                return select;
            if (StartsWithWord(text, "SELECT"))
                return text;
            if (StartsWithWord(text, "WHERE") || StartsWithWord(text, "ORDER") || StartsWithWord(text, "LIMIT"))
                return select + " " + text;
            return select + " WHERE " + text;
        }

        private static bool StartsWithWord(string text, string word)
        {
            return text.StartsWith(word, StringComparison.OrdinalIgnoreCase)
                && (text.Length == word.Length || char.IsWhiteSpace(text[word.Length]));
        }

        public static int Execute(IDbConnection db, string sql, IEnumerable<KeyValuePair<string, object>> args, IDbTransaction transaction = null)
        {
            using (var command = Command(db, sql, args, transaction))
                return command.ExecuteNonQuery();
        }

        public static object Scalar(IDbConnection db, string sql, IEnumerable<KeyValuePair<string, object>> args)
        {
            using (var command = Command(db, sql, args, null))
                return command.ExecuteScalar();
        }

        public static List<T> Query<T>(IDbConnection db, string sql, IEnumerable<KeyValuePair<string, object>> args)
        {
            var table = TableDef.Of(typeof(T));
            var result = new List<T>();
            using (var command = Command(db, sql, args, null))
            using (var reader = command.ExecuteReader())
            {
                var byName = table.Columns.ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
                while (reader.Read())
                {
                    var obj = (T)NewObject(typeof(T));
                    for (var i = 0; i < reader.FieldCount; i++)
                    {
                        PropertyInfo property;
                        if (!byName.TryGetValue(reader.GetName(i), out property))
                            continue;
                        var value = FromDb(reader.GetValue(i), property.PropertyType);
                        if (value != null)
                            property.SetValue(obj, value, null);
                    }
                    result.Add(obj);
                }
            }
            return result;
        }

        private static IDbCommand Command(IDbConnection db, string sql, IEnumerable<KeyValuePair<string, object>> args, IDbTransaction transaction)
        {
            var command = db.CreateCommand();
            command.CommandText = sql;
            if (transaction != null)
                command.Transaction = transaction;
            foreach (var arg in args ?? Enumerable.Empty<KeyValuePair<string, object>>())
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@" + arg.Key;
                parameter.Value = ToDb(arg.Value);
                command.Parameters.Add(parameter);
            }
            return command;
        }

        // Record types without a parameterless constructor are created empty and filled from the row.
        private static object NewObject(Type type)
        {
            var constructor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
            return constructor != null ? constructor.Invoke(null) : FormatterServices.GetUninitializedObject(type);
        }

        /// <summary>
        /// Value as stored: integers and bools as INTEGER, floating numbers as REAL, enums by name,
        /// DateTime as UTC text (local times are converted) so that text order is time order.
        /// </summary>
        public static object ToDb(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum || value is Guid || value is char)
                return value.ToString();
            if (value is bool)
                return (bool)value ? 1L : 0L;
            if (value is DateTime)
            {
                var date = (DateTime)value;
                return (date.Kind == DateTimeKind.Local ? date.ToUniversalTime() : date).ToString(DateFormat, CultureInfo.InvariantCulture);
            }
            if (value is float || value is double || value is decimal)
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            if (value.GetType().IsPrimitive)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            return value;
        }

        public static object FromDb(object value, Type type)
        {
            if (value == null || value is DBNull)
                return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            var text = value as string;
            if (type == typeof(string))
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return text != null ? Enum.Parse(type, text) : Enum.ToObject(type, value);
            if (type == typeof(bool))
                return text != null ? bool.Parse(text) : Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            if (type == typeof(DateTime))
                return value is DateTime ? value
                    : DateTime.SpecifyKind(DateTime.ParseExact(text, DateFormat, CultureInfo.InvariantCulture), DateTimeKind.Utc);
            if (type == typeof(Guid))
                return new Guid(text);
            if (type == typeof(char))
                return text[0];
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
