namespace Jp.Go.Renlemex.Glyfin.Model {

	/// <summary>
	/// 切出しのルール記録ファイル読込み時エラー
	/// </summary>
	class UnknownParameterException : ModelException {

		// コンストラクタ（UnknownParameterException）
		internal UnknownParameterException() {}
		
		// コンストラクタ（UnknownParameterException）
		internal UnknownParameterException(string message) : base(message) {}
		
		// コンストラクタ（UnknownParameterException）
		internal UnknownParameterException(string message, System.Exception cause) : base(message, cause) {}
	}
}
