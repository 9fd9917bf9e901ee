/*
 * Decides on a charge's filtered chains; false makes the procedure drop all chains for that
 * charge.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    interface IResultAdoptCondition : IAnalysisProcedureElement
    {
        bool Meet(List<SugarChain> sugarChains, Peaks peaks);

        IResultAdoptCondition Copy();
    }
}
