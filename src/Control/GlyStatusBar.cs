using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Control
{
	class GlyStatusBar
	{
		/// <summary>
		/// StatusBarの初期状態を示す定数です。
		/// </summary>
		internal const string DEFAULT_STATUS = "Ready";

		/// <summary>
		/// StatusBarの自動保存中状態を示す定数です。
		/// </summary>
		internal const string AUTOSAVE = "auto save ...";

		/// <summary>
		/// StatusBarの解析中状態を示す定数です。
		/// </summary>
		internal const string ANALYSING = "analyzing ...";

		internal GlyStatusBar()
		{
		}
	}
}
