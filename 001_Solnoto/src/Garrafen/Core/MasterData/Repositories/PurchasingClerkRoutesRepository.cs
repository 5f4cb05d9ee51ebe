/*
 * Stores purchasing-clerk route assignments as MobilePurchasingClerkRoute rows. Save and GetById
 * go through MobileBaseRepository, casting between PurchasingClerkRoute and the mobile row type in
 * each direction. Delete instead runs raw SQL through the second Database given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Routes;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.Util;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Utility.MasterData;
using Solnoto.Core.Utility.Validation;

namespace Garrafen.Core.MasterData.Repositories
{
   public class PurchasingClerkRoutesRepository : MobileBaseRepository<MobilePurchasingClerkRoute>, IPurchasingClerkRouteRepository
   {
       /// <summary>
       /// Set from the constructor's second Database argument, not the one handed to the base.
       /// Delete therefore runs against whichever connection that second argument is.
       /// </summary>
       private Database _database;

       public PurchasingClerkRoutesRepository(Database database, Database database1) : base(database)
       {
           _database = database1;
       }

       public ValidationResultInfo Validate(PurchasingClerkRoute itemToValidate)
       {
           throw new NotImplementedException();
       }

       public Guid Save(PurchasingClerkRoute entity, bool? isSync = null)
       {
           // Converts the domain route to the mobile row type the base stores, then returns the
           // Guid produced by the base save.
           var item = (MobilePurchasingClerkRoute)entity;
           return base.Save(item, null);
       }

       public void SetInactive(PurchasingClerkRoute entity)
       {
           throw new NotImplementedException();
       }

       public void SetActive(PurchasingClerkRoute entity)
       {
           throw new NotImplementedException();
       }

       public void SetAsDeleted(PurchasingClerkRoute entity)
       {
           throw new NotImplementedException();
       }

       public PurchasingClerkRoute GetById(Guid Id, bool includeDeactivated = false)
       {
           // The base yields a MobilePurchasingClerkRoute, which is cast back to the domain type
           // for the interface.
           return (PurchasingClerkRoute)base.GetById(Id, false);
       }

       public IEnumerable<PurchasingClerkRoute> GetAll(bool includeDeactivated = false)
       {
           throw new NotImplementedException();
       }

       public IEnumerable<PurchasingClerkRoute> GetItemUpdated(DateTime dateTime)
       {
           throw new NotImplementedException();
       }

       public IPaginatedList<PurchasingClerkRoute> GetAll(int currentPage, int itemPerPage, string searchText, bool includeDeactivated = false)
       {
           throw new NotImplementedException();
       }

       public void Delete(Guid id)
       {
           // The WHERE clause matches on PurchasingClerkId, so id is a clerk's id, and every route
           // row for that clerk is removed in one statement. The Guid is written into the quoted
           // literal in its default hyphenated form.
           _database.Execute(string.Format("Delete from MobilePurchasingClerkRoute WHERE PurchasingClerkId= '{0}' ", id));
       }

       public IEnumerable<PurchasingClerkRoute> Query(QueryPurchasingClerkRoute query)
       {
           throw new NotImplementedException();
       }

       public IEnumerable<PurchasingClerkRoute> GetRoutesForClerk(Guid id)
       {
           throw new NotImplementedException();
       }
   }

    public class RouteAssignMentDetails
    {
        public Guid Id { get; set; }
    }
}
