/*
 * A plain holder whose public properties read and write private fields directly, with no checks,
 * events or conversion, so any value set is returned unchanged.
 */
using System;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Graph;

namespace Jp.Go.Renlemex.Glyfin.Control {
    class SelectMSPanelGroupStatus {
        /// <summary>
        /// All four ranges start null until a caller assigns them, so code reading XR, YR, XU or YU
        /// before that must handle null.
        /// </summary>
        private Range xr = null, yr = null;
        private Range xu = null, yu = null;
        private int lvl;
        private int height;
        /// <summary>
        /// Stored exactly as given; nothing here keeps it within a 0 to 100 percentage.
        /// </summary>
        private double distsize;
        private bool minstatus;
        public Range XR {
            get { return xr; }
            set { xr = value; }
        }
        public Range YR {
            get { return yr; }
            set { yr = value; }
        }
        public Range XU {
            get { return xu; }
            set { xu = value; }
        }
        public Range YU {
            get { return yu; }
            set { yu = value; }
        }
        public int IntensityLevel {
            get { return lvl; }
            set { lvl = value; }
        }
        public int Height {
            get { return height; }
            set { height = value; }
        }
        public double PercentSplitDistance {
            get { return distsize; }
            set { distsize = value; }
        }
        public bool IsMinimized {
            get { return minstatus; }
            set { minstatus = value; }
        }
    }
}
