// Stand-in for SQLiteNetExtensions, written from the app's callers: the relationship attributes
// the entity classes use.
using System;

namespace SQLiteNetExtensions.Attributes
{
    [Flags]
    public enum CascadeOperation
    {
        None = 0,
        CascadeRead = 1,
        CascadeInsert = 2,
        CascadeDelete = 4
    }

    /// <summary>
    /// Marks the column holding the primary key of a row of foreignType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ForeignKeyAttribute : Attribute
    {
        public ForeignKeyAttribute(Type foreignType)
        {
            ForeignType = foreignType;
        }

        public Type ForeignType { get; private set; }
    }

    /// <summary>
    /// A property holding the row that this class's [ForeignKey] of the property's type points at.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ManyToOneAttribute : Attribute
    {
    }

    /// <summary>
    /// A List&lt;TChild&gt; property holding the TChild rows whose [ForeignKey] of this class
    /// equals this row's primary key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OneToManyAttribute : Attribute
    {
        public CascadeOperation CascadeOperations { get; set; }
    }
}
