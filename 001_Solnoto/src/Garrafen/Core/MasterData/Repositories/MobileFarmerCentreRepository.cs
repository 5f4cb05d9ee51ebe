/*
 * Saves, reads and deletes mobile farmer centre and mobile farmer rows through the Database given
 * to the constructor, which is the only state kept. Saves insert or replace by primary key, reads
 * return either the table query or a list filtered by FarmerId, and deletes run raw SQL.
 */
using Garrafen.Core.Storage;
using System.Linq;
using SQLite.Net;
using System;
using System.Collections.Generic;
using Garrafen.Core.MasterData.Entities;

namespace Garrafen.Core.MasterData.Repositories
{
    public class MobileFarmerCentreRepository
    {
        private Database _database;


        public MobileFarmerCentreRepository(Database database)
        {
            _database = database;
        }

        public void Save(List<MobileFarmerCentre> mobileFarmerCentre)
        {
            _database.InsertOrReplaceAll(mobileFarmerCentre);
        }

        public void SaveFarmers(List<MobileFarmer> mobileFarmer)
        {
            Console.WriteLine("QUERY: ");
            _database.InsertOrReplaceAll(mobileFarmer);
        }

        public void Delete(Guid mobileFarmerCentre)
        {
            // The argument is matched against FarmerId, not the centre key, so every centre row
            // for that farmer goes: the same rows DeletAllForFarmer removes.
            _database.Execute("Delete from MobileFarmerCentre WHERE FarmerId= ? ", mobileFarmerCentre);
        }

        public IEnumerable<MobileFarmerCentre> GetAll()
        {
            return _database.Table<MobileFarmerCentre>();
        }
        public IEnumerable<MobileFarmerCentre> GetAllByFarmerId(Guid id)
        {
             return GetByFarmerId(id);
        }

        public MobileFarmerCentre GetById(Guid id)
        {
            return _database.Find<MobileFarmerCentre>(id);
        }

        public IEnumerable<MobileFarmerCentre> GetByFarmerId(Guid id)
        {
            // order by 1 sorts on the table's first column; rows come through Fetch(0, 1000) and
            // are copied into a list.
            String sql = "Select * from MobileFarmerCentre where FarmerId = ? order by 1";
            List<MobileFarmerCentre> orders = new SqliteDataSource<MobileFarmerCentre>(_database, sql, id).Fetch(0, 1000).ToList();

            return orders;
        }

        public void DeletAll()
        {
            // Empties both the centre and farmer tables, whereas DeletAllForFarmer removes only
            // centre rows.
            _database.Execute("Delete from MobileFarmerCentre");
            _database.Execute("Delete from MobileFarmer");
        }

        public void DeletAllForFarmer(Guid id)
        {
            _database.Execute("Delete from MobileFarmerCentre WHERE FarmerId = ?", id);
        }
    }
}
