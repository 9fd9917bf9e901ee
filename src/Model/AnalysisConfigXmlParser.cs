/*
 * Extends the base config parser so that monosaccharideType and aminoAcidType elements become type
 * objects added to the context's configuration lists. Any other element is passed to the base
 * StartElement.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AnalysisConfigXmlParser : ConfigXmlParser
    {
        internal override void StartElement(XmlTextReader reader, ConfigXmlReaderContext context)
        {
            if (reader.LocalName == "monosaccharideType")
            {
                // Monosaccharide type
                MonosaccharideType type = new MonosaccharideType();
                type.Name = GetAttribute(reader, "name");
                // The invariant culture makes "162.05" parse the same way on every locale.
                // Boolean.Parse accepts "true" or "false" in any letter case and throws on
                // anything else.
                type.Mz = float.Parse(GetAttribute(reader, "mz"), CultureInfo.InvariantCulture);
                type.Major = Boolean.Parse(GetAttribute(reader, "major"));
                context.Config.MonosaccharideTypeList.AddType(type);
            }
            else if (reader.LocalName == "aminoAcidType")
            {
                // Amino acid type
                AminoAcidType type = new AminoAcidType();
                type.Name = GetAttribute(reader, "name");
                type.Mz = float.Parse(GetAttribute(reader, "mz"), CultureInfo.InvariantCulture);
                context.Config.AminoAcidTypeList.AddType(type);
            }
            else
            {
                base.StartElement(reader, context);
            }
        }
    }
}
