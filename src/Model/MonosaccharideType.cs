/*
 * Describes a monosaccharide by name, m/z value, a major/minor flag and up to three display
 * colours. The colours sit in a dictionary keyed by the float levels 1, 2 and 3. The full
 * constructor fills all three levels. SetDefaultColors overwrites them from the shared static
 * defaults.
 */
using System.Drawing;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MonosaccharideType
    {
        /// <summary>
        /// These are static and writable, so changing them affects every later SetDefaultColors
        /// call on any instance.
        /// </summary>
        public static Color DefaultMajorColor = Color.Red;
        public static Color DefaultMinorColor = Color.Green;

        private string name;
        private float mz;
        private bool major;
        /// <summary>
        /// Only keys 1f, 2f and 3f are ever written or copied here.
        /// </summary>
        private Dictionary<float, Color> colors;

        internal string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        internal float Mz
        {
            get
            {
                return mz;
            }
            set
            {
                mz = value;
            }
        }

        internal bool Major
        {
            get
            {
                return major;
            }
            set
            {
                major = value;
            }
        }

        internal Dictionary<float, Color> Colors
        {
            get
            {
                return colors;
            }
            set
            {
                colors = value;
            }
        }
           
        internal MonosaccharideType()
        {
            colors = new Dictionary<float, Color>();
        }

        internal MonosaccharideType(string name, float mz, bool major, Color color1, Color color2, Color color3) : this()
        {
            this.name = name;
            this.mz = mz;
            this.major = major;
            this.Colors[1f] = color1;
            this.Colors[2f] = color2;
            this.Colors[3f] = color3;
        }

        /// <summary>
        /// The copy gets its own new dictionary, so later colour changes on either object do not
        /// affect the other. Only levels 1 to 3 are carried over, and a level missing from this
        /// object stays missing in the copy.
        /// </summary>
        internal MonosaccharideType Copy()
        {
            MonosaccharideType copy = new MonosaccharideType();
            copy.Name = name;
            copy.Mz = mz;
            copy.major = this.Major;
            if(colors.ContainsKey(1f))
            {
                copy.Colors[1f] = colors[1f];
            }
            if(colors.ContainsKey(2f))
            {
                copy.Colors[2f] = colors[2f];
            }
            if(colors.ContainsKey(3f))
            {
                copy.Colors[3f] = colors[3f];
            }
            return copy;
        }

        /// <summary>
        /// A major type gets DefaultMajorColor and a minor one gets DefaultMinorColor, and all
        /// three levels are replaced with it.
        /// </summary>
        internal void SetDefaultColors()
        {
            Color defaultColor = this.major ? MonosaccharideType.DefaultMajorColor : MonosaccharideType.DefaultMinorColor;
            this.Colors[1f] = this.Colors[2f] = this.Colors[3f] = defaultColor;
        }
    }
}
