/*
 * Rebuilds an AnalysisEntry from the start and end events of a saved analysis file, keeping its
 * place in an AnalysisEntryReaderContext. Elements inside mzXML go to a nested mzXML parser, and
 * elements inside analysisConfig go to a nested config parser; each nested parser has its own
 * context. All other elements build the entry, its analyses, results, sugar chains, fixes and
 * manual additions directly. EndElement must follow StartElement for every element, empty ones
 * included, because the end handlers hand over the nested results and clear the In... flags. The
 * mzXML block must come before any analysis, and an analysis's config before its results, because
 * later elements read MsData and the config.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Jp.Go.Renlemex.Glyfin.Model {
	/// <summary>
	/// AnalysisEntryWriterによって書き出されたファイルを解析するクラス
	/// </summary>
	internal class AnalysisEntryParser : XmlParserBase {

		#region フィールド

		/// <summary>
		/// The nested parsers and their contexts live for the whole read. Each context is reset
		/// with Init whenever a new mzXML or analysisConfig element opens.
		/// </summary>
		private MzXmlReaderContext mzXmlContext;
		private MzXmlParser mzXmlParser;
		private AnalysisConfigXmlReaderContext configContext;
		private AnalysisConfigXmlParser configParser;
        #endregion

		#region コンストラクタ

		internal AnalysisEntryParser() {
			this.mzXmlContext = new MzXmlReaderContext();
			this.mzXmlParser = new MzXmlParser();
			this.configContext = new AnalysisConfigXmlReaderContext();
			this.configParser = new AnalysisConfigXmlParser();
		}
        #endregion

		#region internalメソッド

		internal void StartElement(XmlTextReader reader, AnalysisEntryReaderContext context) {
			if (reader.LocalName == "mzXML") {
				//mzXMLフィールドの開始
				context.InMzXml = true;
				this.mzXmlContext.Init();
			} else if (reader.LocalName == "analysisConfig") {
				//analysisConfigフィールドの開始
				context.InConfig = true;
				this.configContext.Init();
			}

			// The In... flag is set above before this dispatch, so the opening mzXML or
			// analysisConfig tag is itself forwarded to the nested parser.
			if (context.InMzXml) {
				//mzXMLフィールド
				this.mzXmlParser.StartElement(reader, this.mzXmlContext);
			} else if (context.InConfig) {
				//analysisConfigフィールド
				this.configParser.StartElement(reader, this.configContext);
			} else {
				if (reader.LocalName == "glyfin") {
					context.Entry.RawDataName = this.GetAttribute(reader, "rawDataName");
				} else if (reader.LocalName == "analysis") {
					// This needs the MsData that EndElement stores when mzXML closes. CurrAnalysis
					// then receives the graphViewInfo, config and result elements until the next
					// analysis opens.
					Analysis analysis = new Analysis(context.Entry.MsData);
					analysis.Name = this.GetAttribute(reader, "name");
					context.Entry.AddAnalysis(analysis);
					context.CurrAnalysis = analysis;
				} else if (reader.LocalName == "graphViewInfo") {
					GraphViewInfo graphViewInfo = new GraphViewInfo();
					graphViewInfo.Height = int.Parse(this.GetAttribute(reader, "height"));
					graphViewInfo.Width = int.Parse(this.GetAttribute(reader, "width"));
					context.CurrAnalysis.GraphViewInfo = graphViewInfo;
				} else if (reader.LocalName == "bpcticGraph") {
					BPCTICGraph bpcticGraph = new BPCTICGraph();
					bpcticGraph.Height = int.Parse(this.GetAttribute(reader, "height"));
					bpcticGraph.IndexOfMsLevel1 = int.Parse(this.GetAttribute(reader, "indexOfMsLevel1"));
					bpcticGraph.SpecifiedMsLevel = int.Parse(this.GetAttribute(reader, "specifiedMsLevel"));
					bpcticGraph.Polarity = int.Parse(this.GetAttribute(reader, "polarity"));
					bpcticGraph.Type = int.Parse(this.GetAttribute(reader, "type"));
					context.CurrAnalysis.GraphViewInfo.BpcticGraph = bpcticGraph;
				} else if (reader.LocalName == "msGraph") {
					MsGraph msGraph = new MsGraph();
					msGraph.Level = int.Parse(this.GetAttribute(reader, "level"));
					msGraph.Height = int.Parse(this.GetAttribute(reader, "height"));
					context.CurrAnalysis.GraphViewInfo.AddMsGraph(msGraph);
				} else if (reader.LocalName == "result") {
					Result result = new Result();
					// The scan is looked up by number in MsData. resultTop is optional because the
					// writer omits it when it is 0 or less, and a missing value is read back as 0.
					int scanNum = int.Parse(this.GetAttribute(reader, "scanNum"));
					result.Scan = context.Entry.MsData.GetScanByNum(scanNum);
					if (this.GetAttribute(reader, "resultTop", true) != null) {
						result.ResultTop = int.Parse(this.GetAttribute(reader, "resultTop"));
					} else {
						result.ResultTop = 0;
					}
					context.CurrAnalysis.AddResult(result);
					context.CurrResult = result;
				} else if (reader.LocalName == "scanGroupInfo") {
					ScanGroupInfo scanGroupInfo = new ScanGroupInfo();
					String identifiedType = this.GetAttribute(reader, "identifiedType");
					// The attribute text is compared with each IdentifiedType name. An unknown
					// name leaves whatever value the new ScanGroupInfo starts with.
					if (IdentifiedType.AllLevel.ToString() == identifiedType) {
						scanGroupInfo.IdentifiedType = IdentifiedType.AllLevel;
					} else if (IdentifiedType.Continuity.ToString() == identifiedType) {
						scanGroupInfo.IdentifiedType = IdentifiedType.Continuity;
					} else if (IdentifiedType.Discontinuity.ToString() == identifiedType) {
						scanGroupInfo.IdentifiedType = IdentifiedType.Discontinuity;
					} else if (IdentifiedType.Fix.ToString() == identifiedType) {
						scanGroupInfo.IdentifiedType = IdentifiedType.Fix;
					} else if (IdentifiedType.None.ToString() == identifiedType) {
						scanGroupInfo.IdentifiedType = IdentifiedType.None;
					}
					context.CurrResult.ScanGroupInfo = scanGroupInfo;
				} else if (reader.LocalName == "sugarChain") {
					SugarChain sugarChain = new SugarChain();
					sugarChain.Charge = float.Parse(this.GetAttribute(reader, "charge"), CultureInfo.InvariantCulture);
					sugarChain.Score = float.Parse(this.GetAttribute(reader, "score"), CultureInfo.InvariantCulture);
					context.CurrResult.AddSugarChain(sugarChain);
					context.CurrSugarChain = sugarChain;
				} else if (reader.LocalName == "fix") {
					Fix fix = new Fix();
					context.CurrResult.Fixs.Add(fix);
					context.CurrFix = fix;
					context.InFix = true;
				} else if (reader.LocalName == "monosaccharide") {
					int srcPeakNum = int.Parse(this.GetAttribute(reader, "srcPeakNum"));
					int dstPeakNum = int.Parse(this.GetAttribute(reader, "dstPeakNum"));
					string typeName = this.GetAttribute(reader, "typeName");
					float charge = float.Parse(this.GetAttribute(reader, "charge"), CultureInfo.InvariantCulture);
					// lineY is optional here and defaults to 0, because the writer emits it only
					// for fix and manual-addition monosaccharides. Inside a sugarChain it is
					// parsed but not used.
					float lineY = float.Parse(this.GetAttribute(reader, "lineY", "0"), CultureInfo.InvariantCulture);
					// Type names are resolved against the current analysis's config, which is
					// assigned when its analysisConfig element closes.
					MonosaccharideType monosaccharideType = context.CurrAnalysis.Config.MonosaccharideTypeList.GetTypeByName(typeName);
					// Manual additions are checked before fix here. Outside both, the
					// monosaccharide joins the most recently opened sugarChain.
					if (context.InManualAddition) {
						context.CurrResult.AddMonosaccharide(srcPeakNum, dstPeakNum, monosaccharideType, charge, lineY);
					} else if (context.InFix) {
						Monosaccharide monosaccharide = new Monosaccharide(srcPeakNum, dstPeakNum, monosaccharideType, charge);
						monosaccharide.LineY = lineY;
						context.CurrFix.Monosaccharides.Add(monosaccharide);
					} else {
						context.CurrSugarChain.AddMonosaccharide(new Monosaccharide(srcPeakNum, dstPeakNum, monosaccharideType, charge));
					}
				} else if (reader.LocalName == "aminoAcid") {
					int srcPeakNum = int.Parse(this.GetAttribute(reader, "srcPeakNum"));
					int dstPeakNum = int.Parse(this.GetAttribute(reader, "dstPeakNum"));
					string typeName = this.GetAttribute(reader, "typeName");
					float lineY = float.Parse(this.GetAttribute(reader, "lineY"), CultureInfo.InvariantCulture);
					AminoAcidType aminoAcidType = context.CurrAnalysis.Config.AminoAcidTypeList.GetTypeByName(typeName);
					// Unlike monosaccharide, lineY is required here. An aminoAcid outside both fix
					// and manualAdditions is ignored.
					if (context.InFix) {
						AminoAcid aminoAcid = new AminoAcid(srcPeakNum, dstPeakNum, aminoAcidType);
						aminoAcid.LineY = lineY;
						context.CurrFix.AminoAcids.Add(aminoAcid);
					} else if (context.InManualAddition) {
						context.CurrResult.AddAminoAcid(srcPeakNum, dstPeakNum, aminoAcidType, lineY);
					}
				} else if (reader.LocalName == "peakDistance") {
					int srcPeakNum = int.Parse(this.GetAttribute(reader, "srcPeakNum"));
					int dstPeakNum = int.Parse(this.GetAttribute(reader, "dstPeakNum"));
					float lineY = float.Parse(this.GetAttribute(reader, "lineY"), CultureInfo.InvariantCulture);
					if (context.InFix) {
						PeakDistance peakDistance = new PeakDistance(srcPeakNum, dstPeakNum);
						peakDistance.LineY = lineY;
						context.CurrFix.PeakDistances.Add(peakDistance);
					} else if (context.InManualAddition) {
						context.CurrResult.AddPeakDistance(srcPeakNum, dstPeakNum, lineY);
					}
				} else if (reader.LocalName == "manualAdditions") {
					context.InManualAddition = true;
				}
			}
		}

		/// <summary>
		/// The nested parser sees the closing tag first. Only after that, when the tag is mzXML, is
		/// Setup called on the parsed MsData, which then becomes the entry's MsData.
		/// </summary>
		internal void EndElement(XmlTextReader reader, AnalysisEntryReaderContext context) {
			if (context.InMzXml) {
				//mzXMLフィールド
				this.mzXmlParser.EndElement(reader, this.mzXmlContext);
				if (reader.LocalName == "mzXML") {
					mzXmlContext.MsData.Setup();
					context.Entry.MsData = this.mzXmlContext.MsData;
					context.InMzXml = false;
				}
			} else if (context.InConfig) {
				//analysisConfigフィールド
				this.configParser.EndElement(reader, this.configContext);
				if (reader.LocalName == "analysisConfig") {
					// Assigns the parsed config to the current analysis and leaves config mode, so
					// the following elements are handled by the entry branches again.
					context.CurrAnalysis.Config = this.configContext.Config;
					context.InConfig = false;
				}
			} else {
				// Closing manualAdditions or fix restores the default routing of monosaccharide,
				// aminoAcid and peakDistance elements.
				if (reader.LocalName == "manualAdditions") {
					context.InManualAddition = false;
				} else if (reader.LocalName == "fix") {
					context.InFix = false;
				}
			}
		}
        #endregion
	}

}
