// Stand-in for SQLiteNetExtensions, written from the app's callers: reading and writing an entity
// together with its [OneToMany] and [ManyToOne] relationships.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SQLite.Net;
using SQLiteNetExtensions.Attributes;

namespace SQLiteNetExtensions.Extensions
{
    /// <summary>
    /// Relationships are loaded one level deep; with recursive they are followed into the loaded
    /// rows too. The cascade flags on [OneToMany] are not consulted.
    /// </summary>
    public static class RelationshipExtensions
    {
        /// <summary>
        /// The row with primary key pk and its relationships; throws when there is no such row.
        /// </summary>
        public static T GetWithChildren<T>(this SQLiteConnection connection, object pk, bool recursive)
        {
            var element = connection.Find<T>(pk);
            if (element == null)
            {
                throw new InvalidOperationException("No " + typeof(T).Name + " row has primary key " + pk + ".");
            }

            LoadRelationships(connection, element, recursive);
            return element;
        }

        public static List<T> GetAllWithChildren<T>(this SQLiteConnection connection)
        {
            var elements = connection.Table<T>().ToList();
            foreach (var element in elements)
            {
                LoadRelationships(connection, element, false);
            }

            return elements;
        }

        /// <summary>
        /// Writes element (its [ManyToOne] foreign keys taken from the related rows) and each
        /// [OneToMany] child with its foreign key set to element's primary key, all in one
        /// transaction. With recursive the children's relationships are written the same way.
        /// </summary>
        public static void InsertOrReplaceWithChildren(this SQLiteConnection connection, object element, bool recursive)
        {
            // With recursive false, SQLiteNetExtensions stores only element and then points child
            // rows already in the database at it by updating their foreign keys. This stub instead
            // inserts or replaces every [OneToMany] child row as well, writing all of its columns
            // from the child object.
            connection.RunInTransaction(() => WriteWithChildren(connection, element, recursive, true));
        }

        private static void LoadRelationships(SQLiteConnection connection, object element, bool recursive)
        {
            var type = element.GetType();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.IsDefined(typeof(OneToManyAttribute), true))
                {
                    var childType = ChildType(property);
                    var foreignKey = ForeignKeyColumn(childType, type);
                    var parentKey = TableMapping.Get(type).RequirePrimaryKey();
                    var sql = "SELECT * FROM \"" + TableMapping.Get(childType).TableName + "\" WHERE \"" + foreignKey.Name + "\" = ?";
                    var children = (IList)Activator.CreateInstance(property.PropertyType);
                    foreach (var child in connection.Query(childType, sql, new[] { parentKey.Property.GetValue(element) }))
                    {
                        if (recursive)
                        {
                            LoadRelationships(connection, child, true);
                        }

                        children.Add(child);
                    }

                    property.SetValue(element, children);
                }
                else if (property.IsDefined(typeof(ManyToOneAttribute), true))
                {
                    var foreignKey = ForeignKeyColumn(type, property.PropertyType);
                    var key = foreignKey.Property.GetValue(element);
                    var related = key == null ? null : connection.Find(property.PropertyType, key);
                    if (related != null && recursive)
                    {
                        LoadRelationships(connection, related, true);
                    }

                    property.SetValue(element, related);
                }
            }
        }

        private static void WriteWithChildren(SQLiteConnection connection, object element, bool recursive, bool writeChildren)
        {
            var type = element.GetType();
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var property in properties.Where(p => p.IsDefined(typeof(ManyToOneAttribute), true)))
            {
                var related = property.GetValue(element);
                if (related != null)
                {
                    var relatedKey = TableMapping.Get(related.GetType()).RequirePrimaryKey();
                    ForeignKeyColumn(type, property.PropertyType).Property.SetValue(element, relatedKey.Property.GetValue(related));
                }
            }

            connection.InsertOrReplace(element);
            if (!writeChildren)
            {
                return;
            }

            var parentKey = TableMapping.Get(type).RequirePrimaryKey().Property.GetValue(element);
            foreach (var property in properties.Where(p => p.IsDefined(typeof(OneToManyAttribute), true)))
            {
                var children = property.GetValue(element) as IEnumerable;
                if (children == null)
                {
                    continue;
                }

                var foreignKey = ForeignKeyColumn(ChildType(property), type);
                // The library also clears the foreign key of stored child rows that still point at
                // this parent but are no longer in the list. Here only the children in the list
                // are written, so such rows keep the old parent key.
                foreach (var child in children)
                {
                    foreignKey.Property.SetValue(child, parentKey);
                    WriteWithChildren(connection, child, recursive, recursive);
                }
            }
        }

        private static Type ChildType(PropertyInfo property)
        {
            var type = property.PropertyType;
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(List<>))
            {
                throw new NotSupportedException("[OneToMany] " + property.Name + " must be a List<T>.");
            }

            return type.GetGenericArguments()[0];
        }

        /// <summary>
        /// The column of owner marked [ForeignKey] of target (or of a base class of target).
        /// </summary>
        private static ColumnMapping ForeignKeyColumn(Type owner, Type target)
        {
            foreach (var column in TableMapping.Get(owner).Columns)
            {
                var attribute = column.Property.GetCustomAttribute<ForeignKeyAttribute>(true);
                if (attribute != null && attribute.ForeignType.IsAssignableFrom(target))
                {
                    return column;
                }
            }

            throw new NotSupportedException(owner.Name + " has no [ForeignKey(typeof(" + target.Name + "))] property.");
        }
    }
}
