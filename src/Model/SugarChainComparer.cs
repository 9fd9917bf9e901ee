/*
 * Orders sugar chains by descending Score, so a sort puts the highest score first; equal scores
 * compare as 0.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class SugarChainComparer : IComparer<SugarChain>
    {
        public int Compare(SugarChain s1, SugarChain s2)
        {
            if (s1.Score > s2.Score)
            {
                return -1;
            }
            else if(s1.Score == s2.Score)
            {
                return 0;
            }
            return 1;
        }
    }
}
