
namespace Jp.Go.Renlemex.Glyfin.Control
{
    class MassWolfConverter : MzXMLConverter
    {
        private float cutoff;
        internal float Cuttoff
        {
            get { return cutoff; }
            set { cutoff = value; }
        }
        internal override string execute(string rawDataPath)
        {
            string mzXMLFilePath = "";
            WolfXmls2Xml msd = new WolfXmls2Xml(){
                Cutoff = this.Cuttoff,
                OutputFile = createMzXMLFile(rawDataPath)};
            mzXMLFilePath = msd.execute(rawDataPath);
            return mzXMLFilePath;
        }
    }
}
