/*
 * Turns the start and end events of an mzXML stream into an MsData scan tree, keeping the scan
 * being filled in the shared reader context. A scan start creates a Scan, attaches it to the
 * current scan (or to MsData when there is none) and makes it current. The precursorMz and peaks
 * elements fill that current scan, and a scan end steps back to its Parent. Both methods must be
 * fed in document order, with each scan start matched by an end.
 */
using System;
using System.Globalization;
using Jp.Go.Renlemex.Glyfin.Model;
using System.Xml;


namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    ///  WolffMzXmlパーサークラス
    /// </summary>
    class WolfMzXmlParser : XmlParserBase
    {
        internal void StartElement(XmlTextReader reader, MzXmlReaderContext context) { 

            if (reader.LocalName == "msRun")
            {
                // beginProcessDataFile
                context.MsData.EndTime = 0;
            }
            else if (reader.LocalName == "scan")
            {
                // beginProcessSpec

                Scan newScan = new Scan();

                if (context.CurrentScan == null)
                {
                    context.MsData.AddScan(newScan);
                }
                else
                {
                    context.CurrentScan.AddScan(newScan);
                }

                context.CurrentScan = newScan;

                // Numeric attributes go through Int32.Parse and float.Parse with the invariant
                // culture, so a malformed value throws and stops the read.
                context.CurrentScan.Num = Int32.Parse(GetAttribute(reader, "num"));
                context.CurrentScan.MsLevel = Int32.Parse(GetAttribute(reader, "msLevel"));
                context.CurrentScan.Peaks.Count = Int32.Parse(GetAttribute(reader, "peaksCount"));
                // Only these two get the extra true argument; they are the attributes the writer
                // omits when null.
                context.CurrentScan.Polarity = GetAttribute(reader, "polarity", true);
                context.CurrentScan.FilterLine = GetAttribute(reader, "filterLine", true);
                context.CurrentScan.RetentionTime = 0;
                context.CurrentScan.LowMz = float.Parse(GetAttribute(reader, "lowMz"), CultureInfo.InvariantCulture);
                context.CurrentScan.HighMz = float.Parse(GetAttribute(reader, "highMz"), CultureInfo.InvariantCulture);
                context.CurrentScan.BasePeakMz = float.Parse(GetAttribute(reader, "basePeakMz"), CultureInfo.InvariantCulture);
                context.CurrentScan.BasePeakIntensity = float.Parse(GetAttribute(reader, "basePeakIntensity"), CultureInfo.InvariantCulture);
                context.CurrentScan.TotIonCurrent = float.Parse(GetAttribute(reader, "totIonCurrent"), CultureInfo.InvariantCulture);
            }
            else if (reader.LocalName == "precursorMz")
            {
                context.CurrentScan.PrecursorIntensity = float.Parse(GetAttribute(reader, "precursorIntensity"), CultureInfo.InvariantCulture);
                // ReadString takes the element's text content, which here is the precursor m/z
                // written as text.
                context.CurrentScan.PrecursorMz = float.Parse(ReadString(reader), CultureInfo.InvariantCulture);
            }
            else if (reader.LocalName == "peaks")
            {
                context.CurrentScan.Peaks.EncodedValue = ReadString(reader);
            }

            return;
        }

        internal void EndElement(XmlTextReader reader, MzXmlReaderContext context)
        {
            // Stepping back to Parent lets a following sibling scan attach at the right level.
            // Without it, every later scan would nest under the previous one.
            if (reader.LocalName == "scan")
            {
                // endProcessSpec
                context.CurrentScan = context.CurrentScan.Parent;
            }
        }
    }
}
