/*
 * Changes which peaks of a Peaks object count as used, in place.
 */
using Jp.Go.Renlemex.Glyfin.Control;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    interface IUsePeakFilter : IAnalysisProcedureElement
    {
        void Filter(Peaks peaks);

        IUsePeakFilter Copy();
    }
}
