
/*
 * Reuses ReAdWConverter's external tool run unchanged and adds no behaviour.
 */
namespace Jp.Go.Renlemex.Glyfin.Control
{
    class MzWiffConverter : ReAdWConverter
    {

    }
}
