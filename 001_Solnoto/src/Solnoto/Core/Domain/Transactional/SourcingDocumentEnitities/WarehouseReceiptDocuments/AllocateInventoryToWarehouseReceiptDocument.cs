/*
 * Document recording an allocation of commodity stock to a warehouse receipt, built from a single
 * create command. Apply accepts only the AllocateInventoryToWarehouseReceipt command type. It
 * validates the command through the base checks, copies the command's fields and queues it for the
 * next envelope. Amount sums the per-store quantities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Domain.Master.CommodityEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands;
using Solnoto.Core.Commands;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.DocumentException;
using Solnoto.Core.Domain.InventoryEntities;
using Solnoto.Core.DomainCommands.Commands.SourcingDocumentCommands.WarehouseReceipt;


namespace Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.WarehouseReceiptDocuments
{
    public class AllocateInventoryToWarehouseReceiptDocument : SourcingDocument
    {


        /// <summary>
        /// The id stays Guid.Empty until the create command supplies it. The empty list lets Amount
        /// return a value before any command is applied.
        /// </summary>
        public AllocateInventoryToWarehouseReceiptDocument()
            : base(Guid.Empty)
        {
            AmountPerStore = new List<AmountPerStore>();
        }


        public override void Apply(Command command)
        {
            // Any other command type throws before anything is copied, so the document is left
            // unchanged.
            if (command.CommandType == Solnoto.Core.Commands.CommandType.AllocateInventoryToWarehouseReceipt)
            {
                // The create runs before queuing, so a command that fails validation is never
                // queued.
                ApplyCreate(command);
                AddCommandToExecute(command);
            }
            else
                throw new DocumentApplyCommandException(command, this, "Invalid command passed to allocation inventory to warehouse receipt apply method");
        }

        private void ApplyCreate(Command command)
        {


            var ccmd = command as AllocateInventoryToWarehouseReceiptCommand;
            ValidateCreateCommandFields(ccmd);


            this.Id = ccmd.ApplyToDocument.Id;
            this.DocumentDate = ccmd.DocumentDateIssued;
            this.DocumentReference = ccmd.DocumentReference;
            this.DocumentIssuerCostCentre = ccmd.DocumentIssuerCostCentre;
            this.HubId = ccmd.HubId;

            // The document keeps the command's list object itself, so later changes through either
            // reference show in both.
            this.AmountPerStore = ccmd.AmountPerStore;
            this.CommodityGrade = ccmd.CommodityGrade;
            this.AssignedToWarehouseReceiptOwnership = ccmd.AssignedToWarehouseReceiptOwnership;
            this.OriginalInventoryOwnership = ccmd.OriginalInventoryOwnership;
        }

        public override DocumentType DocumentType
        {
            get { return DocumentType.AllocateInventoryToWarehouseReceipt; }
        }


        public CostCentreRef HubId { get; set; }

        public CommodityGradeRef CommodityGrade { get; set; }

        public CommodityInventoryOwnership AssignedToWarehouseReceiptOwnership { get; set; }
        public CommodityInventoryOwnership OriginalInventoryOwnership { get; set; }

        public List<AmountPerStore> AmountPerStore { get; set; }

        /// <summary>
        /// Total across all stores, in the first store's unit. For example, stores of 100 and 250
        /// kilos give 350 kilos. With no stores the result is zero kilos.
        /// </summary>
        public CommodityUnitOfMeasure Amount { 
            get {
                if(this.AmountPerStore.Count == 0)
                    return new CommodityUnitOfMeasure(CommodityUnitOfMeasureType.Kilos , 0);
                else
                {
                    //CAUTION - not validated more than one commodityunitofmeasuretype
                    var amountType = this.AmountPerStore.First().StoreAmount.UnitOfMeasure;
                    return new CommodityUnitOfMeasure(amountType, this.AmountPerStore.Sum(n => n.StoreAmount.Value));
                }
            }
        }

    }
}
