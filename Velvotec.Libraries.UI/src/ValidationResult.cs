/*
 * Holds the result of a value check. The parameterless constructor gives a result with no error
 * and an empty message, and the message constructor gives an error carrying that message.
 */
namespace Velvotec.Libraries.UI {
	/// <summary>
	/// 値検証の結果です。メッセージを持つ結果がエラーです。
	/// </summary>
	public class ValidationResult {
		private readonly bool _hasError;

		private readonly string _message = "";

		/// <summary>
		/// エラーのない結果を構築します。
		/// </summary>
		public ValidationResult() {
		}

		/// <summary>
		/// 指定のメッセージのエラーの結果を構築します。
		/// </summary>
		public ValidationResult(string aMessage) {
			this._hasError = true;
			this._message = aMessage;
		}

		public bool HasError {
			get { return this._hasError; }
		}

		public string Message {
			get { return this._message; }
		}
	}
}
