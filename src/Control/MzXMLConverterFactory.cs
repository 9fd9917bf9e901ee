/*
 * Picks a converter for a raw data path from the ConvertTools list. A directory is handled by the
 * entry named massWolf, and a file by the entry whose FileType matches its extension. The chosen
 * entry's name then selects the converter class, and that converter receives the entry's Path. The
 * cutoff held here is copied onto a MassWolfConverter when one is made. ConvertTools must be set
 * before create is called.
 */
using System.Collections.Generic;
using System.IO;
namespace Jp.Go.Renlemex.Glyfin.Control
{
    class MzXMLConverterFactory
    {
        #region 変更不可定数
        //**********************************
        //* 変更不可定数
        //**********************************

        /// <summary>
        /// ReAdwの名前.
        /// </summary>
        internal const string READW = "ReAdw";
        internal const string EXT_READW = ".RAW";
        internal const string MASSWOLF = "massWolf";
        internal const string MZWIFF = "mzWiff";
        internal const string EXT_MZWIFF = ".wiff";
        #endregion
        #region プロパティ
        /// <summary>
        /// MzXML変換ツール群.
        /// </summary>
        internal List<ConvertTool> ConvertTools
        {
            get { return converterTools; }
            set { converterTools = value; }
        }

       /// <summary>
       /// massWolfoutputのcutoff
       /// </summary>
       internal float MassWolfCutoff
        {
            get { return massWolfCutoff; }
            set { massWolfCutoff = value; }
        }
        #endregion

        private float massWolfCutoff;

        /// <summary>
        /// MzXML変換ツール群.
        /// </summary>
        private List<ConvertTool> converterTools;

        /// <summary>
        /// MzXMLConverterの作成.
        /// </summary>
        /// <param name="rawDataPath">質量分析データのパス</param>
        /// <returns>MzXMLConverter</returns>
        internal MzXMLConverter create(string rawDataPath)
        {
            ConvertTool convertTool = null;

            // A directory can only be matched by the massWolf entry. This name compare is
            // case-sensitive, unlike the later ones, and when several entries match, the last one
            // wins.
            if (Directory.Exists(rawDataPath))
            {
                foreach (ConvertTool tool in this.ConvertTools)
                {
                    if(string.Compare( MASSWOLF, tool.Name) == 0){
                        convertTool = tool;
                    }                 
                }
            }
            else{
                string wk_extName = System.IO.Path.GetExtension(rawDataPath);
                foreach (ConvertTool tool in this.ConvertTools)
                {
                    // File inputs skip the massWolf entry. The extension compare ignores case, so
                    // FileType "RAW" matches "sample.raw" (".RAW" against ".raw"), and the last
                    // matching entry wins.
                    if(string.Compare( MASSWOLF, tool.Name, true) != 0){
                       if(string.Compare("." + tool.FileType, wk_extName, true) == 0){
                            convertTool = tool;
                        }
                    }
                }
            }

            MzXMLConverter converter = null;
            
            // When no entry matched, the method returns null.
            if (convertTool != null)
            {
                // Name checks here ignore case, so "readw" selects ReAdWConverter just as "ReAdw"
                // does.
                if (string.Compare( READW, convertTool.Name, true) == 0)
                {
                    converter =  new ReAdWConverter();
                }
                else if(string.Compare( MASSWOLF, convertTool.Name, true) == 0)
                {
                    converter = new MassWolfConverter();
                    ((MassWolfConverter)converter).Cutoff = this.MassWolfCutoff;
                }else if(string.Compare( MZWIFF, convertTool.Name, true) == 0){
                    converter =  new MzWiffConverter();
                }
                converter.ToolPath = convertTool.Path;
            }
            return converter;
        }
    }
}
