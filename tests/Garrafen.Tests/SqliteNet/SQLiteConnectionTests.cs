// The storage conventions that the app's own SQL relies on, through a query of its kind.
using System;
using System.IO;
using System.Linq;
using SQLite.Net;
using SQLite.Net.Attributes;
using Xunit;

namespace Garrafen.Tests.SqliteNet
{
    /// <summary>
    /// Values start at 1, so the query argument State = ? must match the stored number 2 for
    /// Committed.
    /// </summary>
    public enum DeliveryState
    {
        New = 1,
        Committed = 2
    }

    public class Delivery
    {
        /// <summary>
        /// The property is named DeliveryId but stored as column Id, which the SQL in the test
        /// uses.
        /// </summary>
        [PrimaryKey, Column("Id")]
        public Guid DeliveryId { get; set; }
        public string FarmerName { get; set; }
        public DateTime DateCreated { get; set; }
        public DeliveryState State { get; set; }
        public bool IsForSale { get; set; }
        public decimal Weight { get; set; }
        public int? Containers { get; set; }
        public DateTime? CollectedOn { get; set; }

        /// <summary>
        /// Getter only, computed from Weight; 52.75 gives 105.5.
        /// </summary>
        public decimal DoubleWeight
        {
            get { return Weight * 2; }
        }
    }

    public class SQLiteConnectionTests : IDisposable
    {
        /// <summary>
        /// A fresh temporary file per test instance, deleted by Dispose.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private readonly SQLiteConnection _db;

        public SQLiteConnectionTests()
        {
            _db = new SQLiteConnection(_path);
            _db.CreateTable<Delivery>();
        }

        public void Dispose()
        {
            File.Delete(_path);
        }

        [Fact]
        public void Insert_then_Query_with_placeholders_round_trips_every_stored_type()
        {
            // Seven extra ticks below the millisecond, so an equal read-back shows the stored
            // value keeps full tick precision.
            var created = new DateTime(2024, 3, 15, 10, 30, 45).AddTicks(7);
            var delivery = new Delivery
            {
                DeliveryId = Guid.NewGuid(), FarmerName = "Otieno", DateCreated = created,
                State = DeliveryState.Committed, IsForSale = true, Weight = 52.75m, Containers = null,
                CollectedOn = created.AddDays(1)
            };
            _db.Insert(delivery);
            // The second row is excluded only by the quoted 'what?' in the query. The ? inside
            // that literal must not be taken as a placeholder, leaving the three arguments for the
            // three real ones.
            _db.Insert(new Delivery { DeliveryId = Guid.NewGuid(), FarmerName = "what?", State = DeliveryState.Committed });

            // DateCreated is compared against a tick count, which works because the column holds
            // ticks, as the last assert shows.
            var rows = _db.Query<Delivery>(
                "SELECT * FROM Delivery WHERE FarmerName <> 'what?' AND Id = ? AND State = ? AND DateCreated > ?",
                delivery.DeliveryId, DeliveryState.Committed, created.AddDays(-1).Ticks);

            var row = Assert.Single(rows);
            Assert.Equal(delivery.DeliveryId, row.DeliveryId);
            Assert.Equal("Otieno", row.FarmerName);
            Assert.Equal(created, row.DateCreated);
            Assert.Equal(DeliveryState.Committed, row.State);
            Assert.True(row.IsForSale);
            Assert.Equal(52.75m, row.Weight);
            // The nullable int inserted as null must come back null, not 0.
            Assert.Null(row.Containers);
            Assert.Equal(created.AddDays(1), row.CollectedOn);
            // The Guid key is stored as text equal to its ToString form.
            Assert.Equal(delivery.DeliveryId.ToString(), _db.ExecuteScalar<string>("SELECT Id FROM Delivery WHERE FarmerName = ?", "Otieno"));
            // The DateTime column holds the raw tick count as an integer.
            Assert.Equal(created.Ticks, _db.ExecuteScalar<long>("SELECT DateCreated FROM Delivery WHERE Id = ?", delivery.DeliveryId));
        }
    }
}
