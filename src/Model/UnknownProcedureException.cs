namespace Jp.Go.Renlemex.Glyfin.Model {

	/// <summary>
	/// 切出しのルール記録ファイル読込み時エラー
	/// </summary>
	class UnknownProcedureException : ModelException {

		// コンストラクタ（UnknownProcedureException）
		internal UnknownProcedureException() {}
		
		// コンストラクタ（UnknownProcedureException）
		internal UnknownProcedureException(string message) : base(message) {}
		
		// コンストラクタ（UnknownProcedureException）
		internal UnknownProcedureException(string message, System.Exception cause) : base(message, cause) {}
	}
}
