/*
 * Holds the analysis state tied to a Scan: automatically found sugar chains plus user-made
 * monosaccharide, amino acid and peak distance links, each identified by source and destination
 * peak numbers. Add methods append without checking for duplicates. Delete methods find the first
 * match through the corresponding Find method and remove it, or do nothing when nothing matches.
 * Monosaccharide deletion touches only the manual list, never the sugar chains. All lists start
 * empty, while Scan and ScanGroupInfo stay null until set.
 */
using System;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Graph;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class Result
    {
        private bool                analysisStarted;
        private Scan                scan;
        private List<SugarChain>    sugarChains;            // sugarChainSets
        private List<Monosaccharide> manualAdditions;        // 手動で単糖を追加したリスト
        private List<AminoAcid>     manualAminoAcidAdditions;// 手動でアミノ酸を追加したリスト
        private List<PeakDistance>  peakDistances;          // 手動でピーク間の距離を計算したリスト
        private ScanGroupInfo       scanGroupInfo;
        private int                 resultTop;
        private List<Fix>           fixs;
        private List<StringPoints>  dels;

        #region Property

        internal bool AnalysisStarted
        {
            get { return analysisStarted; }
            set { analysisStarted = value; }
        }

        internal Scan Scan
        {
            get { return scan; }
            set { scan = value; }
        }

        internal List<SugarChain> SugarChains
        {
            get { return sugarChains; }
            set { sugarChains = value; }
        }

        internal List<Monosaccharide> ManualAdditions
        {
            get { return manualAdditions; }
            set { manualAdditions = value; }
        }

        internal List<AminoAcid> ManualAminoAcidAdditions
        {
            get { return manualAminoAcidAdditions; }
            set { manualAminoAcidAdditions = value; }
        }

        internal List<PeakDistance> PeakDistances
        {
            get { return peakDistances; }
            set { peakDistances = value; }
        }

        internal ScanGroupInfo ScanGroupInfo
        {
            get { return scanGroupInfo; }
            set { scanGroupInfo = value; }
        }

        internal int ResultTop
        {
            get { return resultTop; }
            set { resultTop = value; }
        }

        internal List<Fix> Fixs
        {
            get { return fixs; }
            set { fixs = value; }
        }

        internal List<StringPoints> Dels
        {
            get { return dels; }
            set { dels = value; }
        }

        #endregion Property

        internal Result()
        {
            // Each list is created here so that Add, Delete and Find work on a new Result without
            // null checks.
            sugarChains = new List<SugarChain>();
            manualAdditions = new List<Monosaccharide>();
            manualAminoAcidAdditions = new List<AminoAcid>();
            peakDistances = new List<PeakDistance>();
            fixs = new List<Fix>();
            dels = new List<StringPoints>();
        }

        internal void AddSugarChain(SugarChain sugarChain)
        {
            // The order of addition is the order in which FindMonosaccharideInSugarChains searches
            // the chains.
            sugarChains.Add(sugarChain);
        }

        internal void AddMonosaccharide(int                srcPeakNum,
                                        int                dstPeakNum,
                                        MonosaccharideType type,
                                        float              charge,
                                        float              lineY)
        {
            // lineY is stored on the link next to its peak numbers, type and charge. Adding the
            // same values twice keeps two entries.
            Monosaccharide monosaccharide = new Monosaccharide(srcPeakNum, dstPeakNum, type, charge);
            monosaccharide.LineY = lineY;
            manualAdditions.Add(monosaccharide);
        }

        internal void DeleteMonosaccharide(int                srcPeakNum, 
                                           int                dstPeakNum, 
                                           MonosaccharideType type,
                                           float              charge)
        {
            // Only manualAdditions is searched, so a monosaccharide inside a sugar chain cannot be
            // removed here. With duplicates present, each call removes one entry.
            Monosaccharide monosaccharide = FindMonosaccharideInManualAdditions(srcPeakNum, dstPeakNum, type, charge);

            if (monosaccharide != null)
            {
                manualAdditions.Remove(monosaccharide);
            }
        }

        internal void AddAminoAcid(int            srcPeakNum, 
                                   int            dstPeakNum, 
                                   AminoAcidType  type,
                                   float          lineY)
        {
            // Same pattern as AddMonosaccharide, but without a charge.
            AminoAcid aminoAcid = new AminoAcid(srcPeakNum, dstPeakNum, type);
            aminoAcid.LineY = lineY;
            manualAminoAcidAdditions.Add(aminoAcid);
        }

        internal void DeleteAminoAcid(int           srcPeakNum, 
                                      int           dstPeakNum, 
                                      AminoAcidType type)
        {
            // Arguments that match nothing leave the list unchanged, and with duplicates present
            // each call removes one entry.
            AminoAcid aminoAcid = FindAminoAcidInManualAdditions(srcPeakNum, dstPeakNum, type);

            if (aminoAcid != null)
            {
                manualAminoAcidAdditions.Remove(aminoAcid);
            }
        }

        internal void AddPeakDistance(int   srcPeakNum, 
                                      int   dstPeakNum, 
                                      float lineY)
        {
            PeakDistance peakDistance = new PeakDistance(srcPeakNum, dstPeakNum);
            peakDistance.LineY = lineY;
            // Duplicates are kept, as with the other manual lists.
            peakDistances.Add(peakDistance);
        }

        internal void DeletePeakDistance(int   srcPeakNum, 
                                         int   dstPeakNum, 
                                         float y)
        {
            // y is passed to the match together with both peak numbers, so an entry is found only
            // if PeakDistance.Equals accepts all three.
            PeakDistance peakDistance = FindPeakDistance(srcPeakNum, dstPeakNum, y);

            if (peakDistance != null)
            {
                peakDistances.Remove(peakDistance);
            }
        }

        internal Monosaccharide FindMonosaccharideInSugarChains(int                srcPeakNum, 
                                                                int                dstPeakNum, 
                                                                MonosaccharideType type,
                                                                float              charge)
        {
            // Chains are searched in list order, and the first chain that holds a match supplies
            // the result; null is returned when none does.
            foreach (SugarChain sugarChain in sugarChains)
            {
                Monosaccharide monosaccharide = sugarChain.FindMonosaccharide(srcPeakNum, dstPeakNum, type, charge);

                if (monosaccharide != null)
                {
                    return monosaccharide;
                }
            }

            return null;
        }

        internal Monosaccharide FindMonosaccharideInManualAdditions(int                srcPeakNum, 
                                                                    int                dstPeakNum, 
                                                                    MonosaccharideType type,
                                                                    float              charge)
        {
            foreach (Monosaccharide monosaccharide in manualAdditions)
            {
                // Matching is left to Monosaccharide.Equals with these four values, so its rules
                // decide what counts as the same link.
                if (monosaccharide.Equals(srcPeakNum, dstPeakNum, type, charge))
                {
                    return monosaccharide;
                }
            }

            return null;
        }
       
        internal AminoAcid FindAminoAcidInManualAdditions(int           srcPeakNum,
                                                          int           dstPeakNum,
                                                          AminoAcidType type)
        {
            foreach (AminoAcid aminoAcid in manualAminoAcidAdditions)
            {
                // Returns the first match in insertion order, or null.
                if (aminoAcid.Equals(srcPeakNum, dstPeakNum, type))
                {
                    return aminoAcid;
                }
            }

            return null;
        }

        internal PeakDistance FindPeakDistance(int   srcPeakNum,
                                               int   dstPeakNum,
                                               float y)
        {
            foreach (PeakDistance peakDistance in peakDistances)
            {
                // Returns the first match in insertion order, or null.
                if (peakDistance.Equals(srcPeakNum, dstPeakNum, y))
                {
                    return peakDistance;
                }
            }

            return null;
        }
    }
}
