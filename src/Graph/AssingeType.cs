/*
 * Holds a type string and a colour as two freely settable values; nothing is validated, and both
 * start at their defaults.
 */
using System;
using System.Drawing;
 
namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class AssingeType
    {
        private String type;
        internal String Type {
            get { return type; }
            set { type = value; }
        }

        private Color color;
        internal Color Color {
            get { return color; }
            set { color = value; }
        }
    }
}
