using System;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// Two dimensional point.
    /// </summary>
    class Tuple
    {
        private float x;
        private float y;

        internal float X
        {
            get { return x; }
            set { x = value; }
        }
        internal float Y
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// Initializes a new instance of the Tuple class.
        /// </summary>
        internal Tuple(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Adds the specified tuple.
        /// </summary>
        /// <param name="t">The tuple.</param>
        /// <returns>Tuple</returns>
        internal Tuple Plus(Tuple t)
        {
            return new Tuple(x + t.x, y + t.y);
        }

        /// <summary>
        /// Subtracts the specified tuple.
        /// </summary>
        /// <param name="t">The tuple.</param>
        /// <returns>Tuple</returns>
        internal Tuple Minus(Tuple t)
        {
            return new Tuple(x - t.x, y - t.y);
        }
    }
}
