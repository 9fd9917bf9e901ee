namespace Jp.Go.Renlemex.Glyfin.Model {

	/// <summary>
	/// 切出しのルール記録ファイル読込み時エラー
	/// </summary>
	class FileParseException : ModelException {

		// コンストラクタ（FileParseException）
		internal FileParseException() {}
		
		// コンストラクタ（FileParseException）
		internal FileParseException(string message) : base(message) {}
		
		// コンストラクタ（FileParseException）
		internal FileParseException(string message, System.Exception cause) : base(message, cause) {}
	}
}
