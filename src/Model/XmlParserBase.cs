/*
 * Provides attribute and text readers that turn missing XML data into a FileParseException naming
 * the element, so parser subclasses need no checks of their own.
 */
using System.Xml;

namespace Jp.Go.Renlemex.Glyfin.Model {
	/// <summary>
	/// XMLファイルを解析するための、抽象クラス
	/// </summary>
	internal abstract class XmlParserBase {

		#region コンストラクタ

		protected XmlParserBase() {
		}
        #endregion

		#region protectedメソッド

		protected string GetAttribute(XmlTextReader reader, string name) {
			return this.GetAttribute(reader, name, false);
		}

		/// <summary>
		/// Returns defaultValue only when the attribute is absent. An attribute that is present but
		/// empty is returned as the empty string.
		/// </summary>
		protected string GetAttribute(XmlTextReader reader, string name, string defaultValue) {
			string result = this.GetAttribute(reader, name, true);
			return result != null ? result : defaultValue;
		}

		/// <summary>
		/// With nullable false, a missing attribute throws; a result element without scanNum, for
		/// example, fails with a message naming result and scanNum.
		/// </summary>
		protected string GetAttribute(XmlTextReader reader, string name, bool nullable) {
			string result = reader.GetAttribute(name);
			if (result == null && !nullable) {
				throw new FileParseException(reader.LocalName + " element should hava attribute " + name + ".");
			} else {
				return result;
			}
		}

		protected string ReadString(XmlTextReader reader) {
			return this.ReadString(reader, null);
		}

		protected string ReadString(XmlTextReader reader, string defaultValue) {
			string str = reader.ReadString();
			if (str == null) {
				if (defaultValue != null) {
					return defaultValue;
				} else {
					throw new FileParseException(reader.LocalName + " element is empty.");
				}
			} else {
				return str;
			}
		}
        #endregion

    }

}
