/*
 * Saves an AnalysisEntry as an indented XML file in the layout that AnalysisEntryParser reads
 * back. The root glyfin element holds an mzXML block with the measured scans. After it comes one
 * analysis element per analysis, holding its graph view settings, its analysisConfig and its
 * per-scan results. Each private writer takes the current depth, writes its element at that depth
 * and passes depth+1 to its children. Fractional numbers use the invariant culture so the parser,
 * which also parses invariantly, reads the same values on any locale.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Graph;

namespace Jp.Go.Renlemex.Glyfin.Model {

	internal class AnalysisEntryWriter : AnalysisConfigWriterBase {

		#region internalメソッド

		/// <summary>
		/// CreateText creates or overwrites the file as UTF-8. The using block closes it even if
		/// writing throws, which can leave a partial file.
		/// </summary>
		internal void Write(AnalysisEntry entry, FileInfo glyFile) {
			using (StreamWriter writer = glyFile.CreateText()) {
				this.WriteXmlDeclaration(writer);
				// The declaration names no encoding, so XML readers assume UTF-8, which is what
				// CreateText writes.
				this.WriteEntry(entry, writer, 0);
			}
		}
        #endregion

		#region プライベートメソッド

		/// <summary>
		/// XML宣言を書き出す
		/// </summary>
		/// <param name="writer">出力先</param>
		private void WriteXmlDeclaration(StreamWriter writer) {
			writer.WriteLine("<?xml version=\"1.0\"?>");
		}

		/// <summary>
		/// 測定データの解析エントリを書き出す
		/// </summary>
		/// <param name="entry">測定データの解析エントリ</param>
		/// <param name="writer">出力先</param>
		private void WriteEntry(AnalysisEntry entry, StreamWriter writer, int depth) {
			this.BeginLine("<glyfin", writer, depth);
			this.WriteAttribute("rawDataName", entry.RawDataName, writer);
			// rawDataName is the only root attribute; the parser reads it back into RawDataName.
			writer.WriteLine(">");
			depth++;
			// mzXML must come before the analyses, because the parser builds each Analysis from
			// the MsData it takes over when mzXML closes.
			this.WriteMsData(entry.MsData, writer, depth);
			// All scans are fetched once here, and every analysis reuses the list to look up its
			// results in scan order.
			List<Scan> scans = entry.MsData.GetAllScans();
			foreach (Analysis analysis in entry.Analysises) {
				this.WriteAnalysis(analysis, scans, writer, depth);
			}
			depth--;
			this.WriteLine("</glyfin>", writer, depth);
		}

		/// <summary>
		/// 測定データの書き出し
		/// </summary>
		/// <param name="msData">測定データ</param>
		/// <param name="writer">出力先</param>
		private void WriteMsData(MsData msData, StreamWriter writer, int depth) {
			// The mzXML block holds a single msRun that contains the scan tree.
			this.WriteLine("<mzXML>", writer, depth);
			depth++;
			this.WriteMsRun(msData, writer, depth);
			depth--;
			this.WriteLine("</mzXML>", writer, depth);
		}

		/// <summary>
		/// MsRunの書き出し
		/// </summary>
		/// <param name="msData">測定データ</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteMsRun(MsData msData, StreamWriter writer, int depth) {
			this.BeginLine("<msRun", writer, depth);
			// Times use the PT…S duration form; an end time of 12.5 seconds becomes PT12.5S.
			this.WriteAttribute("endTime", "PT" + msData.EndTime.ToString(CultureInfo.InvariantCulture) + "S", writer);
			writer.WriteLine(">");
			depth++;
			// Only level 1 scans are written here. Higher-level scans are reached through each
			// scan's Scans children, which WriteScan writes recursively.
			foreach (Scan scan in msData.GetScansByMsLevel(1)) {
				this.WriteScan(scan, writer, depth);
			}
			depth--;
			this.WriteLine("</msRun>", writer, depth);
		}

		/// <summary>
		/// スキャンデータが持つすべてのScan、Peaksの書き出し
		/// </summary>
		/// <param name="scan">書き出し対象</param>
		/// <param name="writer">出力先</param>
		private void WriteScan(Scan scan, StreamWriter writer, int depth) {
			this.BeginLine("<scan", writer, depth);
			// num is the value results refer to through scanNum. peaksCount is taken from the
			// Peaks collection count.
			this.WriteAttribute("num", scan.Num.ToString(), writer);
			this.WriteAttribute("msLevel", scan.MsLevel.ToString(), writer);
			this.WriteAttribute("peaksCount", scan.Peaks.Count.ToString(), writer);
			// polarity is left out when null rather than written empty.
			if (scan.Polarity != null) {
				this.WriteAttribute("polarity", scan.Polarity, writer);
			}
			// A missing filter line is generated and stored back on the scan, so writing changes
			// the scan object.
			if (scan.FilterLine == null) {
				scan.FilterLine = DataSelector.GetFilterLineString(scan);
			}
			this.WriteAttribute("filterLine", scan.FilterLine, writer);
			// Retention time uses the same PT…S form. The m/z and intensity values that follow use
			// the invariant culture.
			this.WriteAttribute("retentionTime", "PT" + scan.RetentionTime.ToString(CultureInfo.InvariantCulture) + "S", writer);
			this.WriteAttribute("lowMz", scan.LowMz.ToString(CultureInfo.InvariantCulture), writer);
			this.WriteAttribute("highMz", scan.HighMz.ToString(CultureInfo.InvariantCulture), writer);
			this.WriteAttribute("basePeakMz", scan.BasePeakMz.ToString(CultureInfo.InvariantCulture), writer);
			this.WriteAttribute("basePeakIntensity", scan.BasePeakIntensity.ToString(CultureInfo.InvariantCulture), writer);
			this.WriteAttribute("totIonCurrent", scan.TotIonCurrent.ToString(CultureInfo.InvariantCulture), writer);
			writer.WriteLine(">");
			// Only scans above MS level 1 get a precursorMz element, placed before the peaks.
			if (scan.MsLevel > 1) {
				depth++;
				this.WritePrecursorMz(scan, writer, depth);
				depth--;
			}
			// Child scans are nested inside their parent's element, after its peaks and one level
			// deeper, mirroring the scan tree.
			depth++;
			this.WritePeaks(scan.Peaks, writer, depth);
			foreach (Scan childScan in scan.Scans) {
				this.WriteScan(childScan, writer, depth);
			}
			depth--;
			this.WriteLine("</scan>", writer, depth);
		}

		/// <summary>
		/// プリカーサーmz値の書き出し
		/// </summary>
		/// <param name="scan">プリカーサー情報を持つスキャン</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WritePrecursorMz(Scan scan, StreamWriter writer, int depth) {
			this.BeginLine("<precursorMz", writer, depth);
			this.WriteAttribute("precursorIntensity", scan.PrecursorIntensity.ToString(CultureInfo.InvariantCulture), writer);
			// The precursor m/z goes in the element text on the same line, and the intensity goes
			// in the attribute.
			writer.Write(">");
			writer.Write(scan.PrecursorMz.ToString(CultureInfo.InvariantCulture));
			writer.WriteLine("</precursorMz>");
		}

		/// <summary>
		/// ピーク情報の書き出し
		/// </summary>
		/// <param name="peaks">ピーク情報</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WritePeaks(Peaks peaks, StreamWriter writer, int depth) {
			this.BeginLine("<peaks>", writer, depth);
			// EncodedValue is written between the tags as it is, without escaping.
			writer.Write(peaks.EncodedValue);
			writer.WriteLine("</peaks>");
		}

		/// <summary>
		/// 解析結果の書き出し
		/// </summary>
		/// <param name="analysis">解析データ</param>
		/// <param name="allScans">測定データのすべてのScan</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteAnalysis(Analysis analysis, List<Scan> allScans, StreamWriter writer, int depth) {
			this.BeginLine("<analysis", writer, depth);
			// A null name is written as an empty attribute, which the parser reads back as an
			// empty string.
			this.WriteAttribute("name", analysis.Name != null ? analysis.Name : "", writer);
			writer.WriteLine(">");
			depth++;

			//"graphViewInfo"の書き出し
			this.WriteGraphViewInfo(analysis.GraphViewInfo, writer, depth);

			//"analysisConfig"の書き出し
			this.WriteAnalysisConfig(analysis.Config, writer, depth);

			//"result"の書き出し
			Result result;
			// The config is written before the results because the parser resolves monosaccharide
			// and amino acid names through it. Results follow the order of allScans. Only results
			// that GetResult returns for a scan number in that list are written.
			foreach (Scan scan in allScans) {
				result = analysis.GetResult(scan.Num);
				if (result != null) {
					this.WriteResult(result, writer, depth);
				}
			}
			depth--;
			this.WriteLine("</analysis>", writer, depth);
		}

		/// <summary>
		/// グラフビュー情報"graphViewInfo"の書き出し
		/// </summary>
		/// <param name="graphViewInfo">グラフビュー情報</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteGraphViewInfo(GraphViewInfo graphViewInfo, StreamWriter writer, int depth) {
			this.BeginLine("<graphViewInfo", writer, depth);
			this.WriteAttribute("height", graphViewInfo.Height.ToString(), writer);
			this.WriteAttribute("width", graphViewInfo.Width.ToString(), writer);
			writer.WriteLine(">");
			depth++;
			// The BPC/TIC settings come before the MS graphs, which the parser appends with
			// AddMsGraph in file order.
			this.WriteBPCTICGraph(graphViewInfo.BpcticGraph, writer, depth);
			foreach (MsGraph msGraph in graphViewInfo.MsGraphs) {
				// Null entries in MsGraphs are skipped.
				if (msGraph != null) {
					this.WriteMsGraph(msGraph, writer, depth);
				}
			}
			depth--;
			this.WriteLine("</graphViewInfo>", writer, depth);
		}

		/// <summary>
		/// BPCTICグラフビュー情報"bpcticGraph"の書き出し
		/// </summary>
		/// <param name="bpcticGraph">BPCTICグラフビュー情報</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteBPCTICGraph(BPCTICGraph bpcticGraph, StreamWriter writer, int depth) {
			this.BeginLine("<bpcticGraph", writer, depth);
			// All five values are integers, and the parser requires each of them.
			this.WriteAttribute("height", bpcticGraph.Height.ToString(), writer);
			this.WriteAttribute("type", bpcticGraph.Type.ToString(), writer);
			this.WriteAttribute("polarity", bpcticGraph.Polarity.ToString(), writer);
			this.WriteAttribute("indexOfMsLevel1", bpcticGraph.IndexOfMsLevel1.ToString(), writer);
			this.WriteAttribute("specifiedMsLevel", bpcticGraph.SpecifiedMsLevel.ToString(), writer);
			writer.WriteLine(">");
			// The element has no content; it is closed on a separate line at the same depth.
			this.WriteLine("</bpcticGraph>", writer, depth);
		}

		/// <summary>
		/// Msグラフビュー情報"MsGraph"の書き出し
		/// </summary>
		/// <param name="msGraph">Msグラフビュー情報</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteMsGraph(MsGraph msGraph, StreamWriter writer, int depth) {
			this.BeginLine("<msGraph", writer, depth);
			this.WriteAttribute("height", msGraph.Height.ToString(), writer);
			this.WriteAttribute("level", msGraph.Level.ToString(), writer);
			writer.WriteLine(">");
			this.WriteLine("</msGraph>", writer, depth);
		}

		/// <summary>
		/// "analysisConfig"の書き出し
		/// </summary>
		/// <param name="config">解析条件</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteAnalysisConfig(AnalysisConfig config, StreamWriter writer, int depth) {
			this.WriteLine("<analysisConfig>", writer, depth);
			depth++;
			// The config holds the type lists whose names later monosaccharide and aminoAcid
			// elements refer to by typeName.
			this.WriteMonosaccharideTypeList(config.MonosaccharideTypeList, writer, depth);
			this.WriteAminoAcidTypeList(config.AminoAcidTypeList, writer, depth);
			this.WriteAnalysisProcedure(config.Procedure, writer, depth);
			this.WriteResultTop(config.ResultTop, writer, depth);
			depth--;
			this.WriteLine("</analysisConfig>", writer, depth);
		}

		/// <summary>
		/// "monosaccharideTypeList"の書き出し
		/// </summary>
		/// <param name="typeList">単糖リスト</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteMonosaccharideTypeList(MonosaccharideTypeList typeList, StreamWriter writer, int depth) {
			this.WriteLine("<monosaccharideTypeList>", writer, depth);
			depth++;
			foreach (MonosaccharideType type in typeList.Types) {
				this.WriteMonosaccharideType(type, writer, depth);
			}
			depth--;
			this.WriteLine("</monosaccharideTypeList>", writer, depth);
		}

		/// <summary>
		/// "monosaccharideType"の書き出し
		/// </summary>
		/// <param name="type">単糖の種類</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteMonosaccharideType(MonosaccharideType type, StreamWriter writer, int depth) {
			this.BeginLine("<monosaccharideType", writer, depth);
			this.WriteAttribute("name", type.Name, writer);
			// mz uses the invariant culture, like every fractional value in the file.
			this.WriteAttribute("mz", type.Mz.ToString(CultureInfo.InvariantCulture), writer);
			// major is always written, as the literal true or false.
			if (type.Major) {
				this.WriteAttribute("major", "true", writer);
			} else {
				this.WriteAttribute("major", "false", writer);
			}
			writer.WriteLine("/>");
		}

		/// <summary>
		/// "aminoAcidTypeList"の書き出し
		/// </summary>
		/// <param name="typeList">アミノ酸リスト</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteAminoAcidTypeList(AminoAcidTypeList typeList, StreamWriter writer, int depth) {
			this.WriteLine("<aminoAcidTypeList>", writer, depth);
			depth++;
			foreach (AminoAcidType type in typeList.Types) {
				this.WriteAminoAcidType(type, writer, depth);
			}
			depth--;
			this.WriteLine("</aminoAcidTypeList>", writer, depth);
		}

		/// <summary>
		/// "aminoAcidType"の書き出し
		/// </summary>
		/// <param name="type">アミノ酸の種類</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteAminoAcidType(AminoAcidType type, StreamWriter writer, int depth) {
			this.BeginLine("<aminoAcidType", writer, depth);
			this.WriteAttribute("name", type.Name, writer);
			this.WriteAttribute("mz", type.Mz.ToString(CultureInfo.InvariantCulture), writer);
			writer.WriteLine("/>");
		}

		/// <summary>
		/// "analysisProcedure"の書き出し
		/// </summary>
		/// <param name="procedure">解析処理手順</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteAnalysisProcedure(AnalysisProcedure procedure, StreamWriter writer, int depth) {
			this.WriteLine("<analysisProcedure>", writer, depth);
			depth++;
			// Procedure elements are written in a fixed order: peak filters, start conditions, the
			// single sugar chain finder, sugar chain filters, adoption conditions, then the
			// monosaccharide charge flags.
			foreach (IUsePeakFilter usePeakFilter in procedure.UsePeakFilters) {
				this.WriteAnalysisProcedureElement("usePeakFilter", usePeakFilter, writer, depth);
			}
			foreach (IAnalysisStartCondition startCondition in procedure.AnalysisStartConditions) {
				this.WriteAnalysisProcedureElement("analysisStartCondition", startCondition, writer, depth);
			}
			//候補を書き出す場合はWriteResultで
			this.WriteAnalysisProcedureElement("sugarChainFinder", procedure.SugarChainFinder, writer, depth);
			foreach (ISugarChainFilter sugarChainFilter in procedure.SugarChainFilters) {
				this.WriteAnalysisProcedureElement("sugarChainFilter", sugarChainFilter, writer, depth);
			}
			foreach (IResultAdoptCondition resultAdoptCondition in procedure.ResultAdoptConditions) {
				this.WriteAnalysisProcedureElement("resultAdoptCondition", resultAdoptCondition, writer, depth);
			}
			this.WriteMonosaccharideCharge(procedure.MonosaccharideCharge, writer, depth);
			depth--;
			this.WriteLine("</analysisProcedure>", writer, depth);
		}

		/// <summary>
		/// "result"の書き出し
		/// </summary>
		/// <param name="result">結果</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteResult(Result result, StreamWriter writer, int depth) {
			this.BeginLine("<result", writer, depth);
			// scanNum is the link the parser uses to find the Scan again with GetScanByNum.
			this.WriteAttribute("scanNum", result.Scan.Num.ToString(), writer);
			// resultTop is left out when it is 0 or less. The parser reads a missing resultTop as
			// 0, so a negative value is saved as 0.
			if (result.ResultTop > 0) {
				this.WriteAttribute("resultTop", result.ResultTop.ToString(), writer);
			}
			writer.WriteLine(">");
			depth++;
			// Children are written in this order: scanGroupInfo, sugar chains, manual additions,
			// then fixes.
			if (result.ScanGroupInfo != null) {
				this.WriteScanGroupInfo(result.ScanGroupInfo, writer, depth);
			}
			foreach (SugarChain chain in result.SugarChains) {
				this.WriteSugarChain(chain, writer, depth);
			}

			//手動で追加した結果を書き出す
			this.WriteManualAdditions(result, writer, depth);

			//確定した結果を書き出す
			foreach (Fix fix in result.Fixs) {
				this.WriteFix(fix, writer, depth);
			}
			depth--;
			this.WriteLine("</result>", writer, depth);
		}

		/// <summary>
		/// "scanGroupInfo"の書き出し
		/// </summary>
		/// <param name="scanGroupInfo">スキャングループ情報</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteScanGroupInfo(ScanGroupInfo scanGroupInfo, StreamWriter writer, int depth) {
			this.BeginLine("<scanGroupInfo", writer, depth);
			// The enum name is written, and the parser matches it back by comparing it with each
			// IdentifiedType name.
			this.WriteAttribute("identifiedType", scanGroupInfo.IdentifiedType.ToString(), writer);
			writer.WriteLine(">");
			this.WriteLine("</scanGroupInfo>", writer, depth);
		}

		/// <summary>
		/// "sugarChain"の書き出し
		/// </summary>
		/// <param name="chain">糖鎖</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteSugarChain(SugarChain chain, StreamWriter writer, int depth) {
			this.BeginLine("<sugarChain", writer, depth);
			this.WriteAttribute("charge", chain.Charge.ToString(CultureInfo.InvariantCulture), writer);
			// Charge and score are floats written invariantly, so 2.5 stays 2.5 rather than 2,5 on
			// locales that use a decimal comma.
			this.WriteAttribute("score", chain.Score.ToString(CultureInfo.InvariantCulture), writer);
			writer.WriteLine(">");
			depth++;
			foreach (Monosaccharide monosaccharide in chain.Monosaccharides) {
				// Sugar chain monosaccharides are written without lineY; the parser defaults it to
				// 0 and does not use it for them.
				this.WriteMonosaccharide(monosaccharide, writer, depth, false);
			}
			depth--;
			this.WriteLine("</sugarChain>", writer, depth);
		}

		/// <summary>
		/// "fix"の書き出し
		/// </summary>
		/// <param name="fix">確定結果</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteFix(Fix fix, StreamWriter writer, int depth) {
			// fix has no attributes. Its children are monosaccharides with lineY, then amino
			// acids, then peak distances.
			this.BeginLine("<fix", writer, depth);
			writer.WriteLine(">");
			depth++;
			foreach (Monosaccharide monosaccharide in fix.Monosaccharides) {
				this.WriteMonosaccharide(monosaccharide, writer, depth, true);
			}
			foreach (AminoAcid aminoAcid in fix.AminoAcids) {
				this.WriteAminoAcid(aminoAcid, writer, depth);
			}
			foreach (PeakDistance peakDistance in fix.PeakDistances) {
				this.WritePeakDistance(peakDistance, writer, depth);
			}
			depth--;
			this.WriteLine("</fix>", writer, depth);
		}

		/// <summary>
		/// "manualAdditions"の書き出し
		/// </summary>
		/// <param name="result">結果</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteManualAdditions(Result result, StreamWriter writer, int depth) {
			// When there is nothing manual to save, the whole manualAdditions element is omitted
			// rather than written empty.
			if (result.ManualAdditions.Count == 0 && result.ManualAminoAcidAdditions.Count == 0 && result.PeakDistances.Count == 0) {
				return;
			}
			this.WriteLine("<manualAdditions>", writer, depth);
			depth++;
			foreach (Monosaccharide monosaccharide in result.ManualAdditions) {
				// Manual monosaccharides keep their lineY, as fix monosaccharides do.
				this.WriteMonosaccharide(monosaccharide, writer, depth, true);
			}
			foreach (AminoAcid aminoAcid in result.ManualAminoAcidAdditions) {
				this.WriteAminoAcid(aminoAcid, writer, depth);
			}
			foreach (PeakDistance peakDistance in result.PeakDistances) {
				this.WritePeakDistance(peakDistance, writer, depth);
			}
			depth--;
			this.WriteLine("</manualAdditions>", writer, depth);

		}

		/// <summary>
		/// "monosaccharide"の書き出し
		/// </summary>
		/// <param name="monosaccharide">"monosaccharide"</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteMonosaccharide(Monosaccharide monosaccharide, StreamWriter writer, int depth, bool writeLineY) {
			this.BeginLine("<monosaccharide", writer, depth);
			// The two peak numbers and the type name identify the link. typeName must match a name
			// in the analysis's monosaccharide type list for the parser to resolve it.
			this.WriteAttribute("srcPeakNum", monosaccharide.SrcPeakNum.ToString(), writer);
			this.WriteAttribute("dstPeakNum", monosaccharide.DstPeakNum.ToString(), writer);
			this.WriteAttribute("typeName", monosaccharide.Type.Name, writer);
			this.WriteAttribute("charge", monosaccharide.Charge.ToString(CultureInfo.InvariantCulture), writer);
			if (writeLineY) {
				//Fix内のMonosaccharideとResult内のManualAdditionsのみwriteLineYをtrueにしている
				this.WriteAttribute("lineY", monosaccharide.LineY.ToString(CultureInfo.InvariantCulture), writer);
			}
			writer.WriteLine("/>");
		}

		/// <summary>
		/// "aminoAcid"の書き出し
		/// </summary>
		/// <param name="aminoAcid">"アミノ酸"</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WriteAminoAcid(AminoAcid aminoAcid, StreamWriter writer, int depth) {
			this.BeginLine("<aminoAcid", writer, depth);
			// typeName is resolved against the amino acid type list when the file is read.
			this.WriteAttribute("srcPeakNum", aminoAcid.SrcPeakNum.ToString(), writer);
			this.WriteAttribute("dstPeakNum", aminoAcid.DstPeakNum.ToString(), writer);
			this.WriteAttribute("typeName", aminoAcid.Type.Name, writer);
			// Amino acids always carry lineY, which the parser requires.
			this.WriteAttribute("lineY", aminoAcid.LineY.ToString(CultureInfo.InvariantCulture), writer);
			writer.WriteLine("/>");
		}

		/// <summary>
		/// "peakDistance"の書き出し
		/// </summary>
		/// <param name="peakDistance">"参照用橋渡し"</param>
		/// <param name="writer">出力先のStreamWriter</param>
		private void WritePeakDistance(PeakDistance peakDistance, StreamWriter writer, int depth) {
			this.BeginLine("<peakDistance", writer, depth);
			// A peak distance stores only its two peak numbers and its line position.
			this.WriteAttribute("srcPeakNum", peakDistance.SrcPeakNum.ToString(), writer);
			this.WriteAttribute("dstPeakNum", peakDistance.DstPeakNum.ToString(), writer);
			// The parser requires lineY for peakDistance as well.
			this.WriteAttribute("lineY", peakDistance.LineY.ToString(CultureInfo.InvariantCulture), writer);
			writer.WriteLine("/>");
		}
		#endregion

	}

}
