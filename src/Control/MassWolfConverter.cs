
/*
 * Converts by handing the raw data path to a WolfXmls2Xml instance set up with this converter's
 * Cutoff and the temp-folder mzXML path from createMzXMLFile, and returns whatever that call
 * returns.
 */
namespace Jp.Go.Renlemex.Glyfin.Control
{
    class MassWolfConverter : MzXMLConverter
    {
        private float cutoff;
        internal float Cutoff
        {
            get { return cutoff; }
            set { cutoff = value; }
        }
        internal override string execute(string rawDataPath)
        {
            WolfXmls2Xml converter = new WolfXmls2Xml(){
                Cutoff = this.Cutoff,
                OutputFile = createMzXMLFile(rawDataPath)};
            return converter.execute(rawDataPath);
        }
    }
}
