/*
 * Filters sugar chains, dropping every chain whose CountMinor() result exceeds rejectMin. The
 * threshold can also be read and set by name as a procedure parameter.
 */
using System;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MinorCountSugarChainFilter : ISugarChainFilter, IAnalysisProcedureElement
    {
        internal const string PARAM_REJECT_MIN = "rejectMin";

        private int rejectMin;

        public string Name
        {
            get { return "minorCountSugarChainFilter"; }
        }

        internal int RejectMin
        {
            get{ return rejectMin; }
            set { rejectMin = value; }
        }

        internal MinorCountSugarChainFilter()
        { 
        }

        internal MinorCountSugarChainFilter(int rejectMin)
        {
            this.rejectMin = rejectMin;
        }

        public List<string> GetParameterNames()
        {
            return new List<string>() { PARAM_REJECT_MIN };
        }

        public void SetParameter(string name, string value)
        {
            // Int32.Parse throws on text that is not an integer; any other name raises
            // UnknownParameterException.
            if (name == PARAM_REJECT_MIN)
                rejectMin = Int32.Parse(value);
            else
                throw new UnknownParameterException(name);
        }

        public string GetValue(string name)
        {
            if (name == PARAM_REJECT_MIN)
                return "" + rejectMin;

            throw new UnknownParameterException(name);
        }

        public List<SugarChain> Filter(List<SugarChain> sugarChains)
        {
            List<SugarChain> result = new List<SugarChain>();

            foreach (SugarChain chain in sugarChains)
            {
                // A count equal to rejectMin is kept: with rejectMin 1, counts 0 and 1 pass and 2
                // is dropped. The parameterless constructor leaves rejectMin at 0.
                if (chain.CountMinor() > rejectMin)
                    continue;

                result.Add( chain);
            }
            return result;
        }

        public ISugarChainFilter Copy()
        {
            // Returns a new filter with the same threshold, so changing its RejectMin leaves this
            // one unchanged.
            return new MinorCountSugarChainFilter { RejectMin = rejectMin };
        }
               
    }
}
