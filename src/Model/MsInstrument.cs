/*
 * Holds the id, ionisation, mass analyzer and model of one mzXML instrument entry.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// mzXMLのmsInstrument要素の情報を保持するクラス
    /// </summary>
    class MsInstrument
    {
        internal int Id { get; set; }
        internal string MsIonisation { get; set; }
        internal string MsMassAnalyzer { get; set; }
        internal string MsModel { get; set; }
    }
}
