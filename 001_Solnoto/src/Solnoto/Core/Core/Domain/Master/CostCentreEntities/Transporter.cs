/*
 * Models a transporter as an in-transit inventory warehouse keyed by a vehicle registration
 * number. It also builds the references other code uses to point at it, in an id-based or a
 * registration-only form.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Utility.Validation;

namespace Solnoto.Core.Core.Domain.Master.CostCentreEntities
{
    public class Transporter : InventoryInTransitWarehouse
    {
        /// <summary>
        /// new Guid() equals Guid.Empty, so a transporter built here has no id until one is
        /// assigned, which GetTransporterRef checks for.
        /// </summary>
        public Transporter() : base(new Guid()) { }

        internal Transporter(Guid id)
            : base(id)
        {
        }
        public Transporter(Guid id, DateTime dateCreated, DateTime dateLastUpdated, EntityStatus isActive) : base(id, dateCreated, dateLastUpdated, isActive) { }

        [Required(ErrorMessage = "Vehicle Registration Number Is Required")]
        [RegularExpression("^[a-zA-Z0-9]{6,10}$", ErrorMessage = "Invalid vehicle registration number")]
        public string VehicleRegistrationNo { get; set; }

        public string Description { get; set; }

        public override CostCentreRef GetMasterDataRef()
        {
            return new CostCentreRef(Id, Name, CostCentreType.Transporter, MasterDataType);
        }

        public override MasterDataCollective MasterDataType
        {
            get { return MasterDataCollective.Transporter; }
        }

        public override ValidationResultInfo Validate()
        {
            var validationResults = this.BasicValidation();
            return validationResults;
        }

        public TransporterRef GetTransporterRef()
        {
            // An unsaved transporter with an empty id and a registration number is referenced by
            // registration alone. Otherwise the id is used, even when the number is null.
            if (Id == Guid.Empty && !string.IsNullOrEmpty(VehicleRegistrationNo))
            {
                var transporterVehicleRegNoRef = new TransporterRef(VehicleRegistrationNo);
                return transporterVehicleRegNoRef;
            }
            var transporterRef = new TransporterRef(Id, VehicleRegistrationNo);
            return transporterRef;
        }
    }
}
