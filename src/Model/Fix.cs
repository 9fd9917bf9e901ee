/*
 * Groups the monosaccharides, amino acids and peak distances that belong to one fixed assignment,
 * as three lists behind plain properties.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class Fix
    {
        /// <summary>
        /// All three lists start empty rather than null. The setters store whatever list is passed,
        /// including null, and keep the list itself, so later changes made through the caller's
        /// reference show here.
        /// </summary>
        internal Fix()
        {
            monosaccharides = new List<Monosaccharide>();
            aminoAcids = new List<AminoAcid>();
            peakDistances = new List<PeakDistance>();
        }
        /// <summary>
        /// Fixにふくまれる単糖情報
        /// </summary>
        private List<Monosaccharide> monosaccharides;

        /// <summary>
        /// Fixにふくまれる単糖情報を取得または設定する
        /// </summary>
        internal List<Monosaccharide> Monosaccharides {
            get { return monosaccharides; }
            set { monosaccharides = value;  }
            }

        /// <summary>
        /// Fixにふくまれるアミノ酸情報
        /// </summary>
        private List<AminoAcid> aminoAcids;

        /// <summary>
        /// Fixにふくまれるアミノ酸情報を取得または設定する
        /// </summary>
        internal List<AminoAcid> AminoAcids {
            get { return aminoAcids; }
            set { aminoAcids = value; }
            }

        /// <summary>
        /// Fixにふくまれるピーク間距離情報
        /// </summary>
        private List<PeakDistance> peakDistances;

        /// <summary>
        /// Fixにふくまれるピーク間距離情報を取得または設定する
        /// </summary>
        internal List<PeakDistance> PeakDistances
        {
            get { return peakDistances; }
            set { peakDistances = value; }
        }
    }
}
