namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    /// <summary>
    /// One use a container type is put to, such as weighing or shipping.
    /// </summary>
    public class ContainerUsage
    {
        public ContainerUseType Usage { get; set; }
    }
}
