/*
 * Saves monosaccharide and amino acid type lists in the same comma-separated layouts that
 * MassListReader reads, one type per line in list order, so a saved list can be loaded back.
 */
using System.Globalization;
using System.IO;
using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MassListWriter
    {
        /// <summary>
        /// 単糖データを書き込む
        /// </summary>
        /// <param name="typeList">型リスト</param>
        /// <param name="file">ファイル</param>
        internal void Write(MonosaccharideTypeList typeList, FileInfo file)
        {
            // CreateText replaces any existing file, and the using block closes it even when a
            // write fails.
            using (StreamWriter writer = file.CreateText())
            {
                // 順に記録していく
                foreach (MonosaccharideType type in typeList.Types)
                {
                    writer.Write(type.Name);
                    // The invariant culture keeps "." as the decimal point, matching the reader's
                    // parsing.
                    writer.Write("," + type.Mz.ToString(CultureInfo.InvariantCulture));
                    // Written as "major" or "minor", which the reader turns back into the Major
                    // flag.
                    if (type.Major)
                    {
                        writer.Write(",major");
                    }
                    else
                    {
                        writer.Write(",minor");
                    }
                    // Colours are written in charge order 1, 2, 3, the order the reader assigns
                    // them.
                    writer.Write("," + ColorTranslator.ToHtml(type.Colors[1.0f]));
                    writer.Write("," + ColorTranslator.ToHtml(type.Colors[2.0f]));
                    writer.Write("," + ColorTranslator.ToHtml(type.Colors[3.0f]));
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// アミノ酸データを書き込む
        /// </summary>
        /// <param name="typeList">型リスト</param>
        /// <param name="file">ファイル</param>
        internal void WriteAminoAcid(AminoAcidTypeList typeList, FileInfo file)
        {
            using (StreamWriter writer = file.CreateText())
            {
                // 順に記録していく
                foreach (AminoAcidType type in typeList.Types)
                {
                    writer.Write(type.Name);
                    writer.Write("," + type.Mz.ToString(CultureInfo.InvariantCulture));
                    // One colour per amino acid, giving the three fields the reader expects.
                    writer.Write("," + ColorTranslator.ToHtml(type.Color));
                    writer.WriteLine();
                }
            }
        }
    }
}
