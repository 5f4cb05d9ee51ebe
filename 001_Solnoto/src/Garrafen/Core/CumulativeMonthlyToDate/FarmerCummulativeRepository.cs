/*
 * Reads and writes FarmerCummulative rows through the shared Database, looked up by farmer Guid.
 * The two read methods catch any exception, print it to the console and fall back to a default.
 * GetAll then returns an empty list, and GetByFarmerId returns a zero-weight record. Save first
 * looks the farmer up, and that result decides whether it inserts or updates.
 */
using System;
using System.Collections.Generic;
using Garrafen.Core.Storage;


namespace Garrafen.Core.CumulativeMonthlyToDate
{
    public class FarmerCummulativeRepository
    {
        private Database _db;

        public FarmerCummulativeRepository(Database db)
        {
            _db = db;
        }

        public IEnumerable<FarmerCummulative> GetAll()
        {
            try
            {
                var objects = _db.Query<FarmerCummulative>("Select * From FarmerCummulative");
                if (objects != null)
                {
                    return objects;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return new List<FarmerCummulative>();
        }

        public FarmerCummulative GetByFarmerId( Guid id)
        {
            // This default is returned when no row exists or the lookup throws. It has zero
            // weights and a DeliveryDate of DateTime.MinValue, and it is not stored until Save is
            // called.
            var farmerCummulative = new FarmerCummulative
            {
                FarmerId = id,
                DeliveredWeight = 0,
                DeliveryDate = DateTime.MinValue,
                RejectedWeight = 0
            };
            try
            {
                var obj = _db.Find<FarmerCummulative>(id);
                if (obj != null)
                {
                    farmerCummulative = obj;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return farmerCummulative;
        }

        public void Save(FarmerCummulative farmerweights)
        {
            // Unlike the read methods, Save does not catch exceptions from Find, Insert or Update,
            // so they reach the caller.
            var farmerCommulative = _db.Find<FarmerCummulative>(farmerweights.FarmerId);
            if (farmerCommulative == null)
            {
                _db.Insert(farmerweights);
                return;
            }
            _db.Update(farmerweights);
        }

    }
}
