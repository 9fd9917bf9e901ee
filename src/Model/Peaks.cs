/*
 * Stores a spectrum's peaks as Base64 text of big-endian 32-bit floats, with m/z and intensity
 * values alternating, and decodes them on first use. Decode fills the mz, intensity and use arrays
 * and records the intensity extremes. Every accessor calls Decode first. The use flags, all true
 * after decoding, mark which peaks are selected. SetUsePeaks, SelectAllPeaks and
 * CreateUsePeakIndexes change or read that selection. EncodePeaks produces text in the same format
 * from a list of floats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class Peaks
    {
        private string encodedValue;
        /// <summary>
        /// Number of m/z and intensity pairs. The encoded text must hold at least 2 × count floats.
        /// </summary>
        private int count;
        private float[] mz;
        private float[] intensity;
        private bool[] use;
        private float minIntensity;
        private float maxIntensity;

        internal string EncodedValue
        {
            get { return encodedValue; }
            set { encodedValue = value; }
        }

        internal int Count
        {
            get { return count; }
            set { count = value; }
        }

        internal float[] Mz
        {
            get
            {
                this.Decode();
                return this.mz;
            }
        }
        internal float[] Intensity
        {
            get
            {
                this.Decode();
                return this.intensity;
            }
        }

        internal bool[] Use
        {
            get
            {
                this.Decode();
                return this.use;
            }
        }

        /// <summary>
        /// Decodes the peaks.
        /// </summary>
        internal void Decode()
        {
            // Decoding runs only while mz is null, so changing EncodedValue or Count afterwards
            // does not refresh the arrays. With count 0 the arrays are empty and both intensity
            // extremes stay 0.
            if (mz == null)
            {
                mz = new float[count];
                intensity = new float[count];
                use = new bool[count];
                if (count > 0)
                {
                    List<float> value = this.DecodePeaks();
                    for (int i = 0; i < count; i++)
                    {
                        // Even positions are m/z and odd positions are intensity. For example,
                        // floats {100, 5, 200, 7} with count 2 give mz {100, 200}, intensity {5,
                        // 7}, minimum 5 and maximum 7.
                        mz[i] = value[2 * i];
                        intensity[i] = value[2 * i + 1];
                        use[i] = true;
                        if (i == 0)
                        {
                            minIntensity = intensity[0];
                            maxIntensity = intensity[0];
                        }
                        else
                        {
                            if (minIntensity > intensity[i])
                            {
                                minIntensity = intensity[i];
                            }
                            if (maxIntensity < intensity[i])
                            {
                                maxIntensity = intensity[i];
                            }
                        }
                    }
                }
            }
        }

        internal float GetMinMz()
        {
            Decode();
            // This and GetMaxMz return the first and last m/z. These are the smallest and largest
            // values only when the pairs are stored in ascending m/z order.
            return mz[0];
        }

        internal float GetMaxMz()
        {
            Decode();
            return mz[mz.Length - 1];
        }

        /// <summary>
        /// The intensity extremes cover all peaks, including peaks that are not in use.
        /// </summary>
        internal float GetMinIntensity()
        {
            Decode();
            return minIntensity;
        }

        internal float GetMaxIntensity()
        {
            Decode();
            return maxIntensity;
        }

        internal float GetMinUseMz()
        {
            Decode();
            for (int i = 0; i < use.Length; i++)
            {
                if (use[i])
                {
                    return mz[i];
                }
            }
            // Returns 0 when no peak is in use; GetMaxUseMz does the same.
            return 0.0f;
        }

        internal float GetMaxUseMz()
        {
            Decode();
            int maxIndex = -1;
            for (int i = 0; i < use.Length; i++)
            {
                if (use[i])
                {
                    maxIndex = i;
                }
            }
            return maxIndex >= 0 ? mz[maxIndex] : 0.0f;
        }

        internal int CountUsePeaks()
        {
            Decode();
            int num = 0;
            for (int i = 0; i < use.Length; i++)
            {
                if (use[i])
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Marks only the peaks at the given indexes as used.
        /// </summary>
        /// <param name="indexes">The indexes.</param>
        internal void SetUsePeaks(List<int> indexes)
        {
            Decode();
            // Every flag is cleared first, so exactly the listed indexes end up in use. Duplicate
            // indexes are harmless, and an index outside 0..count-1 throws.
            for (int i = 0; i < use.Length; i++)
            {
                use[i] = false;
            }
            foreach (int index in indexes)
            {
                use[index] = true;
            }
        }

        internal void SelectAllPeaks()
        {
            Decode();
            for (int i = 0; i < use.Length; i++)
            {
                use[i] = true;
            }
        }

        internal List<int> CreateUsePeakIndexes()
        {
            Decode();
            List<int> indexes = new List<int>();
            for (int i = 0; i < count; i++)
            {
                if (use[i])
                {
                    indexes.Add(i);
                }
            }
            return indexes;
        }

        /// <summary>
        /// Decodes the encoded value.
        /// </summary>
        /// <returns>values</returns>
        private List<float> DecodePeaks()
        {
            byte[] bytes = Convert.FromBase64String(encodedValue);
            int numOfValues = bytes.Length / 4;
            List<float> values = new List<float>();

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < numOfValues; i++)
            {
                builder.Length = 0;
                // Formatting the four bytes as hex and parsing them as one int reads them
                // big-endian on any machine; for example, 3F 80 00 00 gives 0x3F800000.
                // BitConverter then reinterprets those bits as the float 1.0.
                builder.Append(String.Format("{0:x2}", bytes[i * 4]));
                builder.Append(String.Format("{0:x2}", bytes[i * 4 + 1]));
                builder.Append(String.Format("{0:x2}", bytes[i * 4 + 2]));
                builder.Append(String.Format("{0:x2}", bytes[i * 4 + 3]));
                int intValue = int.Parse(builder.ToString(), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte[] floatBytes = BitConverter.GetBytes(intValue);
                float floatValue = BitConverter.ToSingle(floatBytes, 0);
                values.Add(floatValue);
            }
            return values;
        }

        internal string EncodePeaks(List<float> values)
        {
            byte[] bytes = new byte[values.Count * 4];
            int counter = 0;
            foreach (float value in values)
            {
                // This is the inverse of DecodePeaks. Each float's bits are written as eight hex
                // digits and split into four bytes, most significant first, so 1.0 becomes 3F 80
                // 00 00. The result is returned, not stored in EncodedValue.
                byte[] dataByte = BitConverter.GetBytes(value);
                int dataInt = BitConverter.ToInt32(dataByte, 0);
                string hexString = dataInt.ToString("X8");
                for (int i = 0; i < 4; i++)
                {
                    bytes[counter * 4 + i] = Convert.ToByte(hexString.Substring(2 * i, 2), 16);
                }
                counter++;
            }
            return Convert.ToBase64String(bytes);
        }
    }
}
