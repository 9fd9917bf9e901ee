/*
 * Holds a settable name, mass-to-charge value and drawing colour for one amino acid type, filled
 * through the properties or the three-argument constructor, with Copy returning a separate
 * instance.
 */
using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    internal class AminoAcidType
    {
        private string name;

        internal string Name
        {
            get { return name; }
            set { name = value; }
        }

        private float mz;

        internal float Mz
        {
            get { return mz; }
            set { mz = value; }
        }

        private Color color;

        internal Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Leaves the name null, the mass-to-charge value zero and the colour at its default until
        /// the properties are set.
        /// </summary>
        internal AminoAcidType()
        {
        }

        internal AminoAcidType(string name, float mz, Color color)
        {
            this.name = name;
            this.mz = mz;
            this.color = color;
        }

        /// <summary>
        /// String is immutable and Color is a struct, so setting a property on the copy never
        /// changes this instance.
        /// </summary>
        internal AminoAcidType Copy()
        {
            return new AminoAcidType() { Name = name, Mz = mz, Color = color, };
        }
    }
}
