// Tests of the SQLiteNetExtensions part of the stand-in (stubs/SQLite.Net): children and related rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite.Net;
using SQLite.Net.Attributes;
using SQLiteNetExtensions.Attributes;
using SQLiteNetExtensions.Extensions;
using Xunit;

namespace Garrafen.Tests.SqliteNet
{
    /// <summary>
    /// Parent row a purchase points to through CentreId.
    /// </summary>
    public class Centre
    {
        [PrimaryKey]
        public Guid Id { get; set; }
        public string Name { get; set; }
    }

    public class Purchase
    {
        /// <summary>
        /// The key property is stored as column Id, which the raw SQL at the end of the test joins
        /// on.
        /// </summary>
        [PrimaryKey, Column("Id")]
        public Guid Id { get; set; }

        [ForeignKey(typeof(Centre))]
        public Guid CentreId { get; set; }

        /// <summary>
        /// Filled from CentreId when read with children, and the source of CentreId when written.
        /// </summary>
        [ManyToOne]
        public Centre Centre { get; set; }

        /// <summary>
        /// Reading, inserting and deleting a purchase cascade to its lines through the lines'
        /// PurchaseId.
        /// </summary>
        [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert | CascadeOperation.CascadeDelete)]
        public List<PurchaseLine> LineItems { get; set; }
    }

    public class PurchaseLine
    {
        [PrimaryKey, Column("Id")]
        public Guid Id { get; set; }
        public decimal GrossWeight { get; set; }

        [ForeignKey(typeof(Purchase))]
        public Guid PurchaseId { get; set; }
    }

    /// <summary>
    /// xUnit builds a new instance for each test and disposes it after, so each test gets its own
    /// database file at a fresh temporary path.
    /// </summary>
    public class RelationshipTests : IDisposable
    {
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private readonly SQLiteConnection _db;

        public RelationshipTests()
        {
            _db = new SQLiteConnection(_path);
            _db.CreateTable(typeof(Centre));
            _db.CreateTable(typeof(Purchase));
            _db.CreateTable(typeof(PurchaseLine));
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void Children_written_with_InsertOrReplaceWithChildren_are_read_back_by_GetWithChildren()
        {
            var centre = new Centre { Id = Guid.NewGuid(), Name = "Kapsabet" };
            // The centre is inserted on its own. The purchase only refers to it, since the
            // ManyToOne has no insert cascade.
            _db.Insert(centre);
            var purchase = new Purchase
            {
                Id = Guid.NewGuid(),
                Centre = centre,
                LineItems = new List<PurchaseLine>
                {
                    new PurchaseLine { Id = Guid.NewGuid(), GrossWeight = 10.5m },
                    new PurchaseLine { Id = Guid.NewGuid(), GrossWeight = 4m }
                }
            };
            // A second purchase with no lines, so the read of all purchases must return one with 0
            // lines and one with 2.
            _db.Insert(new Purchase { Id = Guid.NewGuid() });

            // Written with the recursive flag set, so the cascade inserts both lines with
            // PurchaseId set to this purchase.
            _db.InsertOrReplaceWithChildren(purchase, true);

            var read = _db.GetWithChildren<Purchase>(purchase.Id, true);
            // CentreId was never assigned by hand; it must come from the Centre object set on the
            // purchase.
            Assert.Equal(centre.Id, read.CentreId);
            Assert.Equal("Kapsabet", read.Centre.Name);
            // The weights are sorted before comparing, so the order the lines are read back in
            // does not matter.
            Assert.Equal(new[] { 4m, 10.5m }, read.LineItems.Select(l => l.GrossWeight).OrderBy(w => w));
            Assert.All(read.LineItems, l => Assert.Equal(purchase.Id, l.PurchaseId));
            var all = _db.GetAllWithChildren<Purchase>();
            Assert.Equal(new[] { 0, 2 }, all.Select(p => p.LineItems.Count).OrderBy(c => c));
            // Summed in SQL over the stored tables: 10.5 + 4 = 14.5, and the other purchase's rows
            // are not joined in.
            Assert.Equal(14.5m, _db.ExecuteScalar<decimal>(
                "select sum(GrossWeight) from PurchaseLine inner join Purchase on PurchaseLine.PurchaseId = Purchase.Id where Purchase.Id = ?", purchase.Id));
        }
    }
}
