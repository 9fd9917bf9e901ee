/*
 * Sets up a context for reading analysis settings by giving its Config empty monosaccharide and
 * amino acid type lists after the base initialisation.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AnalysisConfigXmlReaderContext : ConfigXmlReaderContext
    {
        /// <summary>
        /// 初期化
        /// </summary>
        internal override void Init()
        {
            base.Init();
            this.Config.MonosaccharideTypeList = new MonosaccharideTypeList();
            this.Config.AminoAcidTypeList = new AminoAcidTypeList();
        }
    }
}
