/*
 * Keeps monosaccharide types in the order they were added and answers lookups by name, the largest
 * m/z among them, and the display color for a given monosaccharide.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jp.Go.Renlemex.Glyfin.Control;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class MonosaccharideTypeList
    {
        private List<MonosaccharideType> types;

        internal List<MonosaccharideType> Types
        {
            get { return this.types; }
            set { this.types = value; }
        }

        /// <summary>
        /// Initializes a new instance of the MonosaccharideTypeList class.
        /// </summary>
        internal MonosaccharideTypeList()
        {
            this.types = new List<MonosaccharideType>();
        }

        /// <summary>
        /// Adds the type.
        /// </summary>
        /// <param name="type">The type.</param>
        internal void AddType(MonosaccharideType type)
        {
            this.types.Add(type);
        }

        /// <summary>
        /// Gets the type by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>Type</returns>
        internal MonosaccharideType GetTypeByName(string name)
        {
            // The name comparison is exact and case-sensitive. The first match wins, so a
            // duplicate name added later is never returned; null means no match.
            foreach (MonosaccharideType type in this.types)
            {
                if (type.Name == name)
                {
                    return type;
                }
            }
            return null;
        }

        internal float GetMaxMz()
        {
            // An empty list returns float.MinValue.
            float max = float.MinValue;
            foreach (MonosaccharideType type in types)
            {
               if (max < type.Mz)
               {
                   max = type.Mz;
               }
            }
            return max;
        }

        internal Color GetColor(Monosaccharide monosaccharide)
        {
            // Returns black when the monosaccharide has no type or type name, or when no listed
            // type has that name. Otherwise the matching type's Colors entry is picked by the
            // monosaccharide's Charge.
            if (monosaccharide.Type != null && monosaccharide.Type.Name != null)
                foreach (MonosaccharideType type in types)
                {
                    if (type.Name == monosaccharide.Type.Name)
                    {
                        return type.Colors[monosaccharide.Charge];
                    }
                }
            return Color.Black;
        }

        internal MonosaccharideTypeList Copy()
        {
            // Builds a new list from each type's Copy() result. Adding to or removing from the
            // copy therefore leaves this list unchanged.
            MonosaccharideTypeList types = new MonosaccharideTypeList();
            foreach (MonosaccharideType type in this.types)
            {
                types.AddType(type.Copy());
            }
            return types;
        }
    }
}
