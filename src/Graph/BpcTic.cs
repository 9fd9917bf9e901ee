/*
 * Holds the data for one BPC or TIC chart at a given MS level. It hands the chart its points,
 * colors, polarities, information strings and axis ranges, taken from DataSelector or from the
 * MsData. isTic switches values, information text and the y range between total ion current and
 * base peak intensity. The constructor keeps the given scan only when its polarity does not
 * conflict with usePolarity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class BpcTic : BpcTicMs
    {
        protected Analysis analysis;
        protected AnalysisConfig userDefaultConfig;
        protected int msLevel;

        protected bool isTic;
        internal BpcTic(MsData data, Scan scan, Analysis analysis, int msLevel, bool isTic, int indexOfThisLevel, int usePolarity, AnalysisConfig userDefaultConfig)
            : base(data, usePolarity, indexOfThisLevel)
        {
            this.userDefaultConfig = userDefaultConfig;
            this.analysis = analysis;

            this.msLevel = msLevel;

            this.isTic = isTic;



            // The scan is dropped when its polarity is "+" with usePolarity 1, or "-" with
            // usePolarity 0. A null or empty polarity keeps the scan, and a null scan leaves
            // msScan null either way.
            if (scan != null
                && scan.Polarity != null
                && !scan.Polarity.Equals("")
                && (("+".Equals(scan.Polarity) && usePolarity == 1)
                    || ("-".Equals(scan.Polarity) && usePolarity == 0))
                )
            {
                this.msScan = null;

            }
            else
            {
                this.msScan = scan;
            }
        }


        internal Analysis Analysis
        {
            get
            {
                return this.analysis;
            }
            set
            {
                this.analysis = value;
            }
        }

        internal virtual List<Tuple> GetValues()
        {
            return DataSelector.GetBpcTicValues(this.data, this.msLevel, this.isTic);
        }
        internal virtual List<Color> GetColors()
        {
            return DataSelector.GetBpcTicColors(this.data, this.msLevel, this.analysis, this.userDefaultConfig);
        }


        internal virtual List<string> GetPolarities()
        {
            return DataSelector.GetBpcTicPolarities(this.data, this.msLevel);
        }

        internal virtual List<string> GetInformations()
        {
            // TIC information is looked up per MS level; BPC information is taken from the data
            // alone.
            if (this.isTic)
            {
                return DataSelector.GetTicInformations(this.data, this.msLevel);
            }
            else
            {

                return DataSelector.GetBpcInformations(this.data);
            }
        }

        internal virtual String GetXLabel()
        {
            return "Time(min)";
        }

        internal virtual Range GetXR()
        {
            // Levels below 1 get a fixed 0 to 100 range, which also avoids indexing
            // MsLevels[msLevel - 1] at -1.
            if (msLevel < 1)
            {
                return new Range(0, 100);
            }
            else
            {
                // Adds one average scan interval past the last retention time. For example, a
                // maximum of 3000 over 600 scans gives 3000 / 600 + 3000 = 3005.
                float max = data.GetMaxRetentionTime(msLevel) / data.MsLevels[msLevel - 1].Scans.Count + data.GetMaxRetentionTime(msLevel);
                return new Range(0, max);
            }
        }

        internal virtual Range GetYR()
        {
            if (this.isTic)
            {
                if (msLevel < 1)
                {
                    return new Range(0, 100);
                }
                else
                {
                    return new Range(0, data.GetMaxTotIonCurrent(msLevel));
                }
            }
            else
            {
                if (msLevel < 1)
                {
                    return new Range(0, 100);
                }
                else
                {
                    return new Range(0, data.GetMaxBasePeakIntensity(msLevel));

                }
            }
        }
        internal virtual Range GetXU()
        {
            // Scales both ends of GetXR by DataSelector.UNIT_SEC_TO_MIN, so an override of GetXR
            // changes this range too.
            return new Range(GetXR().Min * DataSelector.UNIT_SEC_TO_MIN, GetXR().Max * DataSelector.UNIT_SEC_TO_MIN);
        }


    }
}
