/*
 * Extends the cost-centre contract with a parameterless lookup that returns one Producer.
 */
using Solnoto.Core.Domain.Master.CostCentreEntities;

namespace Solnoto.Core.Repository.Master.CostCentreRepositories
{
    public interface IProducerRepository : ICostCentreRepository
    {
        Producer GetProducer();
    }
}
