/*
 * Carries the MsData being built and the currently open scan between parser calls; Init must run
 * first, because MsData is otherwise null.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MzXmlReaderContext
    {
        private MsData msData;
        private Scan currentScan;


        internal MsData MsData
        {
            get { return msData; }
        }

        internal Scan CurrentScan
        {
            get { return currentScan; }
            set { currentScan = value; }
        }

        internal void Init()
        {
            msData      = new MsData();
            currentScan = null;
        }
    }
}
