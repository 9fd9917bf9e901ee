using Jp.Go.Renlemex.Glyfin.Exception;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    class MzWiffConverter : ReAdWConverter
    {

    }
}
