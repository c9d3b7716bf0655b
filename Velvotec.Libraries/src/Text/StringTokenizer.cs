/*
 * Splits a source string on a delimiter string into an ArrayList of tokens, optionally keeping
 * each delimiter as its own token between the pieces. The list is built eagerly: the main
 * constructor calls UpdateTokens, and the Delimiter and IsIncludeDelimiter setters rebuild it only
 * when the value actually changes. The enumerator, indexer, Count and ToString all read that list,
 * so they show the latest rebuild.
 */
using System;
using System.Collections;
using System.Text;

namespace Velvotec.Libraries.Text {
	/// <summary>
	/// ������ɑ�������?E?�[�N���C�U�[
	/// </summary>
	public class StringTokenizer : IEnumerable{

		#region �����o�ϐ�

		/// <summary>
		/// Every constructor replaces this value, since all of them chain to the three-argument
		/// one.
		/// </summary>
		private string _delimiter = " ";
		private readonly string _source;
		private ArrayList _tokens = new ArrayList();
		/// <summary>
		/// BackIndex and PreviousIndex are scratch positions that only UpdateTokens uses. They hold
		/// the next delimiter hit and the start of the current token.
		/// </summary>
		private int _backIndex = 0;
		private bool _isIncludeDelimiter = false;
		private int _prevIndex = 0;

		#endregion

		#region �R���X�g���N�^

		/// <summary>
		/// StringTokenizer �N���X�̐V�����C���X�^���X�����������܂��B
		/// </summary>
		/// <param name="aSourceString">??E?�񂷂�ΏۂƂȂ�Stinrg</param>
		/// <param name="aDelimiter">??E?����?E�L��</param>
		/// <param name="isIncludedDelimiter">??E?����?E?E���I��</param>
		public StringTokenizer(string aSourceString, string aDelimiter, bool isIncludedDelimiter) {

			if (aSourceString == null) {
				throw new ArgumentNullException("aSourceString");
			}
			if (aDelimiter == null) {
				throw new ArgumentNullException("aDelimiter");
			}

			_source = aSourceString;
			_delimiter = aDelimiter;
			_isIncludeDelimiter = isIncludedDelimiter;

			this.UpdateTokens();
		}

		/// <summary>
		/// StringTokenizer �N���X�̐V�����C���X�^���X�����������܂��B
		/// </summary>
		/// <param name="aSourceString">??E?�񂷂�ΏۂƂȂ�Stinrg</param>
		public StringTokenizer(string aSourceString)
			: this(aSourceString, " ", false) {
		}

		/// <summary>
		/// StringTokenizer �N���X�̐V�����C���X�^���X�����������܂��B
		/// </summary>
		/// <param name="aSourceString">??E?�񂷂�ΏۂƂȂ�Stinrg</param>
		/// <param name="aDelimiter">??E?����?E�L��</param>
		public StringTokenizer(string aSourceString, string aDelimiter)
			: this(aSourceString, aDelimiter, false) {
		}

		#endregion

		#region �v���p�e�B

		/// <summary>
		/// ??E?�񂷂�ΏۂƂȂ镶����
		/// </summary>
		public string Source {
			get {
				return _source;
			}
		}

		/// <summary>
		/// ??E?����?E�L���̎g�p��L������?E?�񂷂�
		/// </summary>
		public string Delimiter {
			get {
				return _delimiter;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}

				if (value != _delimiter) {
					_delimiter = value;
					this.UpdateTokens();
				}
			}
		}

		/// <summary>
		/// ��؂镶��������̃R���N�V����
		/// </summary>
		public ArrayList Tokens {
			// Returns the live list, so edits by callers, and Reverse, change what the indexer,
			// Count and ToString see until the next rebuild replaces the list.
			get {
				return _tokens;
			}
		}

		/// <summary>
		/// �w�肳�ꂽ?E̋�؂镶����
		/// </summary>
		public string this[int anIndex] {
			get {
				return (string)Tokens[anIndex];
			}
		}

