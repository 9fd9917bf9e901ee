/*
 * Loads a saved analysis file by streaming it through XmlTextReader. Element start and end events
 * are fed to an AnalysisEntryParser, which fills a fresh reader context.
 */
using System.Xml;
using System.IO;

namespace Jp.Go.Renlemex.Glyfin.Model {
	internal class AnalysisEntryReader {

		#region フィールド

		private AnalysisFacade facade;
        #endregion

		#region friendプロパティ

		internal AnalysisFacade Facade {
			get { return this.facade; }
			set { this.facade = value; }
		}
        #endregion

		#region friendメソッド

		/// <summary>
		/// AnalysisEntryWriterによって書き出されたファイルを解析する
		/// </summary>
		/// <param name="file">解析結果のファイル</param>
		/// <returns>解析結果データ</returns>
		internal AnalysisEntry Read(FileInfo file) {
			AnalysisEntryReaderContext context = new AnalysisEntryReaderContext();
			context.Init();
			// Taken from the facade, so Facade must be set before Read is called.
			context.UserDefaultConfig = this.facade.UserDefaultConfig;
			AnalysisEntryParser parser = new AnalysisEntryParser();
			XmlTextReader reader = null;
			try {
				reader = new XmlTextReader(file.FullName);
				// A DTD in the file makes reading fail, and no external resources are resolved.
				reader.DtdProcessing = DtdProcessing.Prohibit;
				reader.XmlResolver = null;
				while (reader.Read()) {
					if (reader.NodeType == XmlNodeType.Element) {
						parser.StartElement(reader, context);
						// Self-closing elements produce no EndElement node, so their end is
						// signalled here to keep the parser flags balanced.
						if (reader.IsEmptyElement) {
							parser.EndElement(reader, context);
						}
					} else if (reader.NodeType == XmlNodeType.EndElement) {
						parser.EndElement(reader, context);
					}
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
			context.Entry.File = file;
			context.Entry.ClearDirty();
			return context.Entry;
		}
        #endregion

    }

}
