/*
 * Serializes an MsData tree as mzXML-style XML into a file. Write opens the file, writes the XML
 * declaration, then descends through mzXML, msRun and scan elements. Only the scans returned by
 * GetScansByMsLevel(1) are taken from MsData. Each scan then writes its own child scans
 * recursively inside its element, after its peaks, so the tree nesting is kept in the XML nesting.
 * Depth is passed down by value and raised around each nested block. Numbers use the invariant
 * culture so the file reads back the same on any locale.
 */
using System;
using System.Linq;
using Jp.Go.Renlemex.Glyfin.Model;
using System.IO;
using System.Globalization;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    class MsDataWriter : XmlWriterBase
    {

        internal void Write(MsData entry, FileInfo glyFile)
        {

            // CreateText creates or overwrites the file as UTF-8. The writer is closed only after
            // the whole tree has been written.
            StreamWriter writer = glyFile.CreateText();

            WriteXmlDeclaration(writer);
            WriteEntry(entry, writer, 0);

            writer.Close();
        }

        private void WriteXmlDeclaration(StreamWriter writer)
        {
            writer.WriteLine("<?xml version=\"1.0\"?>");
        }

        private void WriteEntry(MsData entry, StreamWriter writer, int depth)
        {
            WriteMsData(entry, writer, depth);
        }


        private void WriteMsData(MsData msData, StreamWriter writer, int depth)
        {
            WriteLine("<mzXML>", writer, depth);

            depth++;

            WriteMsRun(msData, writer, depth);

            depth--;

            WriteLine("</mzXML>", writer, depth);
        }


        private void WriteMsRun(MsData msData, StreamWriter writer, int depth)
        {
            BeginLine("<msRun", writer, depth);
            // Times are written as ISO 8601 durations in seconds, so EndTime 12.5 becomes
            // "PT12.5S". The invariant culture keeps the '.' separator where a local culture might
            // write ','.
            WriteAttribute("endTime", "PT" + msData.EndTime.ToString(CultureInfo.InvariantCulture) + "S", writer);
            writer.WriteLine(">");

            // MS1のスキャンを取り出して、書き込む。
            // peakを内包するチェインドスキャンは書き込まない。

            depth++;

            foreach (Scan scan in msData.GetScansByMsLevel(1))
            {
                WriteScan(scan, writer, depth);
            }

            depth--;

            WriteLine("</msRun>", writer, depth);
        }

        private void WriteScan(Scan scan, StreamWriter writer, int depth)
        {
            BeginLine("<scan", writer, depth);
            WriteAttribute("num", "" + scan.Num, writer);
            WriteAttribute("msLevel", "" + scan.MsLevel, writer);
            WriteAttribute("peaksCount", "" + scan.Peaks.Count, writer);
            // Polarity and filterLine are the only optional attributes. When null they are left
            // out entirely rather than written empty.
            if (scan.Polarity != null)
            {
                WriteAttribute("polarity", scan.Polarity, writer);
            }
            if (scan.FilterLine != null)
            {
                WriteAttribute("filterLine", scan.FilterLine, writer);
            }
            WriteAttribute("retentionTime", "PT" + scan.RetentionTime.ToString(CultureInfo.InvariantCulture) + "S", writer);
            WriteAttribute("lowMz", scan.LowMz.ToString(CultureInfo.InvariantCulture), writer);
            WriteAttribute("highMz", scan.HighMz.ToString(CultureInfo.InvariantCulture), writer);
            WriteAttribute("basePeakMz", scan.BasePeakMz.ToString(CultureInfo.InvariantCulture), writer);
            WriteAttribute("basePeakIntensity", scan.BasePeakIntensity.ToString(CultureInfo.InvariantCulture), writer);
            WriteAttribute("totIonCurrent", scan.TotIonCurrent.ToString(CultureInfo.InvariantCulture), writer);
            writer.WriteLine(">");

            // Only MS2 and higher scans carry a precursorMz child. MS1 scans go straight to their
            // peaks.
            if (scan.MsLevel > 1)
            {
                depth++;
                WritePrecursorMz(scan, writer, depth);
                depth--;
            }

            // 必ずpeaksの後にscansが来ること。
            // 対になる開始タグが無い場合は、フォーマットエラー。

            depth++;

            WritePeaks(scan.Peaks, writer, depth);
            foreach (Scan chScan in scan.Scans)
            {
                // Child scans recurse with the already raised depth, so each generation sits one
                // level deeper than its parent.
                WriteScan(chScan, writer, depth);
            }

            depth--;

            WriteLine("</scan>", writer, depth);
        }

        private void WritePrecursorMz(Scan scan, StreamWriter writer, int depth)
        {
            BeginLine("<precursorMz", writer, depth);
            WriteAttribute("precursorIntensity", scan.PrecursorIntensity.ToString(CultureInfo.InvariantCulture), writer);
            // The m/z value is element text written on the same line as its tags with no
            // whitespace, so reading the element's text yields just the number.
            writer.Write(">");
            writer.Write(scan.PrecursorMz.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine("</precursorMz>");
        }

        private void WritePeaks(Peaks peaks, StreamWriter writer, int depth)
        {
            BeginLine("<peaks>", writer, depth);

            // The encoded peak string is copied as is between the tags on one line.
            writer.Write(peaks.EncodedValue);
            writer.WriteLine("</peaks>");
        }
    }
}
