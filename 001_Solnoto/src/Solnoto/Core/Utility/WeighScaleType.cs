/*
 * Enumerates weighing scale models numbered 1 to 12, and weighing methods in which None is 0. As a
 * result, an unset WeighType reads as None, while an unset WeighScaleType matches no member.
 */
namespace Solnoto.Core.Utility
{
    public enum WeighScaleType
    {
        Endel = 1,
        Platform = 2,
        EndelDR150 = 3,
        HangingScale = 4,
        Octagon =5,
        GSC = 6,
        EndelT3 = 7,
        EndelKW = 8,
        EndelBWS = 9,
        BAYKONAS = 10,
        Crane = 11,
        DefaultWeighBridge = 12
    }

    public enum WeighType
    {
        Flatbed = 1,
        WeighBridge = 2,
        None = 0
    }
}
