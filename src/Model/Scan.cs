/*
 * Models one scan as a node in a tree. Acquisition settings and summary values are plain settable
 * properties. The peak list is created once and cannot be replaced, and child scans hang off a
 * list. AddScan links a child both ways so that GetGroupRoot can climb back up, while assigning
 * Scans directly sets no parents. CollectAll and Print walk the tree depth-first, visiting the
 * parent before its children.
 */
using System;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model {
    class Scan : ICloneable {
        private int num; // Scan計測順
        internal int Num {
            get { return num; }
            set { num = value; }
        }

        private int msLevel;
        internal int MsLevel {
            get { return msLevel; }
            set { msLevel = value; }
        }

        private String polarity;
        internal String Polarity {
            get { return polarity; }
            set { polarity = value; }
        }

        private String filterLine;
        internal String FilterLine {
            get { return filterLine; }
            set { filterLine = value; }
        }

        private String scanType;
        internal String ScanType {
            get { return scanType; }
            set { scanType = value; }
        }

        private String activationMethod;
        internal String ActivationMethod {
            get { return activationMethod; }
            set { activationMethod = value; }
        }

        private float collisionEnergy;
        internal float CollisionEnergy {
            get { return collisionEnergy; }
            set { collisionEnergy = value; }
        }

        private String msIonisation;
        internal String MsIonisation {
            get { return msIonisation; }
            set { msIonisation = value; }
        }

        private String msMassAnalyzer;
        internal String MsMassAnalyzer {
            get { return msMassAnalyzer; }
            set { msMassAnalyzer = value; }
        }

        private String msModel;
        internal String MsModel {
            get { return msModel; }
            set { msModel = value; }
        }

        private String centroided;
        internal String Centroided {
            get { return centroided; }
            set { centroided = value; }
        }

        private float retentionTime;
        internal float RetentionTime {
            get { return retentionTime; }
            set { retentionTime = value; }
        }

        private float lowMz;
        internal float LowMz {
            get { return lowMz; }
            set { lowMz = value; }
        }

        private float highMz;
        internal float HighMz {
            get { return highMz; }
            set { highMz = value; }
        }

        private float basePeakMz;
        internal float BasePeakMz {
            get { return basePeakMz; }
            set { basePeakMz = value; }
        }

        private float basePeakIntensity;
        internal float BasePeakIntensity {
            get { return basePeakIntensity; }
            set { basePeakIntensity = value; }
        }

        private float totIonCurrent;
        internal float TotIonCurrent {
            get { return totIonCurrent; }
            set { totIonCurrent = value; }
        }

        private float precursorMz;
        internal float PrecursorMz {
            get { return precursorMz; }
            set { precursorMz = value; }
        }

        private float precursorIntensity;
        internal float PrecursorIntensity {
            get { return precursorIntensity; }
            set { precursorIntensity = value; }
        }

        /// <summary>
        /// Assigned only in the constructor and has no setter, so every scan keeps the same
        /// non-null peak list; the GetMin/GetMax methods below just forward to it.
        /// </summary>
        private Peaks peaks;
        internal Peaks Peaks {
            get { return peaks; }
        }

        /// <summary>
        /// The setter swaps the whole list without setting the children's Parent, so use AddScan
        /// when the upward link matters.
        /// </summary>
        private List<Scan> scans;
        internal List<Scan> Scans {
            get { return scans; }
            set { scans = value; }
        }

        private Scan parent;
        internal Scan Parent {
            get { return parent; }
            set { parent = value; }
        }
        internal Scan() {
            peaks = new Peaks();
            scans = new List<Scan>();
        }

        /// <summary>
        /// Appending and setting Parent happen together here; there is no duplicate check, so a
        /// scan added twice is listed twice.
        /// </summary>
        internal void AddScan(Scan scan) {
            scans.Add(scan);
            scan.Parent = this;
        }

        internal float GetMinMz() {
            return peaks.GetMinMz();
        }

        internal float GetMaxMz() {
            return peaks.GetMaxMz();
        }

        internal float GetMinIntensity() {
            return peaks.GetMinIntensity();
        }

        internal float GetMaxIntensity() {
            return peaks.GetMaxIntensity();
        }

        /// <summary>
        /// Follows Parent links recursively until a scan has none, so a scan never passed to
        /// AddScan is its own root; for root R, child C and grandchild G, G.GetGroupRoot() returns
        /// R.
        /// </summary>
        internal Scan GetGroupRoot() {
            if (parent == null)
                return this;
            else
                return parent.GetGroupRoot();
        }

        /// <summary>
        /// Appends in pre-order to the caller's list without clearing it; for R with children A and
        /// B, where A has child A1, the list gains R, A, A1, B.
        /// </summary>
        internal void CollectAll(List<Scan> allScans) {
            allScans.Add(this);
            foreach (Scan child in scans)
                child.CollectAll(allScans);
        }

        /// <summary>
        /// Returns the 1-based positions of the most intense peaks whose m/z lies in the inclusive
        /// range [mzFrom, mzTo], including all of them on a tie; an empty window gives an empty
        /// list. The break assumes peaks are stored in ascending m/z.
        /// </summary>
        internal List<int> SearchPeak(float mzFrom, float mzTo) {
            List<int> result = new List<int>();

            float maxIntensity = -1.0f;
            for (int i = 0; i < peaks.Count; ++i) {
                if (peaks.Mz[i] < mzFrom)
                    continue;
                if (peaks.Mz[i] > mzTo)
                    break;

                // Example: m/z 100, 200, 300 with intensities 5, 9, 9 and a window of 150 to 350
                // gives [2], then a tie gives [2, 3].
                if (peaks.Intensity[i] > maxIntensity) {
                    result.Clear();
                    result.Add(i + 1);
                    maxIntensity = peaks.Intensity[i];
                }
                else if (peaks.Intensity[i] == maxIntensity) {
                    result.Add(i + 1);
                }
            }

            return result;
        }

        /// <summary>
        /// Prints the depth tag and the fields, then recurses into children at depth + 1.
        /// </summary>
        internal void Print(int depth) {
            Console.WriteLine("[{0}]", depth);
            Console.WriteLine("Scan:");
            Console.WriteLine("    :num               :{0}", num);
            Console.WriteLine("    :msLevel           :{0}", msLevel);
            Console.WriteLine("    :retentionTime     :{0}", retentionTime);
            Console.WriteLine("    :lowMz             :{0}", lowMz);
            Console.WriteLine("    :highMz            :{0}", highMz);
            Console.WriteLine("    :basePeakMz        :{0}", basePeakMz);
            Console.WriteLine("    :basePeakIntensity :{0}", basePeakIntensity);
            Console.WriteLine("    :totIonCurrent     :{0}", totIonCurrent);
            Console.WriteLine("    :precursorMz       :{0}", precursorMz);
            Console.WriteLine("    :precursorIntensity:{0}", precursorIntensity);
            Console.WriteLine("    :scans             :{0}", scans.Count);
            foreach (Scan scan in scans)
                scan.Print(depth + 1);
        }

        internal void Print() {
            Print(0);
        }

        #region ICloneable メンバ

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the Peaks object, the Scans list and
        /// Parent with the original, and changes to either one's peaks or children show in both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}
