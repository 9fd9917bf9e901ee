/*
 * Reads an mzXML file into MsData by streaming it with XmlTextReader. Each element start and end
 * is handed to WolfMzXmlParser, which builds the scan tree in a fresh context.
 */
using System.Xml;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    ///  WolffMzXmlReader読み込みクラス
    /// </summary>
    class WolffMzXmlReader : MzXmlReader
    {
        internal override MsData Read(string filePath)
        {
            MzXmlReaderContext context = new MzXmlReaderContext();
            context.Init();

            WolfMzXmlParser parser = new WolfMzXmlParser();
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(filePath);
                // A null resolver stops the reader from fetching external resources, such as DTDs,
                // that the file names.
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        parser.StartElement(reader, context);

                        // A self-closing element such as <scan .../> produces no EndElement node,
                        // so its end is raised here to keep the current scan unwinding.
                        if (reader.IsEmptyElement)
                        {
                            parser.EndElement(reader, context);
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        parser.EndElement(reader, context);
                    }
                }
            }
            finally
            {
                // The reader is closed even when a parse error propagates out.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            return context.MsData;
        }
    }
}
