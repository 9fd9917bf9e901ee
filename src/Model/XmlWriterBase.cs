/*
 * Gives XML writers indented line output and escaped attributes, writing directly to a
 * StreamWriter without an XML library.
 */
using System.IO;
using System.Security;
using Jp.Go.Renlemex.Glyfin.Graph;

namespace Jp.Go.Renlemex.Glyfin.Model {
	internal abstract class XmlWriterBase {

		#region フィールド

		private string indent;
        #endregion

		#region プロパティ

		internal string Indent {
			get { return this.indent; }
			set { this.indent = value; }
		}
		#endregion

		#region コンストラクタ

		internal XmlWriterBase() {
			this.indent = "    ";
		}
        #endregion

		#region protectedメソッド

		/// <summary>
		/// Writes depth copies of the indent before the text and leaves the line open for
		/// attributes. With the default indent, depth 2 gives eight spaces.
		/// </summary>
		protected void BeginLine(string line, StreamWriter writer, int depth) {
			for (int i = 0; i < depth; i++) {
				writer.Write(this.indent);
			}
			writer.Write(line);
		}

		protected void WriteLine(string line, StreamWriter writer, int depth) {
			for (int i = 0; i < depth; i++) {
				writer.Write(this.indent);
			}
			writer.WriteLine(line);
		}

		protected void WriteAttribute(string name, string value, StreamWriter writer) {
			// Each attribute starts with a space, and SecurityElement.Escape turns <, >, &, " and
			// ' into entities.
			writer.Write(" {0}=\"{1}\"", name, SecurityElement.Escape(value));
		}
        #endregion

    }

}
