/*
 * Drops every sugar chain whose major/minor expression matches any of its regexes and keeps the
 * rest in their original order. It has no string parameters, so the named-parameter methods list
 * nothing and throw for any name.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class RejectRegexSugarChainFilter : ISugarChainFilter
    {
        #region property
        private List<Regex> regexs;

        public string Name
        {
            get { return "rejectRegexSugarChainFilter"; }
        }

        internal List<Regex> Regexs
        {
            get { return regexs; }
            set { regexs = value; }
        }

        #endregion

        #region Constructor

        internal RejectRegexSugarChainFilter()
        {
            regexs = new List<Regex>();
        }

        #endregion

        #region method
        public List<string> GetParameterNames()
        {
            return new List<string>();
        }

        public void SetParameter(string name, string value)
        {
            throw new UnknownParameterException(name);
        }

        public string GetValue(string name)
        {
            throw new UnknownParameterException(name);
        }

        /// <summary>
        /// Matching stops at the first regex that hits; an empty regex list keeps every chain, and
        /// a new list is always returned.
        /// </summary>
        public List<SugarChain> Filter(List<SugarChain> sugarChains)
        {
            List<SugarChain> ret = new List<SugarChain>();
            string expr;
            bool match;
            foreach (SugarChain sugarChain in sugarChains)
            {
                expr = sugarChain.GetMajorMinorExpr();
                match = false;
                foreach (Regex regex in this.regexs)
                {
                    if (regex.IsMatch(expr))
                    {
                        match = true;
                        break;
                    }
                }
                if (!match) ret.Add(sugarChain);
            }
            return ret;
        }

        /// <summary>
        /// The copy gets a new list but the same Regex objects; Regex instances are immutable, so
        /// sharing them does not link the behaviour of the two filters.
        /// </summary>
        public ISugarChainFilter Copy()
        {
            RejectRegexSugarChainFilter ret = new RejectRegexSugarChainFilter();
            foreach (Regex regex in this.regexs)
            {
                ret.Regexs.Add(regex);
            }
            return ret;
        }
        #endregion
    }
}
