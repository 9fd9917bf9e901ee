/*
 * Holds one point marked on a plot, with its data tuple, its pixel position and its color;
 * BpcTicPeak adds the scan the point belongs to. HtmlExporter adds Dot.X to the plot area's left
 * edge to get an image column, and uses the scan's number and MS level to name and group spectrum
 * images.
 */
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph {
    internal class Peak {
        internal Tuple Value {
            get {
                return this.value;
            }
            set {
                this.value = value;
            }
        }
        internal Point Dot {
            get {
                return this.dot;
            }
            set {
                this.dot = value;
            }
        }
        internal Color Color {
            get {
                return this.color;
            }
            set {
                this.color = value;
            }
        }
        internal Peak() {
        }
        internal Peak(Tuple t, Point p, Color c) {
            this.value = t;
            this.dot = p;
            this.color = c;
        }

        private Tuple value;
        private Point dot;
        private Color color;
    }

    /// <summary>
    /// BPC and TIC peak lists must hold this subclass, because the exporter casts each element to
    /// it.
    /// </summary>
    internal class BpcTicPeak : Peak {
        internal Scan Scan {
            get {
                return this.scan;
            }
            set {
                this.scan = value;
            }
        }
        internal BpcTicPeak() {
        }
        internal BpcTicPeak(Tuple t, Point p, Color c, Scan s) : base(t, p, c) {
            this.scan = s;
        }

        private Scan scan;
    }
}