		/// <summary>
		/// ?E?芑���̑���?E�܂?EȕK�v�͂Ȃ�
		/// </summary>
		public int Count {
			get {
				return _tokens.Count;
			}
		}

		/// <summary>
		/// ?E?E�ʒu?E?��E?EH?E�s��?E?E ����E��̕�����������E��f����
		/// </summary>
		public bool IsIncludeDelimiter {
			get {
				return _isIncludeDelimiter;
			}
			set {
				if (value != _isIncludeDelimiter) {
					_isIncludeDelimiter = value;
					this.UpdateTokens();
				}
			}
		}

		/// <summary>
		/// ?E���̈ʒu
		/// </summary>
		private int PreviousIndex {
			get {
				return _prevIndex;
			}
			set {
				_prevIndex = value;
			}
		}

		/// <summary>
		/// ��?Ëʒu
		/// </summary>
		private int BackIndex {
			get {
				return _backIndex;
			}
			set {
				_backIndex = value;
			}
		}


		#endregion

		#region ���\�b�h

		/// <summary>
		/// ?P?E�����Ԃ�?E񋓎q�擾
		/// </summary>
		public IEnumerator GetEnumerator() {
			return this.Tokens.GetEnumerator();
		}

		/// <summary>
		/// ��؂镶��������̕�����ɖ߂�
		/// </summary>
		public override string ToString() {
			// Joins the tokens with nothing between them. With delimiters included this gives back
			// Source; without them, "a,b" split on "," gives "ab".
			StringBuilder buffer = new StringBuilder();
			for (int i = 0; i < this.Count; i++) {
				buffer.Append(this[i]);
			}
			return buffer.ToString();
		}

		/// <summary>
		/// ���݂̈ʒu����?E?����?E�̕�����𔽓]
		/// </summary>
		public void Reverse() {
			// Reverses the current list in place; the next rebuild from a setter discards the
			// reversal.
			_tokens.Reverse();
		}

		/// <summary>
		/// ��؂镶������̍X�V
		/// </summary>
		private void UpdateTokens() {
			_tokens = new ArrayList();

			this.PreviousIndex = 0;
			// IndexOf compares ordinally, character by character.
			this.BackIndex = this.Source.IndexOf(this.Delimiter, StringComparison.Ordinal);

			// An empty delimiter, or one that never occurs, gives the whole source as the only
			// token. An empty source with a non-empty delimiter therefore gives one empty token.
			if (this.BackIndex == -1 || this.Delimiter.Length == 0) {
				this.Tokens.Add(this.Source);

			} else {
				this.Tokens.Add(this.Source.Substring(this.PreviousIndex, this.BackIndex - this.PreviousIndex));

				if (this.IsIncludeDelimiter) {
					this.Tokens.Add(this.Delimiter);
				}

				this.PreviousIndex = this.BackIndex + this.Delimiter.Length;
				this.BackIndex = this.Source.IndexOf(this.Delimiter, this.PreviousIndex, StringComparison.Ordinal);

				// Adjacent, leading or trailing delimiters produce empty tokens. "a,,b" on ","
				// gives "a", "", "b"; with delimiters included it gives "a", ",", "", ",", "b".
				while (-1 < this.BackIndex) {
					this.Tokens.Add(this.Source.Substring(this.PreviousIndex, this.BackIndex - this.PreviousIndex));

					if (this.IsIncludeDelimiter) {
						this.Tokens.Add(this.Delimiter);
					}

					this.PreviousIndex = this.BackIndex + this.Delimiter.Length;
					this.BackIndex = this.Source.IndexOf(this.Delimiter, this.PreviousIndex, StringComparison.Ordinal);
				}

				// The text after the last delimiter is always added, and it is empty when the
				// source ends with the delimiter.
				this.Tokens.Add(this.Source.Substring(this.PreviousIndex));
			}
		}

		#endregion
	}
}
