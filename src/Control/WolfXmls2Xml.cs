/*
 * Reads every .mzXML file in a folder, takes the first scan of each, and keeps level-1 scans as
 * the survey scan and all other scans as fragment scans. If several files hold a level-1 scan, the
 * last one enumerated wins. Fragment scans are sorted by precursor m/z and given precursor
 * intensities from the survey scan. When Cutoff is positive, their weak peaks are dropped. Each
 * fragment scan is then paired with its own copy of the survey scan and written to OutputFile,
 * which must be set before execute is called.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using Jp.Go.Renlemex.Glyfin.Model;



namespace Jp.Go.Renlemex.Glyfin.Control
{
    class WolfXmls2Xml
    {
        /// <summary>
        /// Intensity threshold; zero or a negative value turns peak filtering off.
        /// </summary>
        private float cutoff;
        private string outputFile;



        internal float Cutoff
        {
            get
            {
                return cutoff;
            }
            set
            {
                this.cutoff = value;
            }
        }

        internal string OutputFile
        {
            get
            {
                return outputFile;
            }
            set
            {
                this.outputFile = value;
            }
        }


        /// <summary>
        /// Returns the written path, or null when any step throws.
        /// </summary>
        internal string execute(string fileDir)
        {
            //引数のディレクトリのファイルを一つ一つmsdataonjectにして返す。
            string inputFileDir = fileDir;

            WolffMzXmlReader reader = new WolffMzXmlReader();
            MsData tempMsData;
            Scan tempScan;
            Scan ms1Scan = null;
            List<Scan> ms2Scans = new List<Scan>();
            try
            {
                if(System.IO.Directory.Exists(fileDir)){
                    foreach (string fileName in System.IO.Directory.GetFiles(fileDir))
                    {
                        // The extension match is case-sensitive, so files ending in ".mzxml" are
                        // skipped.
                        if (System.IO.Path.GetExtension(fileName) == ".mzXML")
                        {
                            tempMsData = reader.Read(fileName);
                            tempScan = tempMsData.GetAllScans()[0];
                            if (tempScan.MsLevel == 1)
                            {
                                ms1Scan = tempScan;
                            }
                            else
                            {
                                ms2Scans.Add(tempScan);
                            }
                        }
                    }
                }

                //リストの中身をsortする
                var comparer = new Comparison<Scan>((x, y) => x.PrecursorMz.CompareTo(y.PrecursorMz));

                // Ascending precursor m/z fixes the order, scan numbers and retention times in the
                // output.
                ms2Scans.Sort(comparer);

                // Copies intensities before filtering, so the survey scan's full peak list is
                // still used.
                setPrecursorIntensities(ms1Scan, ms2Scans);

                //cutoff値より低いのをけす
                if (this.cutoff > 0)
                {
                    foreach (Scan ms2 in ms2Scans)
                    {
                        cutOffPeaks(ms2);
                    }
                }

                // RetentionTime の設定
                float nextTime = 0.0f;
                int tempN = 0;
                MsLevel msLevel = new MsLevel();
                MsData msData = new MsData();

                float endtime = 0.0f;
                int num = 1;

                if(ms1Scan != null){
                    foreach(Scan ms2 in ms2Scans){
                        // Each fragment scan gets its own survey parent, and Scans is given a
                        // fresh list so this copy holds only the one child.
                        Scan tempscan = (Scan)ms1Scan.Clone();
                        tempscan.Scans = new List<Scan>();
                        tempscan.Num = num;
                        num ++;
                        // Pairs are spaced by initRetentionTime: the first survey copy is at 100
                        // and its fragment at 101, the second at 200 and 201. Scan numbers run 1,
                        // 2, then 3, 4.
                        nextTime = (tempN + 1) * initRetentionTime;
                        tempscan.RetentionTime = nextTime;
                        ms2.Num = num;
                        num ++;
                        ms2.RetentionTime = nextTime + 1;
                        ms2.Parent = tempscan;
                        tempscan.Scans.Add(ms2);                      
                        msLevel.Scans.Add(tempscan);
                        endtime = ms2.RetentionTime;
                        tempN ++;
                    }
                    msData.MsLevels.Add(msLevel);
                }
                // Stays 0 when there is no survey scan or no fragment scans; otherwise it is the
                // last fragment's time.
                msData.EndTime = endtime;

                MsDataWriter msDataWriter = new MsDataWriter();
                msDataWriter.Write(msData, new System.IO.FileInfo(this.OutputFile));               

            }catch (System.Exception)
            {
                // Clearing the property is how failure reaches the caller.
                OutputFile = null;
            }
            return OutputFile;

        }

        /// <summary>
        /// Setting of peak top intensity of ms1 precursor
        /// </summary>
        /// <param name="scan1">
        /// Object of ms1
        /// </param>
        /// <param name="scan2s">
        /// Object of ms2
        /// </param>
        private void setPrecursorIntensities(Scan scan1, List<Scan> scan2s)
        {
            float[] mz1 = scan1.Peaks.Mz;
            float[] intensity1 = scan1.Peaks.Intensity;

            for (int count = 0; count < mz1.Length; count++)
            {
                foreach (Scan scan in scan2s)
                {
                    // Matching needs exact float equality. A fragment scan with no equal survey
                    // peak keeps its existing intensity, and if several peaks are equal the last
                    // one wins.
                    if (scan.PrecursorMz == mz1[count])
                    {
                        scan.PrecursorIntensity = intensity1[count];
                    }
                }
            }
        }

        /// <summary>
        /// Gap between consecutive survey and fragment pairs, in the same unit as RetentionTime.
        /// </summary>
        private float initRetentionTime = 100.0f;

        /// <summary>
        /// Arrange the number of each peaktop to a cutoff value
        /// </summary>
        /// <param name="scan">Scan object of data</param>
        private void cutOffPeaks(Scan scan)
        {
            Peaks peaks = scan.Peaks;
            float[] mz = peaks.Mz;
            float[] intensity = peaks.Intensity;
            ArrayList tmpmzList = new ArrayList();
            ArrayList tmpintensityList = new ArrayList();
            //引数のscanのマススペクトルのPeakを格納する
            int count = 0;

            for (; count < mz.Length; count++)
            {
                // The comparison is strict, so a peak exactly at the cutoff is removed.
                if (intensity[count] > cutoff)
                {
                    tmpmzList.Add(mz[count]);
                    tmpintensityList.Add(intensity[count]);
                }
            }

            //Peakをエンコードする。このとき、プロファイルスペクトルとして行う。
            List<float> points = new List<float>(2 * tmpmzList.Count);
            count = 0;
            for (; count < tmpmzList.Count; count++)
            {
                // Builds interleaved pairs, for example [mz0, int0, mz1, int1], which is the
                // layout EncodePeaks receives.
                points.Add((float)tmpmzList[count]);
                points.Add((float)(tmpintensityList[count]));
            }

            peaks.EncodedValue = peaks.EncodePeaks(points);
            // Count must match the kept pairs, so it is set from the filtered list rather than the
            // original length.
            peaks.Count = tmpmzList.Count;
        }
    }
}
