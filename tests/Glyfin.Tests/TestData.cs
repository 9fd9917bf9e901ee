using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Tests
{
    /// <summary>
    /// Writes a small mzXML file for the analysis tests.
    /// </summary>
    internal static class TestData
    {
        internal const float Hex = 162.0528f;
        internal const float HexNAc = 203.0794f;

        /// <summary>
        /// Three MS1 scans with nested MS2 scans:
        /// scan 1 holds scan 2 (a 1+ ladder Hex, HexNAc, Hex, Hex from m/z 500, span 689) and
        /// scan 3 (a 2+ ladder of three Hex/HexNAc pairs from m/z 400, span 548);
        /// scan 4 holds scan 5 (four peaks that are no residue apart);
        /// scan 6 holds scan 7 (a 2+ ladder Hex, HexNAc, Hex, HexNAc that spans only 365).
        /// </summary>
        internal static FileInfo WriteMzXml(DirectoryInfo dir)
        {
            StringBuilder x = new StringBuilder();
            x.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<mzXML>\n<msRun scanCount=\"7\" endTime=\"PT210S\">\n");
            OpenScan(x, 1, 1, new float[] { 800f, 1200f });
            OpenScan(x, 2, 2, Ladder(500f, 1f, Hex, HexNAc, Hex, Hex));
            x.Append("</scan>\n");
            OpenScan(x, 3, 2, Ladder(400f, 2f, Hex, HexNAc, Hex, HexNAc, Hex, HexNAc));
            x.Append("</scan>\n</scan>\n");
            OpenScan(x, 4, 1, new float[] { 800f, 1200f });
            OpenScan(x, 5, 2, new float[] { 300f, 457.3f, 688.9f, 911.4f });
            x.Append("</scan>\n</scan>\n");
            OpenScan(x, 6, 1, new float[] { 800f, 1200f });
            OpenScan(x, 7, 2, Ladder(400f, 2f, Hex, HexNAc, Hex, HexNAc));
            x.Append("</scan>\n</scan>\n</msRun>\n</mzXML>\n");

            FileInfo file = new FileInfo(Path.Combine(dir.FullName, "sample.mzXML"));
            File.WriteAllText(file.FullName, x.ToString());
            return file;
        }

        /// <summary>
        /// Starts a timer on this thread that closes each message box that comes up and hands on its
        /// text (Mono's message box keeps it in the field msgbox_text).
        /// </summary>
        internal static Timer CloseMessageBoxes(Action<string> shown)
        {
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance
                        | System.Reflection.BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            return timer;
        }

        private static float[] Ladder(float start, float charge, params float[] residues)
        {
            float[] mz = new float[residues.Length + 1];
            mz[0] = start;
            for (int i = 0; i < residues.Length; i++)
            {
                mz[i + 1] = mz[i] + residues[i] / charge;
            }
            return mz;
        }

        private static void OpenScan(StringBuilder x, int num, int msLevel, float[] mz)
        {
            float[] intensity = new float[mz.Length];
            float tic = 0f;
            for (int i = 0; i < mz.Length; i++)
            {
                intensity[i] = 1000f - 100f * (i % 5);
                tic += intensity[i];
            }
            x.AppendFormat(CultureInfo.InvariantCulture,
                "<scan num=\"{0}\" msLevel=\"{1}\" peaksCount=\"{2}\" polarity=\"+\" retentionTime=\"PT{3}S\""
                + " basePeakMz=\"{4:R}\" basePeakIntensity=\"1000\" totIonCurrent=\"{5:R}\">\n",
                num, msLevel, mz.Length, num * 30, mz[0], tic);
            if (msLevel > 1)
            {
                x.AppendFormat(CultureInfo.InvariantCulture,
                    "<precursorMz precursorIntensity=\"5000\">{0:R}</precursorMz>\n", mz[mz.Length - 1] + 18.0106f);
            }
            x.Append("<peaks precision=\"32\" byteOrder=\"network\" pairOrder=\"m/z-int\">");
            x.Append(Encode(mz, intensity)).Append("</peaks>\n");
        }

        /// <summary>
        /// Base64 of big-endian 32-bit floats, m/z and intensity interleaved.
        /// </summary>
        private static string Encode(float[] mz, float[] intensity)
        {
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < mz.Length; i++)
            {
                foreach (float value in new float[] { mz[i], intensity[i] })
                {
                    byte[] b = BitConverter.GetBytes(value);
                    if (BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(b);
                    }
                    bytes.AddRange(b);
                }
            }
            return Convert.ToBase64String(bytes.ToArray());
        }
    }
}
