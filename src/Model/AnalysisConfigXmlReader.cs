/*
 * Reads an analysis configuration from an XML file by streaming its nodes and passing each start
 * and end element, with the reader, to AnalysisConfigXmlParser, which builds the result in a
 * shared context object. The context is initialised before parsing, and its Config is returned
 * once the whole file has been read.
 */
using System.Xml;
using System.IO;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AnalysisConfigXmlReader
    {
        /// <summary>
        /// 解析の設定を読み込む
        /// </summary>
        /// <param name="file">XMLファイル</param>
        /// <returns>解析の設定</returns>
        internal AnalysisConfig Read(FileInfo file)
        {
            AnalysisConfigXmlReaderContext context = new AnalysisConfigXmlReaderContext();
            context.Init();
            AnalysisConfigXmlParser parser = new AnalysisConfigXmlParser();
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(file.FullName);
                // Setting XmlResolver to null stops the reader from fetching external resources
                // such as DTDs or external entities.
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            parser.StartElement(reader, context);
                            // A self-closing element such as <a/> produces no EndElement node, so
                            // EndElement is called here to keep the parser's start and end calls
                            // paired.
                            if (reader.IsEmptyElement)
                            {
                                parser.EndElement(reader, context);
                            }
                            break;
                        case XmlNodeType.EndElement:
                            parser.EndElement(reader, context);
                            break;
                    }
                }
            }
            finally
            {
                // The file is closed even when parsing throws; the exception still passes to the
                // caller.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return context.Config;
        }
    }
}
