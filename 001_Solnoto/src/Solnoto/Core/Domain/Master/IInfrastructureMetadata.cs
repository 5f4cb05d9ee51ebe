/*
 * Read-only creation time, last-update time and EntityStatus, exposed through underscore-prefixed
 * properties.
 */
namespace Solnoto.Core.Domain.Master
{
    using System;

    public interface IInfrastructureMetadata
    {
        DateTime _DateCreated { get; }

        DateTime _DateLastUpdated { get;  }

        EntityStatus _Status { get; }
    }
}
