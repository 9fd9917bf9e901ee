/*
 * Holds plot state as plain mutable fields: each property reads or writes one backing field with
 * no checks, so callers decide which values fit together.
 */
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class PlotStatus
    {
        internal const int LEVEL_1 = 1;
        internal const int LEVEL_2 = 2;
        internal const int LEVEL_3 = 3;
        internal const int LEVEL_4 = 4;

        /// <summary>
        /// Set at 100, apart from the numbered levels, so it cannot collide with LEVEL_1 through
        /// LEVEL_4.
        /// </summary>
        internal const int LEVEL_ALL = 100;

        bool isMs;
        bool isTic;
        int msLevel;
        /// <summary>
        /// Explicitly 0, matching the default every other int field here already gets.
        /// </summary>
        int indexOfMsLevel1 = 0;
        int usePolarity;
        int scanNo;

        /// <summary>
        /// scan and peaks stay null until assigned, so readers of Scan or Peaks must allow for
        /// null.
        /// </summary>
        Model.Scan scan;
        List<Peak> peaks;
        int numOfIdentifiedChainedLevel;

        internal int NumOfIdentifiedChainedLevel
        {
            get { return this.numOfIdentifiedChainedLevel; }
            set { this.numOfIdentifiedChainedLevel = value; }
        }
        internal bool IsMs
        {
            get { return this.isMs; }
            set { this.isMs = value; }
        }
        internal bool IsTic
        {
            get { return this.isTic; }
            set { this.isTic = value; }
        }
        internal int MsLevel
        {
            get { return this.msLevel; }
            set { this.msLevel = value; }
        }
        internal int IndexOfMsLevel1
        {
            get { return this.indexOfMsLevel1; }
            set { this.indexOfMsLevel1 = value; }
        }
        internal int UsePolarity
        {
            get { return this.usePolarity; }
            set { this.usePolarity = value; }
        }
        internal int ScanNo
        {
            get { return this.scanNo; }
            set { this.scanNo = value; }
        }
        internal Model.Scan Scan
        {
            get { return this.scan; }
            set { this.scan = value; }
        }
        /// <summary>
        /// Returns the stored list itself, not a copy, so changes through it affect this status.
        /// </summary>
        internal List<Peak> Peaks
        {
            get { return this.peaks; }
            set { this.peaks = value; }
        }
    }
}
