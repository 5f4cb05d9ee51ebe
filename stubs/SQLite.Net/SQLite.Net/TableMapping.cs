// Stand-in for SQLite.Net-PCL, written from the app's callers: how a class maps to a table, and
// how property values are stored (the conventions the app's own SQL relies on).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using SQLite.Net.Attributes;

namespace SQLite.Net
{
    /// <summary>
    /// A table named after the class (short name), one column per public read/write property of a
    /// storable type. [Column] renames a column, [Ignore] leaves the property out.
    /// </summary>
    internal sealed class TableMapping
    {
        private static readonly Dictionary<Type, TableMapping> _mappings = new Dictionary<Type, TableMapping>();

        private readonly Dictionary<string, ColumnMapping> _byName =
            new Dictionary<string, ColumnMapping>(StringComparer.OrdinalIgnoreCase);

        private TableMapping(Type type)
        {
            Type = type;
            TableName = type.Name;
            Columns = new List<ColumnMapping>();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetGetMethod() == null || property.GetSetMethod() == null
                    || property.GetIndexParameters().Length != 0
                    || property.IsDefined(typeof(IgnoreAttribute), true)
                    || StorageConverter.ColumnType(property.PropertyType) == null)
                {
                    continue;
                }

                var column = new ColumnMapping(property);
                if (_byName.ContainsKey(column.Name))
                {
                    continue;
                }

                _byName.Add(column.Name, column);
                Columns.Add(column);
                if (column.IsPrimaryKey && PrimaryKey == null)
                {
                    PrimaryKey = column;
                }
            }
        }

        public Type Type { get; private set; }

        public string TableName { get; private set; }

        public List<ColumnMapping> Columns { get; private set; }

        /// <summary>
        /// Null when the class has no [PrimaryKey] property.
        /// </summary>
        public ColumnMapping PrimaryKey { get; private set; }

        public static TableMapping Get(Type type)
        {
            lock (_mappings)
            {
                TableMapping mapping;
                if (!_mappings.TryGetValue(type, out mapping))
                {
                    mapping = new TableMapping(type);
                    _mappings.Add(type, mapping);
                }

                return mapping;
            }
        }

        /// <summary>
        /// The column of that name, compared case-insensitively, or null.
        /// </summary>
        public ColumnMapping FindColumn(string name)
        {
            ColumnMapping column;
            return name != null && _byName.TryGetValue(name, out column) ? column : null;
        }

        public ColumnMapping RequirePrimaryKey()
        {
            if (PrimaryKey == null)
            {
                throw new NotSupportedException("Table " + TableName + " has no [PrimaryKey] property.");
            }

            return PrimaryKey;
        }

        public object CreateInstance()
        {
            return Activator.CreateInstance(Type, true);
        }
    }

    internal sealed class ColumnMapping
    {
        public ColumnMapping(PropertyInfo property)
        {
            Property = property;
            var column = property.GetCustomAttribute<ColumnAttribute>(true);
            Name = column != null && !string.IsNullOrEmpty(column.Name) ? column.Name : property.Name;
            IsPrimaryKey = property.IsDefined(typeof(PrimaryKeyAttribute), true);
            IsAutoIncrement = IsPrimaryKey && property.IsDefined(typeof(AutoIncrementAttribute), true);
            ColumnType = StorageConverter.ColumnType(property.PropertyType);
        }

        public PropertyInfo Property { get; private set; }

        public string Name { get; private set; }

        public bool IsPrimaryKey { get; private set; }

        public bool IsAutoIncrement { get; private set; }

        /// <summary>
        /// INTEGER, REAL or TEXT.
        /// </summary>
        public string ColumnType { get; private set; }

        public string Declaration
        {
            get
            {
                var declaration = "\"" + Name + "\" " + ColumnType;
                if (IsPrimaryKey)
                {
                    declaration += IsAutoIncrement ? " PRIMARY KEY AUTOINCREMENT" : " PRIMARY KEY";
                }

                return declaration;
            }
        }

        /// <summary>
        /// The property's value in its stored form.
        /// </summary>
        public object GetStoredValue(object obj)
        {
            return StorageConverter.ToStorage(Property.GetValue(obj));
        }

        /// <summary>
        /// Sets the property from a value read from the database.
        /// </summary>
        public void SetStoredValue(object obj, object stored)
        {
            Property.SetValue(obj, StorageConverter.FromStorage(stored, Property.PropertyType));
        }
    }

    /// <summary>
    /// DateTime as ticks, Guid as text, enums and bool as integers, decimal and double as REAL.
    /// </summary>
    internal static class StorageConverter
    {
        /// <summary>
        /// The SQLite column type for a property type, or null when the type is not stored.
        /// </summary>
        public static string ColumnType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(Guid))
            {
                return "TEXT";
            }

            if (type.IsEnum || type == typeof(bool) || type == typeof(DateTime) || type == typeof(int)
                || type == typeof(long) || type == typeof(short) || type == typeof(byte))
            {
                return "INTEGER";
            }

            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
            {
                return "REAL";
            }

            // In this stub, any other property type, byte[] included, gets null here, so the
            // TableMapping constructor leaves that property out of the table with no error.
            // SQLite.Net-PCL stores byte[] as a BLOB, and when it cannot store a type it throws
            // NotSupportedException while creating the table.
            return null;
        }

        public static object ToStorage(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }

            if (value is Guid)
            {
                return value.ToString();
            }

            if (value is DateTime)
            {
                return ((DateTime)value).Ticks;
            }

            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }

            if (value is Enum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }

            if (value is decimal || value is float)
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            return value;
        }

        public static object FromStorage(object stored, Type type)
        {
            if (stored == null || stored is DBNull)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }

            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
            {
                return Convert.ToString(stored, CultureInfo.InvariantCulture);
            }

            if (type == typeof(Guid))
            {
                return Guid.Parse(Convert.ToString(stored, CultureInfo.InvariantCulture));
            }

            if (type == typeof(DateTime))
            {
                return new DateTime(Convert.ToInt64(stored, CultureInfo.InvariantCulture));
            }

            if (type == typeof(bool))
            {
                return Convert.ToInt64(stored, CultureInfo.InvariantCulture) != 0;
            }

            if (type.IsEnum)
            {
                return Enum.ToObject(type, Convert.ToInt64(stored, CultureInfo.InvariantCulture));
            }

            return Convert.ChangeType(stored, type, CultureInfo.InvariantCulture);
        }
    }
}
