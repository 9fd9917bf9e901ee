/*
 * Base exception of the model layer; the file-parse and unknown parameter or procedure errors all
 * derive from it.
 */
using System;

namespace Jp.Go.Renlemex.Glyfin.Model {

	class ModelException : Exception {
		// コンストラクタ（ModelException）
		internal ModelException() {}
		// コンストラクタ（ModelException）
		internal ModelException(string message) : base(message) {}
		// コンストラクタ（ModelException）
		internal ModelException(string message, Exception cause) : base(message, cause) {}
	}
}
