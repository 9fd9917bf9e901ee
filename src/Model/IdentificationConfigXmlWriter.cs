/*
 * Writes an identification configuration as indented XML in the tag layout that
 * IdentificationConfigXmlReader reads back. Write creates or overwrites the file and emits the
 * declaration, then WriteConfig nests the peak filter list, the identification list and the
 * optional identified peak colors inside an identificationConfig root. Every section method writes
 * its opening tag, increments depth for its children and decrements it again before the closing
 * tag, so each close lines up with its open.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// XMLフォーマットの一致化設定を書き込むクラスです。
    /// </summary>
    internal class IdentificationConfigXmlWriter : AnalysisConfigWriterBase
    {
        /// <summary>
        /// 指定されたXMlフォーマットで描かれたファイルに一致化設定情報を書き込みます。
        /// </summary>
        /// <param name="config">一致化設定情報</param>
        /// <param name="file">一致化設定のxmlファイル</param>
        internal void Write(AnalysisConfig config, FileInfo file)
        {
            // FileInfo.CreateText truncates an existing file, so the old contents are lost as soon
            // as writing starts.
            StreamWriter fileAccessor = file.CreateText();

            this.WriteXmlDeclaration(fileAccessor);
            this.WriteConfig(config, fileAccessor, 0);

            fileAccessor.Close();
        }

        /// <summary>
        /// XMLファイルの宣言部分を指定されたストリームへ書き込みます。
        /// </summary>
        /// <param name="writer">データを書き込むストリーム</param>
        private void WriteXmlDeclaration(StreamWriter writer)
        {
            writer.WriteLine("<?xml version=\"1.0\"?>");
        }

        /// <summary>
        /// 指定された一致化設定情報を各ストリームへ書き込みます。
        /// </summary>
        /// <param name="config">一致化設定情報</param>
        /// <param name="writer">データを書き込むストリーム</param>
        /// <param name="depth">xml の深さ</param>
        private void WriteConfig(AnalysisConfig config, StreamWriter writer, int depth)
        {
            this.WriteLine("<identificationConfig>", writer, depth);
            // depth is an int passed by value, so these increments only change the indentation
            // handed to the methods called from here.
            ++depth;

             // ピークフィルタ
            this.WriteUsePeakFilterList(config.Procedure, writer, depth);

            // 一致化条件
            this.WriteIdentificationList(config, writer, depth);

            // 一致化ピーク表示色
            if (config.IdentifiedPeaks != null) {
                this.WriteIdentifiedPeaks(config.IdentifiedPeaks, writer, depth);
            }

            --depth;
            this.WriteLine("</identificationConfig>", writer, depth);
        }

        /// <summary>
        /// 指定されたピークフィルタ群情報を指定されたストリームへ書き込みます。
        /// </summary>
        /// <param name="procedure">一致化手順</param>
        /// <param name="writer">データを書き込むストリーム</param>
        /// <param name="depth">xml の深さ</param>
        private void WriteUsePeakFilterList(AnalysisProcedure procedure, StreamWriter writer, int depth)
        {
            this.WriteLine("<usePeakFilterList>", writer, depth);
            ++depth;

            foreach (IUsePeakFilter filter in procedure.UsePeakFilters) {
                this.WriteAnalysisProcedureElement("usePeakFilter", filter, writer, depth);
            }

            --depth;
            this.WriteLine("</usePeakFilterList>", writer, depth);
        }

        /// <summary>
        /// 指定された一致化条件リストを指定されたストリームへ書き込みます。
        /// </summary>
        /// <param name="config">一致化に関する設定情報</param>
        /// <param name="writer">データを書き込むストリーム</param>
        /// <param name="depth">xml の深さ</param>
        private void WriteIdentificationList(AnalysisConfig config, StreamWriter writer, int depth)
        {
            this.WriteLine("<identificationList>", writer, depth);
            ++depth;

            // All procedure elements share a single identification element in a fixed order: start
            // conditions, the finder, sugar chain filters, result adopt conditions, the
            // monosaccharide charge and the result top count.
            this.WriteLine("<identification>", writer, depth);
            ++depth;

            AnalysisProcedure procedure = config.Procedure;
            foreach (IAnalysisStartCondition cond in procedure.AnalysisStartConditions) {
                this.WriteAnalysisProcedureElement("analysisStartCondition", cond, writer, depth);
            }

            this.WriteAnalysisProcedureElement("sugarChainFinder", procedure.SugarChainFinder, writer, depth);

            foreach (ISugarChainFilter filter in procedure.SugarChainFilters) {
                this.WriteAnalysisProcedureElement("sugarChainFilter", filter, writer, depth);
            }

            foreach (IResultAdoptCondition cond in procedure.ResultAdoptConditions) {
                this.WriteAnalysisProcedureElement("resultAdoptCondition", cond, writer, depth);
            }

            this.WriteMonosaccharideCharge(procedure.MonosaccharideCharge, writer, depth);
            this.WriteResultTop(config.ResultTop, writer, depth);

            --depth;
            this.WriteLine("</identification>", writer, depth);

            --depth;
            this.WriteLine("</identificationList>", writer, depth);
        }

        /// <summary>
        /// 一致化ピーク表示色を指定されたストリームへ書き込みます。
        /// </summary>
        /// <param name="peaks">一致化ピーク表示色</param>
        /// <param name="writer">データを書き込むストリーム</param>
        /// <param name="depth">xml の深さ</param>
        private void WriteIdentifiedPeaks(IdentifiedPeaks peaks, StreamWriter writer, int depth)
        {
            this.WriteLine("<identifiedPeaks>", writer, depth);
            ++depth;

            // These four names match the four type names the parser recognizes, so when the file
            // is read back each color is routed to the same property.
            this.WriteIdentifiedPeaksType("allLevel",     peaks.AllLevelColor,    writer, depth);
            this.WriteIdentifiedPeaksType("continuity",   peaks.ContinuityColor,  writer, depth);
            this.WriteIdentifiedPeaksType("discontinuity", peaks.DiscontinuityColor, writer, depth);
            this.WriteIdentifiedPeaksType("fix", peaks.FixColor, writer, depth);

            --depth;
            this.WriteLine("</identifiedPeaks>", writer, depth);
        }

        /// <summary>
        /// Writes one self-closing type tag with name and color attributes. ColorTranslator.ToHtml
        /// gives a named color or an HTML hex string, which FromHtml turns back into a color on
        /// reading. Because the tag has no end tag, the reader finishes it through IsEmptyElement.
        /// </summary>
        private void WriteIdentifiedPeaksType(string name, Color color, StreamWriter writer, int depth)
        {
            this.BeginLine("<type", writer, depth);
            this.WriteAttribute("name", name, writer);
            this.WriteAttribute("color", ColorTranslator.ToHtml(color), writer);
            writer.WriteLine("/>");
        }
    }
}
