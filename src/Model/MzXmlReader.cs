/*
 * Streams an mzXML file node by node with XmlTextReader and hands element starts and ends to a
 * fresh MzXmlParser and context. It then calls Setup on the resulting MsData and returns it.
 */
using System.Xml;
using System.IO;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MzXmlReader
    {
        internal MsData Read(FileInfo file)
        {
            return Read(file.FullName);
        }

        internal virtual MsData Read(string filePath)
        {
            MzXmlReaderContext context = new MzXmlReaderContext();

            context.Init();

            MzXmlParser parser = new MzXmlParser();

            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(filePath);

                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        parser.StartElement(reader, context);
                        // A self-closing element such as <scan .../> produces no EndElement node,
                        // so the end handler is called here to keep the parser's scan bookkeeping
                        // balanced.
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
                // The reader is closed even when parsing throws; the exception still propagates,
                // and Setup is skipped.
                if (reader != null)
                {
                    reader.Close();
                }
            }

            context.MsData.Setup();

            return context.MsData;
        }
    }
}
