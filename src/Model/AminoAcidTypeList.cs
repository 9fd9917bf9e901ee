/*
 * Keeps an ordered list of amino acid types, with lookup by name, the largest mass, the colour for
 * an amino acid, and a copy built from each type's own Copy.
 */
using System;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AminoAcidTypeList
    {
        /// <summary>
        /// アミノ酸型のリスト
        /// </summary>
        private List<AminoAcidType> types;

        /// <summary>
        /// アミノ酸型のプロパティ
        /// </summary>
        internal List<AminoAcidType> Types
        {
            get { return types; }
            // Replaces the whole list; the getter returns the live list, so changes made through
            // it affect this object.
            set { types = value; }
        }

        /// <summary>
        /// メンバ変数の初期化
        /// </summary>
        internal AminoAcidTypeList()
        {
            this.types = new List<AminoAcidType>();
        }

        /// <summary>
        /// アミノ酸の一種別名を追加
        /// </summary>
        /// <param name="type">アミノ酸の一種類</param>
        internal void AddType(AminoAcidType type)
        {
            this.types.Add(type);
        }

        /// <summary>
        /// アミノ酸の型リストから型と名前が一致するものを探し、返す
        /// </summary>
        /// <param name="name">アミノ酸の名前</param>
        /// <returns>アミノ酸の型</returns>
        internal AminoAcidType GetTypeByName(string name)
        {
            // Compares names exactly and case-sensitively; with duplicate names the first one
            // added wins, and null is returned when nothing matches.
            foreach (AminoAcidType atype in this.types)
            {
                if (atype.Name == name)
                {
                    return atype;
                }
            }
            return null;
        }

        /// <summary>
        /// アミノ酸の最大質量を返す
        /// </summary>
        /// <returns>アミノ酸の最大質量</returns>
        internal float GetMaxMz()
        {
            // For an empty list the result stays float.MinValue.
            float mz = float.MinValue;
            foreach (AminoAcidType type in this.types)
            {
                if (mz < type.Mz)
                {
                    mz = type.Mz;
                }
            }
            return mz;
        }

        /// <summary>
        /// アミノ酸の色を返す
        /// </summary>
        /// <returns>アミノ酸の色</returns>
        internal System.Drawing.Color GetColor(AminoAcid aminoAcid)
        {
            // aminoAcid and its Type must be non-null; a null or unknown name gives black.
            if (aminoAcid.Type.Name != null)
            {
                foreach (AminoAcidType type in this.types)
                {
                    if (type.Name == aminoAcid.Type.Name)
                    {
                        return type.Color;
                    }
                }
            }
            return System.Drawing.Color.Black;
        }

        /// <summary>
        /// アミノ酸型リストをコピーする
        /// </summary>
        /// <returns>アミノ酸型リスト</returns>
        internal AminoAcidTypeList Copy()
        {
            // Builds a new list filled with each type's Copy result, so adding or removing types
            // on the copy leaves this list as it is.
            AminoAcidTypeList copy = new AminoAcidTypeList();
            foreach (AminoAcidType type in this.types)
            {
                copy.AddType(type.Copy());
            }
            return copy;
        }
    }
}
