namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    /// <summary>
    /// What a container type is used for.
    /// </summary>
    public class ContainerUsage
    {
    }
}
