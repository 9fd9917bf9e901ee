/*
 * Base converter that keeps the external tool path and maps a raw data path to an mzXML path in
 * the temp folder; subclasses override execute to produce the file.
 */
using Jp.Go.Renlemex.Glyfin.Model;
using System.IO;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    class MzXMLConverter
    {
        /// <summary>
        /// MzXMLConverterツール.
        /// </summary>
        private string toolPath;

        #region Property

        internal string ToolPath
        {
            get { return toolPath; }
            set { toolPath = value; }
        }

        #endregion Property

        /// <summary>
        /// MzXML変換処理
        /// </summary>
        /// <returns>MzXMLファイル</returns>
        internal virtual string execute(string rawDataPath)
        {
            // The base version runs no tool and only returns the target path.
            return createMzXMLFile(rawDataPath);
        }

        /// <summary>
        /// 一時フォルダ内のMzXMLファイルのパスを取得する.
        /// </summary>
        /// <returns>MzXMLファイル</returns>
        internal string createMzXMLFile(string rawDataPath)
        {
            // For example "run1.RAW" gives the temp folder plus "run1.mzXML", so inputs with the
            // same base name in different folders share one output path.
            return System.IO.Path.GetTempPath() + System.IO.Path.GetFileNameWithoutExtension(rawDataPath) + ".mzXML";
        }
    }
}
