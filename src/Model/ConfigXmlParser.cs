/*
 * Turns the start and end events of a configuration XML stream into changes on a shared reader
 * context. StartElement creates a procedure element for usePeakFilter, analysisStartCondition,
 * sugarChainFinder, sugarChainFilter and resultAdoptCondition tags, choosing the class by the name
 * attribute. It registers that element in the context's configuration and marks it as current, so
 * later param and regex children configure it. EndElement clears the current element when the
 * matching tag closes, and a monosaccharideCharge tag is tracked the same way in its own context
 * slot. Subclasses override StartElement for tags of their own file kind and hand the rest back
 * here.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    using System.Text.RegularExpressions;
    using System.Xml;

    /// <summary>
    /// 設定ファイルにおける要素の解析シーケンスのうち、設定ファイルの種類毎に
    /// 共通に必要とされるものを定義する抽象クラスです。
    /// </summary>
    internal abstract class ConfigXmlParser : XmlParserBase
    {
        /// <summary>
        /// 指定された XML の要素読み始めに対して、指定されたコンテキスト
        /// が持つ状態を変化させます。
        /// </summary>
        /// <param name="reader">XMLリーダ</param>
        /// <param name="context">要素解析の過程で使用される情報</param>
        internal virtual void StartElement(XmlTextReader reader, ConfigXmlReaderContext context)
        {
            // Each procedure branch follows the same steps: read the name attribute, map it to a
            // concrete class, make the new instance current in the context and add it to the
            // procedure. A name with no matching class throws UnknownProcedureException, so an
            // unrecognized name stops the whole read rather than being skipped.
            if (reader.LocalName == "usePeakFilter") {
                IUsePeakFilter filter = null;
                string filterName = this.GetAttribute(reader, "name");
                if (filterName == "defaultUsePeakFilter") {
                    filter = new DefaultUsePeakFilter();
                } else {
                    throw new UnknownProcedureException(filterName);
                }
                context.CurrProcedureElement = filter;
                context.Config.Procedure.AddUsePeakFilter(filter);
            } else if (reader.LocalName == "analysisStartCondition") {
                IAnalysisStartCondition cond = null;
                string condName = this.GetAttribute(reader, "name");
                if (condName == "peakCountAnalysisStartCondition") {
                    cond = new PeakCountAnalysisStartCondition();
                } else if (condName == "mzRangeAnalysisStartCondition") {
                    cond = new MzRangeAnalysisStartCondition();
                } else {
                    throw new UnknownProcedureException(condName);
                }
                context.CurrProcedureElement = cond;
                context.Config.Procedure.AddAnalysisStartCondition(cond);
            } else if (reader.LocalName == "sugarChainFinder") {
                ISugarChainFinder finder = null;
                string finderName = this.GetAttribute(reader, "name");
                if (finderName == "defaultSugarChainFinder") {
                    finder = new DefaultSugarChainFinder();
                } else {
                    throw new UnknownProcedureException(finderName);
                }
                context.CurrProcedureElement = finder;
                // Unlike the other procedure kinds, the finder is assigned rather than added, so a
                // second sugarChainFinder tag replaces the first.
                context.Config.Procedure.SugarChainFinder = finder;
            } else if (reader.LocalName == "sugarChainFilter") {
                ISugarChainFilter filter = null;
                string filterName = this.GetAttribute(reader, "name");
                if (filterName == "rejectRegexSugarChainFilter") {
                    filter = new RejectRegexSugarChainFilter();
                } else if (filterName == "minorCountSugarChainFilter") {
                    filter = new MinorCountSugarChainFilter();
                } else {
                    throw new UnknownProcedureException(filterName);
                }
                context.CurrProcedureElement = filter;
                context.Config.Procedure.AddSugarChainFilter(filter);
            } else if (reader.LocalName == "resultAdoptCondition") {
                IResultAdoptCondition cond = null;
                string condName = this.GetAttribute(reader, "name");
                if (condName == "peakCountResultAdoptCondition") {
                    cond = new PeakCountResultAdoptCondition();
                } else if (condName == "mzRangeResultAdoptCondition") {
                    cond = new MzRangeResultAdoptCondition();
                } else if (condName == "majorRatioResultAdoptCondition") {
                    cond = new MajorRatioResultAdoptCondition();
                } else if (condName == "intensityResultAdoptCondition") {
                    cond = new IntensityResultAdoptCondition();
                } else {
                    throw new UnknownProcedureException(condName);
                }
                context.CurrProcedureElement = cond;
                context.Config.Procedure.AddResultAdoptCondition(cond);
            } else if (reader.LocalName == "monosaccharideCharge") {
                // The charge goes into its own context slot, not CurrProcedureElement, so param
                // children reach it only while no procedure element is open.
                MonosaccharideCharge charge = new MonosaccharideCharge();
                context.MonosaccharideCharge = charge;
                context.Config.Procedure.MonosaccharideCharge = charge;
            } else if (reader.LocalName == "resultTop") {
                // int.Parse throws FormatException when the value attribute is not an integer:
                // "10" sets ResultTop to 10, while "ten" ends the read with an exception.
                context.Config.ResultTop = int.Parse(this.GetAttribute(reader, "value"));
            } else if (reader.LocalName == "param") {
                string paramName = this.GetAttribute(reader, "name");
                string paramValue = this.GetAttribute(reader, "value");
                // A param goes to the open procedure element first and to the open charge second;
                // if neither is open, its name and value are dropped with no error.
                if (context.CurrProcedureElement != null) {
                    context.CurrProcedureElement.SetParameter(paramName, paramValue);
                } else if (context.MonosaccharideCharge != null) {
                    context.MonosaccharideCharge.SetParameter(paramName, paramValue);
                }
            } else if (reader.LocalName == "regex") {
                string regex = this.GetAttribute(reader, "value");
                // Regex children only take effect inside a rejectRegexSugarChainFilter. Each value
                // is compiled into a Regex here, so a malformed pattern throws ArgumentException
                // while reading.
                if (context.CurrProcedureElement != null &&
                    context.CurrProcedureElement is RejectRegexSugarChainFilter) {
                    RejectRegexSugarChainFilter filter =
                        (RejectRegexSugarChainFilter)context.CurrProcedureElement;
                    filter.Regexs.Add(new Regex(regex));
                }
            }
        }

        /// <summary>
        /// 指定された XML の要素読み終り時点に対して、指定されたコンテキスト
        /// が持つ状態を変化させます。
        /// </summary>
        /// <param name="reader">XMLリーダ</param>
        /// <param name="context">要素解析の過程で使用される情報</param>
        internal virtual void EndElement(XmlTextReader reader, ConfigXmlReaderContext context)
        {
            // Closing any of the five procedure tags clears the current element so that a
            // following param cannot attach to it. Tags with no branch here, such as list
            // containers, leave the context unchanged.
            if (reader.LocalName == "usePeakFilter") {
                context.CurrProcedureElement = null;
            } else if (reader.LocalName == "analysisStartCondition") {
                context.CurrProcedureElement = null;
            } else if (reader.LocalName == "sugarChainFinder") {
                context.CurrProcedureElement = null;
            } else if (reader.LocalName == "sugarChainFilter") {
                context.CurrProcedureElement = null;
            } else if (reader.LocalName == "resultAdoptCondition") {
                context.CurrProcedureElement = null;
            } else if (reader.LocalName == "monosaccharideCharge") {
                context.MonosaccharideCharge = null;
            }
        }
    }
}
