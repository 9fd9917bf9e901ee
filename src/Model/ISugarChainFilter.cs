/*
 * Returns a new chain list; the procedure chains filters, each fed the previous filter's output.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    interface ISugarChainFilter : IAnalysisProcedureElement
    {
        List<SugarChain> Filter(List<SugarChain> sugarChains);

        ISugarChainFilter Copy();
    }
}
