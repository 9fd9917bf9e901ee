using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// Pairs one scan with the numbers of its peaks that matched a search; both properties start
    /// null.
    /// </summary>
    class PeakSearchResult
    {
        Scan scan;
        List<int> peakNums;

        internal Scan Scan { get { return scan; } set { scan = value; } }
        internal List<int>PeakNums { get { return peakNums; } set { peakNums = value; } }

    }
}
