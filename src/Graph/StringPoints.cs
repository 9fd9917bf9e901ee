/*
 * Holds one chart label: its text, colour, position P, two further points Src and Dst, and
 * optionally an m/z, a PeakDistance and a level, all settable afterwards. The four constructors
 * share the first five arguments, and each adds one more value. Anything a constructor leaves out
 * keeps its default, so Mz is 0, Assign is null and Level is 0 unless set later.
 */
using System;
using System.Drawing;

using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
	class StringPoints
	{
		private String name;
		internal String Name {
			get { return name; }
			set { name = value; }
		}

		private Color col;
		internal Color Col {
			get { return col; }
			set { col = value; }
		}

		private Point p;
		internal Point P {
			get { return p; }
			set { p = value; }
		}

		private Point src;
		internal Point Src {
			get { return src; }
			set { src = value; }
		}

		private Point dst;
		internal Point Dst {
			get { return dst; }
			set { dst = value; }
		}

		private float mz;
		internal float Mz {
			get { return mz; }
			set { mz = value; }
		}

        private PeakDistance assign;
        internal PeakDistance Assign
        {
            get { return assign; }
            set { assign = value; }
        }

        private int level;
        internal int Level
        {
            get { return level; }
            set { level = value; }
        }

		internal StringPoints(String name, Color col, Point point, Point src, Point dst) {
			this.name = name;
			this.col = col;
			this.P = point;
			this.Src = src;
			this.Dst = dst;
		}

		internal StringPoints(String name, Color col, Point point, Point src, Point dst, float mz) {
			this.name = name;
			this.col = col;
			this.P = point;
			this.Src = src;
			this.Dst = dst;
			this.mz = mz;
		}

		internal StringPoints(String name, Color col, Point point, Point src, Point dst, PeakDistance assign) {
			this.name = name;
			this.col = col;
			this.P = point;
			this.Src = src;
			this.Dst = dst;
			this.assign = assign;
		}

        /// <summary>
        /// This is the only constructor that sets Level; it takes no m/z, so Mz stays 0 here as
        /// well.
        /// </summary>
        internal StringPoints(String name, Color col, Point point, Point src, Point dst, PeakDistance assign, int level)
        {
            this.name = name;
            this.col = col;
            this.P = point;
            this.Src = src;
            this.Dst = dst;
            this.assign = assign;
            this.Level = level;
        }
	}
}
