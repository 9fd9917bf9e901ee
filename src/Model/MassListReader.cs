/*
 * Loads monosaccharide types and amino acid types from comma-separated text files, one type per
 * line. Monosaccharide lines need six fields: name, mass, major or minor, and three HTML colours
 * for charges 1, 2 and 3. Amino acid lines need three fields: name, mass and colour.
 */
using System;
using System.Globalization;
using System.IO;
using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MassListReader
    {
        /// <summary>
        /// 単糖データを読み込む
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <returns>型リスト</returns>
        internal MonosaccharideTypeList Read(FileInfo file)
        {
            MonosaccharideTypeList typeList = new MonosaccharideTypeList();
            StreamReader reader = null;
            try
            {
                reader = file.OpenText();
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] args = line.Split(',');
                    // Lines with any other number of fields, such as blank lines or a header with
                    // a different layout, are skipped without error.
                    if (args.Length == 6)
                    {
                        MonosaccharideType type = new MonosaccharideType();
                        type.Name = args[0];
                        // Parsing uses the invariant culture, so the decimal point is always ".";
                        // a malformed number throws and ends the read, and the finally block still
                        // closes the file.
                        type.Mz = float.Parse(args[1], CultureInfo.InvariantCulture);
                        // Only "major", in any letter case, sets Major; any other text makes the
                        // type minor.
                        type.Major = args[2].ToLower() == "major";
                        // Colours are keyed by charge 1, 2 and 3 and use ColorTranslator.FromHtml,
                        // which accepts forms such as "#FF0000" or a colour name.
                        type.Colors[1.0f] = ColorTranslator.FromHtml(args[3]);
                        type.Colors[2.0f] = ColorTranslator.FromHtml(args[4]);
                        type.Colors[3.0f] = ColorTranslator.FromHtml(args[5]);
                        typeList.AddType(type);
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return typeList;
        }

        /// <summary>
        /// アミノ酸データを読み込む
        /// </summary>
        /// <param name="file">ファイル</param>
        /// <returns>アミノ酸リスト</returns>
        internal AminoAcidTypeList ReadAminoAcid(FileInfo file)
        {
            AminoAcidTypeList typeList = new AminoAcidTypeList();
            StreamReader reader = null;
            try
            {
                reader = file.OpenText();
                string line = null;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] args = line.Split(',');
                    // Amino acid lines carry a single colour, with no per-charge colours.
                    if (args.Length == 3)
                    {
                        AminoAcidType type = new AminoAcidType();
                        type.Name = args[0];
                        type.Mz = float.Parse(args[1], CultureInfo.InvariantCulture);
                        type.Color = ColorTranslator.FromHtml(args[2]);
                        typeList.AddType(type);
                    }
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return typeList;
        }
    }
}
