/*
 * Reads an identification configuration file node by node with XmlTextReader. Each element start
 * and end is passed to an IdentificationConfigXmlParser, which fills a freshly initialized
 * context, and the configuration held by that context is returned.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// 一致化設定を XML から読み込むクラスです。
    /// </summary>
    internal class IdentificationConfigXmlReader
    {
        /// <summary>
        /// 指定された XML ファイルから一致化設定を読み込み、読み込んだ内容を含む
        /// <see cref="AnalysisConfig"/> のインスタンスを返します。
        /// </summary>
        /// <param name="file">XMLファイル</param>
        /// <returns><see cref="AnalysisConfig"/> のインスタンス</returns>
        internal AnalysisConfig Read(FileInfo file)
        {
            IdentificationConfigXmlReaderContext context = new IdentificationConfigXmlReaderContext();
            // Init must come before parsing, because it creates the configuration and its
            // IdentifiedPeaks, which the parser writes into.
            context.Init();

            IdentificationConfigXmlParser parser = new IdentificationConfigXmlParser();

            XmlTextReader reader = null;
            try {
                reader = new XmlTextReader(file.FullName);
                while (reader.Read()) {
                    if (reader.NodeType == XmlNodeType.Element) {
                        parser.StartElement(reader, context);
                        if (reader.IsEmptyElement) {
                            // 空要素には終了タグが無いため、
                            // IsEmptyElement を使用して終了処理を行う
                            parser.EndElement(reader, context);
                        }
                    } else if (reader.NodeType == XmlNodeType.EndElement) {
                        parser.EndElement(reader, context);
                    }
                }
            } finally {
                // The reader is closed in finally so the file is released even when parsing
                // throws, for example on an unknown procedure name.
                if (reader != null) {
                    reader.Close();
                }
            }

            return context.Config;
        }
    }
}
