using System;
using System.Collections.Generic; 
using System.Globalization;

namespace Jp.Go.Renlemex.Glyfin.Model
{
	/// <summary>
	/// 主要比率判定条件
	/// </summary>
	class MajorRatioResultAdoptCondition : IResultAdoptCondition, IAnalysisProcedureElement
	{
		/// <summary>
		/// パラメター:minExclusive のキー文字列
		/// </summary>
		internal const String PARAM_MIN_EXCLUSIVE = "minExclusive";

		/// <summary>
		/// 条件名
		/// </summary>
		public String Name
		{
			get{ return "majorRatioResultAdoptCondition"; }
		}

		/// <summary>
		/// 主要比率の下限
		/// </summary>
		private float minExclusive;

		/// <summary>
		/// 主要比率の下限
		/// </summary>
		internal float MinExclusive
		{ 
			get{ return minExclusive; }
			set{ minExclusive = value; }
		}

		/// <summary>
		/// 主要比率判定条件
		/// </summary>
		internal MajorRatioResultAdoptCondition()
		{
		}

		/// <summary>
		/// 主要比率判定条件
		/// </summary>
		/// <param name="minExclusive">主要比率の下限</param>
		internal MajorRatioResultAdoptCondition(float minExclusive)
		{
			this.minExclusive = minExclusive;
		}

		/// <summary>
		/// パラメター名の一覧
		/// </summary>
		/// <returns>パラメター名のList</returns>
		public List<String> GetParameterNames()
		{	return new List<String>() {PARAM_MIN_EXCLUSIVE};
		}

		/// <summary>
		/// パラメターの値を設定する
		/// </summary>
		/// <param name="name">パラメター名</param>
		/// <param name="value">値</param>
		public void SetParameter(String name,String value)
		{
			if(name == PARAM_MIN_EXCLUSIVE)
			{
				this.minExclusive = float.Parse(value, CultureInfo.InvariantCulture);
			}
			else
			{
				throw new UnknownParameterException(name);
			}
		}

		/// <summary>
		/// パラメターを文字列として取得する
		/// </summary>
		/// <param name="name">パラメター名</param>
		/// <returns>value　指定したパラメター</returns>
		public String GetValue(String name)
		{
			if (name == PARAM_MIN_EXCLUSIVE)
			{
				return this.minExclusive.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				throw new UnknownParameterException(name);
			}
		}

		/// <summary>
		/// 現在のフラグメントイオン検索条件が結果を採用できる条件を満たしているかどうかを返す
		/// </summary>
		/// <param name="sugarChains"> SugarChainsリスト</param>
		/// <param name="peaks"> Peaksクラス</param>
		/// <returns>満たしている:True、満たしていない:False</returns>
		public Boolean Meet(List<SugarChain> sugarChains, Peaks peaks)
		{
			return (GetMajorRatio(sugarChains) * 100f > minExclusive);
		}

		/// <summary>
		/// 糖鎖数に対する主要数の比率を返す
		/// </summary>
		/// <param name="sugarChains">SugarChainのリスト</param>
		/// <returns>主要比率(0.0～1.0まで)</returns>
		internal float GetMajorRatio(List<SugarChain> sugarChains)
		{
			int nMonosaccharide = 0;
			int nMajor = 0;

			foreach (SugarChain chain in sugarChains)
			{
				foreach (Monosaccharide monosaccharide in chain.Monosaccharides)
				{
					// 出現した単糖をカウント
					nMonosaccharide++;
					if (monosaccharide.Type.Major)
					{
						// 主要な単糖のみをカウント
						nMajor++;
					}
				}
			}
			float ratio = 0;		// 単糖数が0の時は分母0となるため0にする
			if (nMonosaccharide > 0)
			{
				// 主要な単糖数÷出現した単糖数　で比率を算出
				ratio = (float)nMajor / (float)nMonosaccharide;
			}

			return ratio;
		}

		/// <summary>
		/// 自分自身を深いコピーを行う
		/// </summary>
		/// <returns>自分自身ともとが同じ情報を持ち、メモリ上の場所が異なるIResultAdoptCondition</returns>
		public IResultAdoptCondition Copy() 
		{
			return new MajorRatioResultAdoptCondition () 
			{MinExclusive= this.minExclusive};
		}
	}
}
