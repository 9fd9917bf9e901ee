/*
 * Models a whole measurement. AddScan first collects scans flat under MS level 1, and Setup then
 * regroups every scan by its own MsLevel and indexes it by scan number. Levels live in a list
 * where index 0 is MS level 1, so every accessor takes a 1-based level and subtracts one. Until
 * Setup runs, scanMap is empty and GetScanByNum returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MsData
    {
        float                   endTime;
        List<MsLevel>           msLevels;
        Hashtable               scanMap;

        internal MsData()
        {
            this.msLevels = new List<MsLevel>();
            this.scanMap  = new Hashtable();
        }
        internal float EndTime { get { return endTime; } set { endTime = value; } }
        internal List<MsLevel> MsLevels { get { return msLevels; } set { msLevels = value; } }

        /// <summary>
        /// Equals the highest level present, because PrepareMsLevel fills any gap below it with
        /// empty levels.
        /// </summary>
        internal int GetMaxMsLevel()
        {
            return msLevels.Count;
        }

        /// <summary>
        /// msLevel is 1-based; 0, or a value above GetMaxMsLevel, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal float GetMaxRetentionTime(int msLevel)
        {
            return msLevels[msLevel-1].MaxRetentionTime;
        }

        internal float GetMaxBasePeakIntensity(int msLevel)
        {
            return msLevels[msLevel-1].MaxBasePeakIntensity;
        }

        internal float GetMaxTotIonCurrent(int msLevel)
        {
            return msLevels[msLevel-1].MaxTotIonCurrent;
        }

        internal List<Scan> GetScansByMsLevel(int msLevel)
        {
            return msLevels[msLevel-1].Scans;
        }

        internal Scan GetScanByNum(int num)
        {
            return (Scan)scanMap[num];
        }

        /// <summary>
        /// Steps within the MS1 scan list, starting from the root of the given scan's group.
        /// </summary>
        internal Scan GetPrevGroupRoot(Scan scan)
        {
            return msLevels[0].GetPrevScan(scan.GetGroupRoot());
        }

        internal Scan GetNextGroupRoot(Scan scan)
        {
            return msLevels[0].GetNextScan(scan.GetGroupRoot());
        }
 
        /// <summary>
        /// Puts every scan into level 1 whatever its own MsLevel is; Setup moves it to its real
        /// level later.
        /// </summary>
        internal void AddScan(Scan scan)
        {
            PrepareMsLevel(1);
            this.GetScansByMsLevel(1).Add(scan);
        }

        /// <summary>
        /// Passes one shared list to CollectAll on each level-1 scan, so the result holds whatever
        /// those calls append, in level-1 order.
        /// </summary>
        internal List<Scan> GetAllScans()
        {
            List<Scan> scans = new List<Scan>();
            foreach(Scan scan in GetScansByMsLevel(1))
            {
                scan.CollectAll(scans);
            }

            return scans;
        }
        
        // Peak 検索
        internal List<PeakSearchResult> SearchPeak(float mzFrom, float mzTo,int msLevel)
        {
            // A level above the highest one gives an empty result instead of an exception; levels
            // below 1 are not checked here.
            if (msLevels.Count < msLevel)
                return new List<PeakSearchResult>();
            else
                return msLevels[msLevel - 1].SearchPeak(mzFrom, mzTo);

        }

        // Peak 検索
        internal List<PeakSearchResult> SearchPeak(float mzFrom, float mzTo, int msLevel, string polarity)
        {
            if (msLevels.Count < msLevel)
                return new List<PeakSearchResult>();
            else
                return msLevels[msLevel - 1].SearchPeak(mzFrom, mzTo, polarity);

        }

        // precursor-spectrumリンクを作る
        internal void Setup()
        {

            // Scans must be gathered before Clear, because GetAllScans walks the level-1 list that
            // Clear empties.
            List<Scan> scans = GetAllScans();
            msLevels.Clear();
            foreach (Scan scan in scans)
            {
                PrepareMsLevel(scan.MsLevel);
                this.GetScansByMsLevel(scan.MsLevel).Add(scan);

                // With duplicate scan numbers, the first scan stays in the map and later ones
                // remain reachable only through their level list.
                if (!scanMap.ContainsKey(scan.Num))
                {
                    scanMap.Add(scan.Num, scan);
                }
            }

        	// Runs only after every scan has been placed, so each level sets itself up with its
        	// full scan list.
        	foreach (MsLevel msLevel in msLevels)
        	{
        	    msLevel.Setup();
        	}


        }

        // Msレベルがなければ空のレベルを生成
        private void PrepareMsLevel(int msLevel)
        {

            // Example: with one level and msLevel 3, two empty levels are added, so index 2
            // exists.
            if (msLevel > msLevels.Count)
            {
                for (int i = msLevels.Count; i < msLevel; i++)
                {
                    msLevels.Add(new MsLevel());
                }
            }
        }

        // tree構造で出力
        internal void Print(int depth)
        {
            // Prints the header at the given depth, then each MS1 scan one level deeper through
            // Scan.Print.
            Console.WriteLine("[{0}]",depth);
            Console.WriteLine("MsData:");
            Console.WriteLine("    :endTime  :{0}",this.endTime);
            Console.WriteLine("    :msLevels :{0}", this.msLevels.Count);
            foreach(Scan scan in GetScansByMsLevel(1))
            {
                scan.Print(depth+1);
            }
        }

        internal void Print()
        {
            Print(0);
        }
    }
}
