/*
 * Records which charge states (1+, 2+, 3+) are switched on, as flags keyed by charge value, all
 * off at first.
 */
using System;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
	/// <summary>
	/// 値を持たず在るか無いかで意味を持つ電荷クラスです。
	/// </summary>
	internal class MonosaccharideCharge
	{
		private Dictionary<float, bool> flags;
		internal Dictionary<float, bool> Flags
		{
			get { return this.flags; }
			set { this.flags = value; }
		}
		internal MonosaccharideCharge()
		{
			this.flags = new Dictionary<float, bool>() { { 1, false }, { 2, false }, { 3, false } };
		}
		internal void SetParameter(string name, string value)
		{
			if (name == "1+")
			{
				// bool.Parse accepts True or False in any letter case and throws FormatException
				// for anything else.
				this.flags[1] = bool.Parse(value);
			}
			else if (name == "2+")
			{
				this.flags[2] = bool.Parse(value);
			}
			else if (name == "3+")
			{
				this.flags[3] = bool.Parse(value);
			}
			else
			{
				throw new UnknownParameterException(name);
			}
		}
		internal MonosaccharideCharge Copy()
		{
			MonosaccharideCharge copy = new MonosaccharideCharge();
			// Copies only keys 1 to 3; if Flags was replaced by a dictionary without them, this
			// throws KeyNotFoundException.
			copy.Flags[1] = this.flags[1];
			copy.Flags[2] = this.flags[2];
			copy.Flags[3] = this.flags[3];
			return copy;
		}
	}
}
