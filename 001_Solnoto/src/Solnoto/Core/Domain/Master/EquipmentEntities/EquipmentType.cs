/*
 * Equipment kinds run from 0 to 4, with Others as the default 0.
 */
namespace Solnoto.Core.Domain.Master.EquipmentEntities
{
    
    public enum EquipmentType
    {
        Others = 0,
        Container = 1,
        Printer = 2,
        WeighingScale = 3,
        Vehicle = 4
    }
}
