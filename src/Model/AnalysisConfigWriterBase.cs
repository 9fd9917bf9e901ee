/*
 * Adds element writers for analysis-config output on top of the indented XML helpers: named
 * procedure elements with their parameters or regex patterns, the monosaccharide charge flags, a
 * resultTop value, and self-closing param and regex lines. Each method takes the StreamWriter and
 * the depth of its own element. It writes that element at that depth and nests children one level
 * deeper, so callers never adjust depth for the children.
 */
using System;
using System.IO;
using Jp.Go.Renlemex.Glyfin.Graph;
using System.Text.RegularExpressions;

namespace Jp.Go.Renlemex.Glyfin.Model {
	/// <summary>
	/// 糖鎖解析条件オブジェクト用の、XMLファイルに書き出すための基底クラス
	/// </summary>
	internal abstract class AnalysisConfigWriterBase : XmlWriterBase {

		#region コンストラクタ

		protected AnalysisConfigWriterBase() {
		}
        #endregion

		#region protectedメソッド

		protected void WriteAnalysisProcedureElement(string tagName, IAnalysisProcedureElement element, StreamWriter writer, int depth) {
			this.BeginLine("<" + tagName, writer, depth);
			this.WriteAttribute("name", element.Name, writer);
			
			writer.WriteLine(">");
			depth++;
			// Regex filters are saved as their pattern strings, since Regex.ToString returns the
			// pattern. Each pattern gets its own regex element instead of the name/value params
			// used by every other element.
			if (element is RejectRegexSugarChainFilter) {
				RejectRegexSugarChainFilter filter = (RejectRegexSugarChainFilter)element;
				foreach (Regex regex in filter.Regexs) {
					this.WriteRegex(regex.ToString(), writer, depth);
				}
			} else {
				foreach (string name in element.GetParameterNames()) {
					string value = element.GetValue(name);
					this.WriteParam(name, value, writer, depth);
				}
			}
			depth--;
			this.WriteLine("</" + tagName + ">", writer, depth);
		}

		protected void WriteMonosaccharideCharge(MonosaccharideCharge monosaccharideCharge, StreamWriter writer, int depth) {
			this.WriteLine("<monosaccharideCharge>", writer, depth);
			depth++;
			// Flags is indexed by float charge keys. Only charges 1, 2 and 3 are written, as
			// params named 1+, 2+ and 3+.
			this.WriteParam("1+", monosaccharideCharge.Flags[1f].ToString(), writer, depth);
			this.WriteParam("2+", monosaccharideCharge.Flags[2f].ToString(), writer, depth);
			this.WriteParam("3+", monosaccharideCharge.Flags[3f].ToString(), writer, depth);
			depth--;
			this.WriteLine("</monosaccharideCharge>", writer, depth);
		}

		protected void WriteResultTop(int resultTop, StreamWriter writer, int depth) {
			this.BeginLine("<resultTop", writer, depth);
			this.WriteAttribute("value", resultTop.ToString(), writer);
			writer.WriteLine("/>");
		}

		protected void WriteParam(string name, string value, StreamWriter writer, int depth) {
			this.BeginLine("<param", writer, depth);
			this.WriteAttribute("name", name, writer);
			this.WriteAttribute("value", value, writer);
			writer.WriteLine("/>");
		}

		protected void WriteRegex(string value, StreamWriter writer, int depth) {
			this.BeginLine("<regex", writer, depth);
			this.WriteAttribute("value", value, writer);
			writer.WriteLine("/>");
		}
		#endregion
	}

}
