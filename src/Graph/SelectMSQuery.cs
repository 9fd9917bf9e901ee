/*
 * Holds one peak-search request: an m/z range, four MS-level flags where a value above 0 turns
 * that level on, and a polarity code, 0 for +, 1 for - and 2 for both. By default every level is
 * on and polarity is 2.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class SelectMSQuery
    {
        private float fromMz;
        private float toMz;
        private int polarity;
        private List<int> msLevels;

        internal SelectMSQuery()
        {
            fromMz = 0.0f;
            msLevels = new List<int>(new int[] { 1, 1, 1, 1 });
            polarity = 2;
        }

        /// <summary>
        /// Builds a new MsLevels list from the source's values, so later edits to either query's
        /// flags do not reach the other.
        /// </summary>
        internal SelectMSQuery(SelectMSQuery copy)
        {
            fromMz = copy.FromMz;
            toMz = copy.ToMz;
            polarity = copy.Polarity;
            msLevels = new List<int>();
            foreach (int msLevel in copy.MsLevels)
            {
                msLevels.Add(msLevel);
            }

        }

        internal float FromMz { get { return fromMz; } set { fromMz = value; } }
        internal float ToMz { get { return toMz; } set { toMz = value; } }
        internal int Polarity { get { return polarity; } set { polarity = value; } }
        internal List<int> MsLevels { get { return msLevels; } set { msLevels = value; } }


    }
}
