/*
 * Builds SQL text from an entity's runtime type name and its public properties, then runs it
 * through Dapper's Execute or Query. Three filters pick the columns: GetAllProperties drops
 * [NoSQL] properties, GetSettableProps also drops [Key] ones, and GetIdProperties keeps only [Key]
 * ones. Insert, Update and entity-based Delete pass the entity itself as the parameter object, so
 * each @Name placeholder binds to the property of that name. The id-based methods assume a column
 * literally named Id.
 */
namespace Dapper
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    /// <summary>
    /// Extension methods that build SQL from an entity's public properties. The table is named
    /// after the type itself unless a prefix is passed.
    /// </summary>
    public static class DapperExtensions
    {
        /// <summary>
        /// Calls Insert once per item, so there is one round trip per row, and the generated ids
        /// are discarded; no transaction is opened here.
        /// </summary>
        public static void InsertMany<T>(this IDbConnection connection, IEnumerable<T> ts)
        {
            ts.ToList().ForEach(c => {
                connection.Insert(c);
            });
        }

        public static int DeleteMany<T>(this IDbConnection connection, IEnumerable<long> ids)
        {
            return connection.Execute
                    (
                    "DELETE FROM " + typeof(T).Name + " WHERE Id IN @ids", new { ids = ids.ToArray() }
                    );
        }

        public static int Delete<T>(this IDbConnection connection, long id)
        {
            return connection.Execute
                    (
                    "DELETE FROM " + typeof(T).Name + " WHERE Id = @id", new { id = id }
                    );
        }

        /// <summary>
        /// With buffered: true, every row is read into a list before the method returns, so the
        /// connection is free again afterwards.
        /// </summary>
        public static IEnumerable<T> GetMany<T>(this IDbConnection connection, IEnumerable<long> ids)
        {
            return connection.Query<T>
                    (
                    "SELECT * FROM " + typeof(T).Name + " WHERE Id IN @ids", new { ids = ids.ToArray() }, buffered: true
                    );
        }

        public static IEnumerable<T> GetAll<T>(this IDbConnection connection)
        {
            return connection.Query<T>
                    (
                    "SELECT * FROM " + typeof(T).Name, buffered: true
                    );
        }

        /// <summary>
        /// Returns default(T), which is null for classes, when no row has that Id.
        /// </summary>
        public static T Get<T>(this IDbConnection connection, long id)
        {
            return connection.Query<T>
                    (
                    "SELECT * FROM " + typeof(T).Name + " WHERE Id = @id", new { id = id }, buffered: true
                    ).FirstOrDefault();
        }

        public static long Insert(this IDbConnection connection, object entityToInsert)
        {
            return Insert(connection, null, entityToInsert);
        }

        public static long Insert(this IDbConnection connection, string sql, object entityToInsert)
        {
            var tableName = entityToInsert.GetType().Name;
            var parameters = new StringBuilder(sql);
            if (sql == null)
                parameters.AppendFormat("INSERT INTO {0} (", tableName);
            // [Key] properties are left out, so the database generates the Id.
            GetInsertFieldNames(entityToInsert, parameters);
            parameters.Append(") values (");
            GetInsertParameterNames(entityToInsert, parameters);
            parameters.Append(");");
            if (connection is System.Data.SQLite.SQLiteConnection)
                parameters.Append("SELECT last_insert_rowid();");
            else if (connection is System.Data.SqlClient.SqlConnection)
                parameters.Append("SELECT last_insert_rowid() AS Value;");
            // Other connection types get no trailing SELECT, so First() throws
            // InvalidOperationException when the statement returns no rows.
            return connection.Query<long>(parameters.ToString(), entityToInsert).First();
        }

        private static void GetInsertParameterNames(object entityToInsert, StringBuilder parameters)
        {
            // Uses the same filter as GetSettableProps in the same GetProperties order, which
            // keeps each @parameter aligned with its column.
            var props = entityToInsert.GetType().GetProperties().Where(c => !c.GetCustomAttributes(typeof(NoSQLAttribute), false).Any() && !c.GetCustomAttributes(typeof(KeyAttribute), false).Any()).ToArray();
            for (int i = 0; i < props.Length; i++)
            {
                var property = props[i];
                parameters.AppendFormat("@{0}", property.Name);
                if (i < props.Length - 1)
                    parameters.Append(", ");
            }
        }

        private static void GetInsertFieldNames(object entityToInsert, StringBuilder parameters)
        {
            var props = GetSettableProps(entityToInsert).ToArray();
            for (int i = 0; i < props.Length; i++)
            {
                var property = props[i];
                parameters.AppendFormat("{0}", property.Name);
                if (i < props.Length - 1)
                    parameters.Append(", ");
            }
        }

        public static int Update(this IDbConnection connection, object entityToUpdate)
        {
            return Update(connection, null, entityToUpdate);
        }
        /// <summary>
        /// The entity must have at least one [Key] property. Every other non-[NoSQL] property goes
        /// into SET, and the key properties are ANDed in WHERE. A non-null sql must be the "UPDATE
        /// Table" part, because " SET " is appended directly after it. The result is the number of
        /// affected rows.
        /// </summary>
        public static int Update(this IDbConnection connection, string sql, object entityToUpdate)
        {
            var idProps = GetIdProperties(entityToUpdate).ToArray();

            if (idProps.Count() == 0)
                throw new ArgumentException("Entity must have at least one [Key] property");

            var tableName = entityToUpdate.GetType().Name;
            var parameters = new StringBuilder(sql);
            if (sql == null)
                parameters.AppendFormat("UPDATE {0}", tableName);
            parameters.AppendFormat(" SET ");
            GetUpdateFieldNames(entityToUpdate, parameters);
            parameters.Append(" WHERE ");
            GetWhereConditions(parameters, idProps);
            return connection.Execute(parameters.ToString(), entityToUpdate);
        }

        public static int Delete<T>(this IDbConnection connection, T entityToDelete)
        {
            return Delete<T>(connection, null, entityToDelete);
        }

        public static int Delete<T>(this IDbConnection connection, string sql, T entityToDelete)
        {
            var idProps = TypeExtension.IsAnonymousType(typeof(T)) ? GetAllProperties(entityToDelete).ToArray() : GetIdProperties(entityToDelete).ToArray();

            if (idProps.Count() == 0)
                throw new ArgumentException("Entity must have at least one [Key] property");

            var tableName = entityToDelete.GetType().Name;
            var parameters = new StringBuilder(sql);
            if (sql == null)
                parameters.AppendFormat("DELETE FROM {0}", tableName);
            parameters.Append(" WHERE ");
            GetWhereConditions(parameters, idProps);
            return connection.Execute(parameters.ToString(), entityToDelete);
        }

        private static void GetWhereConditions(StringBuilder sb, IEnumerable<PropertyInfo> props)
        {
            for (int i = 0; i < props.Count(); i++)
            {
                sb.AppendFormat("{0} = @{0}", props.ElementAt(i).Name);
                if (i < props.Count() - 1)
                    sb.AppendFormat(" AND ");
            }
        }

        private static void GetUpdateFieldNames(object entityToUpdate, StringBuilder sb)
        {
            var props = GetSettableProps(entityToUpdate).ToArray();
            for (int i = 0; i < props.Length; i++)
            {
                sb.AppendFormat("{0} = @{0}", props[i].Name);
                if (i < props.Length - 1)
                    sb.AppendFormat(", ");
            }
        }

        /// <summary>
        /// GetProperties() yields public instance properties, including inherited ones.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetAllProperties(object entity)
        {
            return entity.GetType().GetProperties().Where
                    (
                    c => !c.GetCustomAttributes(typeof(NoSQLAttribute), false).Any()
                    );
        }

        private static IEnumerable<PropertyInfo> GetSettableProps(object entity)
        {
            return GetAllProperties(entity).Where
                    (
                    c => !c.GetCustomAttributes(typeof(KeyAttribute), false).Any()
                    );
        }

        private static IEnumerable<PropertyInfo> GetIdProperties(object entity)
        {
            return GetAllProperties(entity).Where
                    (
                    c => c.GetCustomAttributes(typeof(KeyAttribute), false).Any()
                    );
        }

        /// <summary>
        /// Run a query to see if the given table name exists
        /// </summary>
        public static bool TableExists(this IDbConnection connection, string name)
        {
            // The result is true only when exactly one row matches. The SQLite branch compares
            // name exactly, while the other branch uses LIKE on tbl_name, where % and _ in name
            // act as wildcards. Both branches read sqlite_master.
            if (connection is System.Data.SQLite.SQLiteConnection)
                return connection.Query("SELECT name FROM sqlite_master WHERE type='table' and name=@Name;", new { Name = name }).Count() == 1;
            else
                return connection.Query("SELECT name FROM sqlite_master WHERE type='table' and tbl_name like @Name;", new { Name = name }).Count() == 1;
        }
    }
}
