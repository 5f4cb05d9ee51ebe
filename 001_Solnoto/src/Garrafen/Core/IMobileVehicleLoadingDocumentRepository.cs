using System;
using System.Collections.Generic;

namespace Garrafen.Core
{
    /// <summary>
    /// The vehicle loadings kept on the handheld.
    /// </summary>
    public interface IMobileVehicleLoadingDocumentRepository
    {
        Guid Save(MobileVehicleLoadingDocument entity);

        IEnumerable<MobileVehicleLoadingDocument> GetAll();

        void Dispatch(Guid entityId);
    }
}
