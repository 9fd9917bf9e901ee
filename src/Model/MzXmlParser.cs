/*
 * Builds the scan tree of an mzXML document from the start and end element calls made by
 * MzXmlReader, writing into the shared MzXmlReaderContext. Instruments are collected by id, and
 * each scan copies ionisation, analyzer and model from its instrument. A scan is linked under an
 * ancestor of lower MS level, found from the still-open scan in the context or, after an end tag
 * has cleared that, from lastScan. This lets both nested and flat layouts attach. State carries
 * across calls, so MzXmlReader creates one parser per file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;


namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MzXmlParser : XmlParserBase
    {
        private Scan                    lastScan;       // 最大のMSレベルのスキャンを保持する. 
                                                        // MSレベルが小さい場合は, 兄弟要素を追加する際に親のスキャンを選別する手間が掛かるので, それを回避するためにlastScanを保持しておく.
        private SortedDictionary<int, MsInstrument> hashMsInst; // key:msInstrumentId, value: MsInstrument

        /// <summary>
        /// The document-wide centroided value from dataProcessing, used for scans that lack their
        /// own.
        /// </summary>
        private string centroided;

        /// <summary>
        /// The instrument filled by msIonisation, msMassAnalyzer and msModel elements; those
        /// elements rely on an msInstrument element having come first.
        /// </summary>
        private MsInstrument currentMsInst;
        private int currentMsInstId;

        internal void StartElement(XmlTextReader reader, MzXmlReaderContext context)
        {
            if (reader.LocalName == "msRun")
            {
                string endTime       = GetAttribute(reader, "endTime", "PT0.0S");
                // Durations are expected as PT<seconds>S. Dropping the first two characters and
                // the last one turns "PT12.5S" into "12.5", and the default "PT0.0S" gives 0.
                context.MsData.EndTime     = float.Parse(endTime.Substring(2, endTime.Length - 3), CultureInfo.InvariantCulture);
            }
            else if (reader.LocalName == "msInstrument")
            {
                if (hashMsInst == null)
                {
                    hashMsInst = new SortedDictionary<int, MsInstrument>();
                }
                currentMsInst = new MsInstrument();
                int msInstrumentId  =  int.Parse(GetAttribute(reader, "msInstrumentID", "0"));
                currentMsInst.Id    = msInstrumentId;
                // Add throws on a repeated msInstrumentID, and an element without the attribute
                // gets id 0.
                hashMsInst.Add(msInstrumentId, currentMsInst);
            }
            else if (reader.LocalName == "msIonisation")
            {
                currentMsInst.MsIonisation = GetAttribute(reader, "value", true);
            }
            else if (reader.LocalName == "msMassAnalyzer")
            {
                currentMsInst.MsMassAnalyzer = GetAttribute(reader, "value", true);
            }
            else if (reader.LocalName == "dataProcessing")
            {
                centroided = GetAttribute(reader, "centroided", "0");
            }
            else if (reader.LocalName == "msModel")
            {
                string category = GetAttribute(reader, "category", true);
                // Only a category equal to msmodel, ignoring case, sets the model.
                if (category.ToLower().Equals("msmodel"))
                {
                    currentMsInst.MsModel = GetAttribute(reader, "value", true);
                }
            }
            else if (reader.LocalName == "scan")
            {
                Scan scan = new Scan();

                currentMsInstId = 0;

                int msLevel  = int.Parse(GetAttribute(reader, "msLevel"));
                
                // With no open scan, an MS1 scan becomes a top-level scan of MsData and a
                // higher-level scan attaches under an ancestor of lastScan. Inside an open scan,
                // the new scan attaches under an ancestor of that scan. If no parent is found, the
                // scan is still filled in but linked nowhere.
                if (context.CurrentScan == null)
                {
                    if (msLevel > 1)
                    {
                        if (lastScan != null)
                        {
                            Scan parentScan = getParentScan(lastScan, msLevel);
                            if (parentScan != null)
                            {
                                parentScan.AddScan(scan);
                            }
                        }
                    }
                    else
                    {
                        context.MsData.AddScan(scan);
                    }
                }
                else
                {
                    Scan parentScan = getParentScan(context.CurrentScan, msLevel);

                    if (parentScan != null)
                    {
                        parentScan.AddScan(scan);
                    }
                }

                // The new scan becomes current before its attributes are read, so later
                // precursorMz and peaks elements write into it.
                context.CurrentScan = scan;
                context.CurrentScan.Num                 = int.Parse(GetAttribute(reader, "num"));
                context.CurrentScan.MsLevel             = int.Parse(GetAttribute(reader, "msLevel"));
                context.CurrentScan.Peaks.Count         = int.Parse(GetAttribute(reader, "peaksCount"));
                context.CurrentScan.Polarity            = GetAttribute(reader, "polarity", true);
                context.CurrentScan.FilterLine          = GetAttribute(reader, "filterLine", true);
                string retentionTimeStr  
                    = GetAttribute(reader, "retentionTime", "PT0.0S");   
                // Same PT<seconds>S trimming as endTime, so "PT3.25S" becomes 3.25.
                retentionTimeStr        = retentionTimeStr.Substring(2, retentionTimeStr.Length - 3);
                context.CurrentScan.RetentionTime       = float.Parse(retentionTimeStr, CultureInfo.InvariantCulture);
                context.CurrentScan.LowMz               = float.Parse(GetAttribute(reader, "lowMz", "0.0"), CultureInfo.InvariantCulture);
                context.CurrentScan.HighMz              = float.Parse(GetAttribute(reader, "highMz", "0.0"), CultureInfo.InvariantCulture);
                context.CurrentScan.BasePeakMz          = float.Parse(GetAttribute(reader, "basePeakMz"), CultureInfo.InvariantCulture);
                context.CurrentScan.BasePeakIntensity   = float.Parse(GetAttribute(reader, "basePeakIntensity"), CultureInfo.InvariantCulture);
                context.CurrentScan.TotIonCurrent       = float.Parse(GetAttribute(reader, "totIonCurrent"), CultureInfo.InvariantCulture);
                context.CurrentScan.ScanType            = GetAttribute(reader, "scanType", true);

                string cent  = GetAttribute(reader, "centroided", true);
                // A non-empty per-scan centroided attribute overrides the dataProcessing value.
                if (cent != null && cent.Length > 0)
                {
                    context.CurrentScan.Centroided  = cent;
                }
                else
                {
                    context.CurrentScan.Centroided  = centroided;
                }

                context.CurrentScan.CollisionEnergy     = float.Parse(GetAttribute(reader, "collisionEnergy", "0.00"), CultureInfo.InvariantCulture);

                // Id 0, which is also the default when the attribute is absent, picks the
                // instrument with the smallest id.
                currentMsInstId = int.Parse(GetAttribute(reader, "msInstrumentID", "0"));
                MsInstrument tempMsInst = getCurrentMsInst(currentMsInstId);
                if (tempMsInst != null)
                {
                    context.CurrentScan.MsIonisation    = tempMsInst.MsIonisation;
                    context.CurrentScan.MsMassAnalyzer  = tempMsInst.MsMassAnalyzer;
                    context.CurrentScan.MsModel         = tempMsInst.MsModel;
                }
            }
            else if (reader.LocalName == "precursorMz")
            {
                context.CurrentScan.ActivationMethod = GetAttribute(reader, "activationMethod", true);
                context.CurrentScan.PrecursorIntensity = float.Parse(GetAttribute(reader, "precursorIntensity"), CultureInfo.InvariantCulture);
                // The precursor m/z is the element's text, read after its attributes.
                context.CurrentScan.PrecursorMz = float.Parse(ReadString(reader), CultureInfo.InvariantCulture);
            }
            else if (reader.LocalName == "peaks")
            {
                context.CurrentScan.Peaks.EncodedValue = ReadString(reader);
            }
        }

        internal void EndElement(XmlTextReader reader, MzXmlReaderContext context)
        {
            if (reader.LocalName == "scan")
            {
                if (context.CurrentScan == null)
                {
                    // A null current scan means this end tag closes an outer scan whose nested
                    // child already cleared CurrentScan, so lastScan steps up to its parent to
                    // stay in line with the open element.
                    lastScan = lastScan == null? null : lastScan.Parent;
                }
                else
                {
                    lastScan = context.CurrentScan;
                }
                // Clearing CurrentScan sends the next sibling scan down the lastScan path in
                // StartElement.
                context.CurrentScan = null;
            }
        }

        /// <summary>
        /// 最後に取得したスキャンからmsLevelを指定して親のスキャンを取得する.
        /// </summary>
        /// <param name="lastScan"></param>
        /// <param name="msLevel"></param>
        /// <returns>1つ上のレベルの親スキャン</returns>
        private Scan getParentScan(Scan lastScan, int msLevel)
        {
            // Walks up from the given scan until one has an MS level below msLevel. For example,
            // starting from an MS2 whose parent is an MS1, a new MS2 gets that MS1, so siblings
            // share a parent. Returns null when no ancestor has a lower level.
            Scan wkScan = lastScan;
            while (true)
            {
                if (wkScan.MsLevel < msLevel)
                {
                    break;
                }
                
                wkScan = wkScan.Parent;

                if (wkScan == null)
                    break;
            }

            return wkScan;
        }

        /// <summary>
        /// Returns null when no instruments were read. Id 0 takes the first key of the
        /// SortedDictionary, which is the lowest id; any other id must exist, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        MsInstrument getCurrentMsInst(int msInstId)
        {
            MsInstrument msInst = null;

            if (hashMsInst != null)
            {
                if (msInstId == 0)
                {
                    foreach(int key in hashMsInst.Keys)
                    {
                        msInst = hashMsInst[key];
                        break;
                    }
                }
                else
                {
                    msInst = hashMsInst[msInstId];
                }
            }

            return msInst;
        }
    }
}
