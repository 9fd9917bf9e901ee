/*
 * Proposes candidate chains from the use peaks for one charge; the type list can only be set
 * through this interface, not read.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    interface ISugarChainFinder : IAnalysisProcedureElement
    {
        /// <summary>
        /// 単糖リストのプロパティ
        /// </summary>
        MonosaccharideTypeList MonosaccharideTypeList
        {
            set;
        }

        List<SugarChain> Find(Peaks peaks, float charge);

        ISugarChainFinder Copy();
    }
}
