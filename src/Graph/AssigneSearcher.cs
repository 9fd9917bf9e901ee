/*
 * Matches an m/z difference between two peaks against the configured monosaccharide and amino acid
 * masses, within the tolerance held by the default sugar chain finder. The single-argument find
 * returns one label and color, trying monosaccharides first and amino acids only when no
 * monosaccharide matches. The three-argument find returns every match, checking monosaccharides at
 * charges 1, 2 and 3 and amino acids at charge 1. AnaConfig must be set before any search, because
 * every search reads its type lists and tolerance through it.
 */
using System;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;
using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class AssigneSearcher
    {
        private AnalysisConfig anaConfig;


        internal AssigneSearcher()
        {
        }

        internal AnalysisConfig AnaConfig
        {
            get
            {
                return this.anaConfig;
            }
            set
            {
                this.anaConfig = value;
            }
        }

        /// <summary>
        /// m/z で検索し、result に帰す。
        /// </summary>
        internal AssingeType find(float diff)
        {

            string type = null;
            Color color = Color.Black;
            //solo部分


            MonosaccharideType monT = findMonosaccharide(diff);
            // Stays null when neither list has a match, so callers must check for null; the black
            // default color is then never used.
            AssingeType result = null;

            if (monT != null)
            {
                type = monT.Name;
                // Takes the second entry of the monosaccharide's Colors list, so that list needs
                // at least two entries.
                color = monT.Colors[1];

            }
            else
            {


                AminoAcidType aminT = findAminoAcid(diff);
                if (aminT != null)
                {
                    type = aminT.Name;
                    color = aminT.Color;
                }
            }

            if (type != null)
            {

                result = new AssingeType();
                result.Color = color;
                result.Type = type;
            }

            return result;
        }

        internal List<PeakDistance> find(int src, int dest, float diff)
        {
            List<PeakDistance> result = new List<PeakDistance>();

            // The cast throws InvalidCastException if the configured finder is not a
            // DefaultSugarChainFinder.
            float tolerance = ((DefaultSugarChainFinder)anaConfig.Procedure.SugarChainFinder).Tolerance;

            foreach (MonosaccharideType t in this.anaConfig.MonosaccharideTypeList.Types)
            {

                float diffMin = t.Mz - tolerance;
                float diffMax = t.Mz + tolerance;
                // Both bounds are inclusive: with Mz 162 and tolerance 0.02, any diff from 161.98
                // to 162.02 matches.
                if (diff >= diffMin && diff <= diffMax)
                {//１価
                    result.Add(new Monosaccharide(src, dest, t, 1));
                }

                // The same mass divided by the charge: with Mz 162, diff 81 matches as charge 2
                // and diff 54 as charge 3. When the windows overlap, one type can be added more
                // than once.
                diffMin = t.Mz / 2 - tolerance;
                diffMax = t.Mz / 2 + tolerance;
                if (diff >= diffMin && diff <= diffMax)
                {//２価
                    result.Add(new Monosaccharide(src, dest, t, 2));
                }

                diffMin = t.Mz / 3 - tolerance;
                diffMax = t.Mz / 3 + tolerance;
                if (diff >= diffMin && diff <= diffMax)
                {//３価
                    result.Add(new Monosaccharide(src, dest, t, 3));
                }
            }

            foreach (AminoAcidType aaT in this.anaConfig.AminoAcidTypeList.Types)
            {

                float diffMin = aaT.Mz - tolerance;
                float diffMax = aaT.Mz + tolerance;
                if (diff >= diffMin && diff <= diffMax)
                {
                    result.Add(new AminoAcid(src, dest, aaT));
                }
            }

            return result;
        }


        /// <summary>
        /// Returns the first type in list order whose window holds diff, so an earlier type wins
        /// when windows overlap.
        /// </summary>
        internal MonosaccharideType findMonosaccharide(float diff)
        {
            float tolerance = ((DefaultSugarChainFinder)anaConfig.Procedure.SugarChainFinder).Tolerance;

            foreach (MonosaccharideType t in this.anaConfig.MonosaccharideTypeList.Types)
            {

                float diffMin = t.Mz - tolerance;
                float diffMax = t.Mz + tolerance;
                if (diff >= diffMin && diff <= diffMax)
                {
                    return t;
                }
            }
            return null;
        }

        /// <summary>
        /// Same first-match rule as findMonosaccharide, with charge 1 only.
        /// </summary>
        internal AminoAcidType findAminoAcid(float diff)
        {
            float tolerance = ((DefaultSugarChainFinder)anaConfig.Procedure.SugarChainFinder).Tolerance;

            foreach (AminoAcidType t in this.anaConfig.AminoAcidTypeList.Types)
            {

                float diffMin = t.Mz - tolerance;
                float diffMax = t.Mz + tolerance;
                if (diff >= diffMin && diff <= diffMax)
                {
                    return t;
                }
            }
            return null;
        }
    }
}
