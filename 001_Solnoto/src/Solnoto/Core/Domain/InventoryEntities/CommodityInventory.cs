/*
 * Holds the data shapes for commodity stock records; they carry no behaviour of their own.
 * CommodityInventoryEndOfDayTimeStamp is a date split into year, month and day. CommodityInventory
 * is an abstract base with the fields every stock record shares: where the stock is held, which
 * graded commodity it is, its balance and the day from which it is valid. Six subclasses cover
 * stack, hub and store stock, each with and without an ownership field, and each declares its own
 * Guid Id. CostCentreCommodityInventoryJournal records a single movement against a source
 * document.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Newtonsoft.Json;

namespace Solnoto.Core.Domain.InventoryEntities
{
    /// <summary>
    /// With ComplexType the three parts are mapped as columns of the owning entity, not as a table
    /// of their own.
    /// </summary>
    [ComplexType]
    public class CommodityInventoryEndOfDayTimeStamp
    {
        public CommodityInventoryEndOfDayTimeStamp()
        {}

        /// <summary>
        /// Values are stored as given without any range check, so month 13 or day 0 is accepted
        /// here.
        /// </summary>
        public CommodityInventoryEndOfDayTimeStamp(int year, int month, int dayOfMonth)
        {
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }


        public int Year { get; set; }

        public int Month { get; set; }

        public int DayOfMonth { get; set; }
    }



    /// <summary>
    /// The Id is declared on each subclass rather than here, so code that holds only the base type
    /// has no identifier to read.
    /// </summary>
    public abstract class CommodityInventory
    {

        public CostCentreRef StoredAtCostCentreRef { get; set; }
        
        public CommodityGradeRef GradedCommodityRef { get; set; }

        public CommodityUnitOfMeasure Balance { get; set; }

        public DateTime  StartDayOfValidity { get; set; }

        protected CommodityInventory(){}
       
    }

    public class StackCommodityInventory : CommodityInventory
    {
        public Guid Id { get; set; }
        public StackCommodityInventory()
        {}
    }

    /// <summary>
    /// The three WithOwnership variants differ from their plain siblings only by OwnedBy.
    /// </summary>
    public class StackCommodityWithOwnershipInventory : CommodityInventory
    {
        public Guid Id { get; set; }
        public CommodityInventoryOwnership OwnedBy { get; set; }
        public StackCommodityWithOwnershipInventory()
        {}
    }

    public class HubCommodityInventory : CommodityInventory
    {
        public Guid Id { get; set; }
        public HubCommodityInventory()
        {}
    }

    public class HubCommodityWithOwnershipInventory : CommodityInventory
    {
        public Guid Id { get; set; }
        public CommodityInventoryOwnership OwnedBy { get; set; }
        public HubCommodityWithOwnershipInventory()
        {}
    }

    public class StoreCommodityInventory : CommodityInventory
    {
        public Guid Id { get; set; }
        public StoreCommodityInventory()
        {}
    }

    public class StoreCommodityWithOwnershipInventory : CommodityInventory
    {
        public Guid Id { get; set; }
        public CommodityInventoryOwnership OwnedBy { get; set; }
        public StoreCommodityWithOwnershipInventory()
        {}
    }







    public class CostCentreCommodityInventoryJournal
    {
        public Guid Id { get; set; }

        public CommodityGradeRef CommodityGradeRef { get; set; }

        /// <summary>
        /// Value is the quantity moved, with its unit of measure.
        /// </summary>
        public CommodityUnitOfMeasure  Value{ get; set; }

        public CommodityInventoryOwnership OwnedBy { get; set; }

        public CostCentreRef StoredAtCostCentreRef { get; set; }

        public DateTime DateTimeStamp {get;set;}

        public Transactional.SourcingDocumentEnitities.Value.DocumentRef DocumentId { get; set; }

        public InventoryJournalTransactionInfo TransactionInfo { get; set; }

        /// <summary>
        /// Each read builds a new result object that carries only the journal Id.
        /// </summary>
        public InventoryJournalResult Result
        {
            get
            {
                return new InventoryJournalResult()
                           {
                               Id = Id
                           };
            }
        }
    }
}
