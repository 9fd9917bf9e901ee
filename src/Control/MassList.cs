/*
 * Loads and saves mass lists as comma-separated lines, one MassItem per line, kept in the shared
 * massData list. MassList reads and writes four fields: type, mass, color and major. AminoMassList
 * hides both methods with three-field versions and passes an empty major value. Because those
 * methods are hidden with new rather than overridden, a call made through a MassList reference
 * runs the four-field versions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Control
{
	/// <summary>
	/// 単糖質量記入ファイル。
	/// </summary>
	internal class MassList
	{
		protected List<MassItem> massData;

		internal MassList()
		{
			massData = new List<MassItem>();
		}

		internal List<MassItem> MassData
		{
			get { return massData; }
			set { massData = value; }
		}

		/// <summary>
		/// (New Mass file format.)
		/// </summary>
		/// <param name="massListFile"></param>
		internal void Read(string massListFile)
		{
            try
            {
                // A missing file is not an error: the method returns and the current entries are
                // kept, because the list is cleared only after the file is found.
                if (File.Exists(massListFile))
                {
                    massData.Clear();
                    using (StreamReader reader = new StreamReader(massListFile))
                    {
                        while (reader.Peek() != -1)
                        {
                            string[] read = reader.ReadLine().Split(',');
                            // Lines with fewer than four comma fields, such as blank lines, are
                            // skipped, and fields past the fourth are ignored.
                            if (read.Length < 4) continue;
							MassItem mass = new MassItem(read[0], read[1], read[2], read[3]);
							massData.Add(mass);
                        }
                    }
                }
            }
            catch (IOException)
            {
                // Only IOException is wrapped into FileParseException; any other exception, such
                // as one from the MassItem constructor, passes through unchanged.
                throw new FileParseException("Can't read " + massListFile);
            }
		}

		/// <param name="massListFile"></param>
		internal void Output(string massListFile)
		{
			// Overwrites the file. The mass is written with the invariant culture, so the decimal
			// separator is a period whatever the system locale.
			StreamWriter writer = new StreamWriter(massListFile, false);
			foreach (MassItem mass in massData)
			{
				writer.WriteLine(mass.Type + "," + mass.Mass.ToString(CultureInfo.InvariantCulture) + "," + mass.Color + "," + mass.Major );
			}
			writer.Close();
		}
	}

	/// <summary>
	/// Major属性を持たない。
	/// </summary>
	internal class AminoMassList : MassList
	{
		internal AminoMassList()
			: base()
		{
		}

		/// <summary>
		/// (New Mass file format.)
		/// </summary>
		/// <param name="massListFile"></param>
		internal new void Read(string massListFile)
		{
            try
            {
                if (File.Exists(massListFile))
                {
                    massData.Clear();
                    using (StreamReader reader = new StreamReader(massListFile))
                    {
                        while (reader.Peek() != -1)
                        {
                            string[] read = reader.ReadLine().Split(',');
                            if (read.Length < 3) continue;
							MassItem mass = new MassItem(read[0], read[1], read[2], "");
							massData.Add(mass);
                        }
                    }
                }
            }
            catch (IOException)
            {
                throw new FileParseException("Can't read " + massListFile);
            }
		}

		/// <param name="massListFile"></param>
		internal new void Output(string massListFile)
		{
			StreamWriter writer = new StreamWriter(massListFile, false);
			foreach (MassItem mass in massData)
			{
				writer.WriteLine(mass.Type + "," + mass.Mass.ToString(CultureInfo.InvariantCulture) + "," + mass.Color );
			}
			writer.Close();
		}
	}
}
