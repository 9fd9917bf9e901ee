/*
 * Holds one labelled mass value with its display colour and major/minor rank, and turns it back
 * into strings for display.
 */
namespace Jp.Go.Renlemex.Glyfin.Control
{
  using System;

  internal class MassItem
  {
    /// <summary>
    /// 質量タイプ
    /// </summary>
    string type;
    /// <summary>
    /// 質量値
    /// </summary>
    double mass;
    /// <summary>
    /// 主要質量か否か
    /// </summary>
    string major;
    /// <summary>
    /// 表示色
    /// </summary>
    string color;

    internal static string MAJOR = "major";
    internal static string MINOR = "minor";


    internal MassItem()
    {
    }

    internal MassItem(string type, string mass, string color, string major)
    {
      this.type = type;
      // double.Parse reads the mass file's invariant form and throws on null or non-numeric text, so
      // callers must pass a parsable number; for example "1234.5" becomes 1234.5.
      this.mass = double.Parse(mass, System.Globalization.CultureInfo.InvariantCulture);
      this.major = major;
      this.color = color;
    }

    internal string Type
    {
      get { return this.type; }
      set { this.type = value; }
    }

    internal double Mass
    {
      get { return this.mass; }
      set { this.mass = value; }
    }

    internal string Major
    {
      get { return this.major; }
      set { this.major = value; }
    }

    internal string Color
    {
      get { return this.color; }
      set { this.color = value; }
    }

    /// <summary>
    /// The order is type, mass, major, color, which differs from the constructor's order of type,
    /// mass, color, major; mass is formatted with the current culture.
    /// </summary>
    internal string[] GetField()
    {
      return new string[] { type, mass.ToString(), major, color };
    }
  }
}
