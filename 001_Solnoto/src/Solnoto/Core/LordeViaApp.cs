namespace Solnoto.Core
{
    /// <summary>
    /// Garrafen is pinned to 2; the default value 0 matches no member.
    /// </summary>
    public enum LordeViaApp
    {

        Garrafen = 2

    }



}
