/*
 * Holds an ordered list of scans and answers neighbour lookups and m/z range peak searches over
 * them. After Setup it also reports the maximum retention time, base peak intensity and total ion
 * current. Scans are added through the Scans list. Because the maxima are cached in fields, Setup
 * must be run again after the list changes.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MsLevel
    {
        private List<Scan> scans;
        private float maxRetentionTime;
        private float maxBasePeakIntensity;
        private float maxTotIonCurrent;

        #region Property

        internal float MaxRetentionTime
        {
            get { return maxRetentionTime; }
        }

        internal float MaxBasePeakIntensity
        {
            get { return maxBasePeakIntensity; }
        }

        internal float MaxTotIonCurrent
        {
            get { return maxTotIonCurrent; }
        }

        internal List<Scan> Scans
        {
            get { return scans; }
        }

        
        #endregion Property

        internal MsLevel()
        {
            scans = new List<Scan>();
        }

        #region Public Method
        //**********************************
        //* Public Method
        //**********************************
        /// <summary>
        /// 指定スキャンの1つ前のスキャンを取得する
        /// </summary>
        /// <param name="scan"></param>
        /// <returns></returns>
        internal Scan GetPrevScan(Scan scan)
        {
            // Starting at index 1 means the first scan, which has no predecessor, falls through to
            // null; a scan that is not in the list also yields null.
            for (int i = 1, end = this.scans.Count; i < end; i++)
            {
                if (scans[i] == scan)
                {
                    return scans[i - 1];
                }
            }
            return null;
        }

        /// <summary>
        /// 指定スキャンの1つ後ろのスキャンを取得する
        /// </summary>
        /// <param name="scan"></param>
        /// <returns></returns>
        internal Scan GetNextScan(Scan scan)
        {
            // Stopping before the last index means the last scan, like any scan not in the list,
            // yields null.
            for (int i = 0, end = this.scans.Count - 1; i < end; i++)
            {
                if (scans[i] == scan)
                {
                    return scans[i + 1];
                }
            }
            return null;
        }

        internal List<PeakSearchResult> SearchPeak(float mzFrom,
                                                   float mzTo)
        {
            List<PeakSearchResult> psrResults = new List<PeakSearchResult>();

            foreach (Scan scan in scans)
            {
                List<int> peakNums = scan.SearchPeak(mzFrom, mzTo);
                // Scans with no peak in the range are left out. Results keep list order and pair
                // each scan with the peak numbers that Scan.SearchPeak returned.
                if (peakNums.Count > 0)
                {
                    PeakSearchResult psrResult = new PeakSearchResult();
                    psrResult.Scan = scan;
                    psrResult.PeakNums = peakNums;
                    psrResults.Add(psrResult);
                }
            }

            return psrResults;
        }

        internal List<PeakSearchResult> SearchPeak(float    mzFrom,
                                                   float    mzTo,
                                                   string   polarity)
        {
            List<PeakSearchResult> psrResults = new List<PeakSearchResult>();

            foreach (Scan scan in scans)
            {
                // Polarity is compared as an exact, case-sensitive string, so only scans whose
                // polarity text equals the argument are searched.
                if (scan.Polarity == polarity)
                {
                    List<int> peakNums = scan.SearchPeak(mzFrom, mzTo);
                    if (peakNums.Count > 0)
                    {
                        PeakSearchResult psrResult = new PeakSearchResult();
                        psrResult.Scan = scan;
                        psrResult.PeakNums = peakNums;
                        psrResults.Add(psrResult);
                    }
                }
            }

            return psrResults;
        }

        internal void Setup()
        {
            // Starting from float.MinValue lets any real value replace it. With no scans, all
            // three maxima stay at float.MinValue, and before the first call they read 0.
            maxRetentionTime    = float.MinValue;
            maxBasePeakIntensity= float.MinValue;
            maxTotIonCurrent    = float.MinValue;

            foreach (Scan scan in scans)
            {
                // For example, retention times 1.5, 3.2 and 2.0 leave MaxRetentionTime at 3.2.
                if (maxRetentionTime < scan.RetentionTime)
                {
                    maxRetentionTime = scan.RetentionTime;
                }

                if (maxBasePeakIntensity < scan.BasePeakIntensity)
                {
                    maxBasePeakIntensity = scan.BasePeakIntensity;
                }

                if (maxTotIonCurrent < scan.TotIonCurrent)
                {
                    maxTotIonCurrent = scan.TotIonCurrent;
                }
            }
        }
        #endregion Public Method
    }
}
