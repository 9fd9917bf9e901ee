/*
 * Represents a run of monosaccharide links, together with the ion charge under which they were
 * found and a score computed from peak intensities. Links are appended one at a time or by joining
 * another chain, and they are looked up by peak numbers, type and charge. The chain can be
 * summarised as a major/minor pattern or as a count of minor types. Score stays 0 until CalcScore
 * is called with a Peaks object.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// 単糖の連なりを保持する.
    /// </summary>
    class SugarChain
    {
        /// <summary>
        /// 単糖の連なりと判断された際のイオンの価数.
        /// ピークからチャレンジした結果のなかから評価度の高い単糖の連なりを選択する.
        /// </summary>
        private float charge;

        /// <summary>
        /// 単糖リスト.
        /// </summary>
        private List<Monosaccharide> monosaccharides;

        /// <summary>
        /// 糖鎖のスコア.
        /// </summary>
        private float score;

        #region Property

        internal float Charge
        {
            get { return charge; }
            set { charge = value; }
        }

        internal List<Monosaccharide> Monosaccharides
        {
            get { return monosaccharides; }
            set { monosaccharides = value; }
        }

        internal float Score
        {
            get { return score; }
            set { score = value; }
        }

        #endregion Property

        internal SugarChain()
        {
            monosaccharides = new List<Monosaccharide>();
        }

        #region Public Method

        //**********************************************
        //* Public Method
        //**********************************************
        internal void AddMonosaccharide(Monosaccharide monosaccharide)
        {
            monosaccharides.Add(monosaccharide);
        }

        internal void Concatenate(SugarChain sugarChain)
        {
            // Appends the other chain's monosaccharide references after this chain's own, leaving
            // the other chain's list unchanged.
            monosaccharides.AddRange(sugarChain.Monosaccharides);
        }

        internal Monosaccharide FindMonosaccharide(int srcPeakNum, 
                                                   int dstPeakNum, 
                                                   MonosaccharideType type,
                                                   float charge)
        {
            // Returns the first link that Monosaccharide.Equals accepts, or null.
            foreach (Monosaccharide monosaccharide in monosaccharides)
            {
                if (monosaccharide.Equals(srcPeakNum, dstPeakNum, type, charge))
                {
                    return monosaccharide;
                }
            }

            return null;
        }

        internal string GetMajorMinorExpr()
        {
            StringBuilder expr = new StringBuilder();

            // Writes one character per link in order, O for a major type and X otherwise, so
            // major, major, minor gives "OOX".
            foreach (Monosaccharide monosaccharide in monosaccharides)
            {
                if (monosaccharide.Type.Major)
                {
                    expr.Append("O");
                }
                else
                {
                    expr.Append("X");
                }
            }

            return expr.ToString();
        }

        internal int CountMinor()
        {
            int count = 0;

            foreach (Monosaccharide monosaccharide in monosaccharides)
            {
                // Counts the links that would appear as X in GetMajorMinorExpr.
                if (!monosaccharide.Type.Major)
                {
                    count++;
                }
            }

            return count;
        }

        internal void CalcScore(Peaks peaks)
        {
            // An empty chain keeps a score of 0.
            score = 0.0f;

            if (monosaccharides.Count > 0)
            {
                // Peak numbers are 1-based, hence the -1. The score is the first link's source
                // intensity plus every link's destination intensity: a source at peak 3 and
                // destinations at peaks 5 and 8, with intensities 100, 40 and 25, gives 165.
                score = peaks.Intensity[monosaccharides[0].SrcPeakNum - 1];

                foreach (Monosaccharide monosaccharide in monosaccharides)
                {
                    score += peaks.Intensity[monosaccharide.DstPeakNum - 1];
                }
            }
        }

        #endregion Public Method
    }
}
