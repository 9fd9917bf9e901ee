/*
 * Runs one analysis as a pipeline of pluggable steps. Use-peak filters narrow the peaks and start
 * conditions gate the run. Then, for each enabled charge of 1, 2 and 3, the finder proposes sugar
 * chains, the chain filters prune them, adopt conditions accept or drop the whole batch, and the
 * surviving chains are scored. Results from all charges are merged and sorted. The use-peak
 * filters run only through SelectUsePeaks, which is a separate call from Execute. Copy duplicates
 * every step, so a config can be changed without touching the original.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AnalysisProcedure
    {
        #region property
        private List<IUsePeakFilter> usePeakFilters;

        internal List<IUsePeakFilter> UsePeakFilters
        {
            get { return usePeakFilters; }
            set { usePeakFilters = value; }
        }

        private List<IAnalysisStartCondition> analysisStartConditions;

        internal List<IAnalysisStartCondition> AnalysisStartConditions
        {
            get { return analysisStartConditions; }
            set { analysisStartConditions = value; }
        }

        private ISugarChainFinder sugarChainFinder;

        internal ISugarChainFinder SugarChainFinder
        {
            get { return sugarChainFinder; }
            set { sugarChainFinder = value; }
        }

        private List<ISugarChainFilter> sugarChainFilters;

        internal List<ISugarChainFilter> SugarChainFilters
        {
            get { return sugarChainFilters; }
            set { sugarChainFilters = value; }
        }

        private List<IResultAdoptCondition> resultAdoptConditions;

        internal List<IResultAdoptCondition> ResultAdoptConditions
        {
            get { return resultAdoptConditions; }
            set { resultAdoptConditions = value; }
        }

        private MonosaccharideCharge monosaccharideCharge;

        internal MonosaccharideCharge MonosaccharideCharge
        {
            get { return monosaccharideCharge; }
            set { monosaccharideCharge = value; }
        }

        #endregion

        #region constructor
        /// <summary>
        /// All lists start empty, but the finder and the charge setting stay null until set; the
        /// charge setting must be set before Execute or Copy, which read it directly.
        /// </summary>
        internal AnalysisProcedure()
        {
            usePeakFilters = new List<IUsePeakFilter>();
            analysisStartConditions = new List<IAnalysisStartCondition>();
            sugarChainFilters = new List<ISugarChainFilter>();
            resultAdoptConditions = new List<IResultAdoptCondition>();
        }
        #endregion

        #region method

        internal void AddUsePeakFilter(IUsePeakFilter usePeakFilter)
        {
            usePeakFilters.Add(usePeakFilter);
        }

        internal void AddAnalysisStartCondition(IAnalysisStartCondition analysisStartCondition)
        {
            analysisStartConditions.Add(analysisStartCondition);
        }

        internal void AddSugarChainFilter(ISugarChainFilter sugarChainFilter)
        {
            sugarChainFilters.Add(sugarChainFilter);
        }

        internal void AddResultAdoptCondition(IResultAdoptCondition resultAdoptCondition)
        {
            resultAdoptConditions.Add(resultAdoptCondition);
        }

        /// <summary>
        /// Filters run in list order and each changes the Peaks object in place, so later filters
        /// see the selection made by earlier ones.
        /// </summary>
        internal void SelectUsePeaks(Peaks peaks)
        {
            foreach (IUsePeakFilter usePeakFilter in this.usePeakFilters)
            {
                usePeakFilter.Filter(peaks);
            }
        }

        internal Result Execute(Peaks peaks)
        {
            Result ret = new Result();

            // The first failing condition returns a Result with AnalysisStarted still at its
            // default value and no chains assigned.
            foreach (IAnalysisStartCondition condition in this.analysisStartConditions)
            {
                if (!condition.Meet(peaks))
                {
                    return ret;
                }
            }
            ret.AnalysisStarted = true;

            List<SugarChain> sugarChains = new List<SugarChain>();

            // Charges are searched in ascending order, and all of them append to one list.
            this.Find(peaks, 1.0f, sugarChains);
            this.Find(peaks, 2.0f, sugarChains);
            this.Find(peaks, 3.0f, sugarChains);

            // Sorting happens once after all charges, so the final order does not depend on which
            // charge found a chain.
            sugarChains.Sort(new SugarChainComparer());

            ret.SugarChains = sugarChains;

            return ret;
        }

        void Find(Peaks peaks, float charge, List<SugarChain> sugarChains)
        {
            // Flags is looked up with the float charge as its key; a charge whose flag is false
            // adds nothing.
            if (monosaccharideCharge.Flags[charge])
            {
                List<SugarChain> found = this.sugarChainFinder.Find(peaks, charge);
                foreach (ISugarChainFilter sugarChainFilter in sugarChainFilters)
                {
                    // Each filter receives the previous filter's output, so the order of the
                    // filters matters.
                    found = sugarChainFilter.Filter(found);
                }
                foreach (IResultAdoptCondition resultAdoptCondition in resultAdoptConditions)
                {
                    // One failed condition drops every chain found for this charge, not just some
                    // of them; other charges are unaffected.
                    if (!resultAdoptCondition.Meet(found, peaks))
                    {
                        return;
                    }
                }
                foreach (SugarChain sugarChain in found)
                {
                    // Scoring happens only for adopted chains, after filtering.
                    sugarChain.CalcScore(peaks);
                }
                sugarChains.AddRange(found);
            }
        }

        internal AnalysisProcedure Copy()
        {
            AnalysisProcedure ret = new AnalysisProcedure();
            foreach (IUsePeakFilter f in this.usePeakFilters)
            {
                ret.AddUsePeakFilter(f.Copy());
            }
            foreach (IAnalysisStartCondition c in this.analysisStartConditions)
            {
                ret.AddAnalysisStartCondition(c.Copy());
            }
            // A null finder is left null in the copy rather than copied.
            if (this.sugarChainFinder != null)
            {
                ret.SugarChainFinder = this.sugarChainFinder.Copy();
            }
            foreach (ISugarChainFilter f in this.sugarChainFilters)
            {
                ret.AddSugarChainFilter(f.Copy());
            }
            foreach (IResultAdoptCondition c in this.resultAdoptConditions)
            {
                ret.AddResultAdoptCondition(c.Copy());
            }
            ret.MonosaccharideCharge = this.monosaccharideCharge.Copy();

            return ret;
        }

        #endregion
    }
}
