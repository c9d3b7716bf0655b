/*
 * Keeps a selection over a fixed source string as a start and an end position, both inclusive, and
 * moves it by offsets or by keyword searches. Every move method goes through MoveSelection, which
 * turns -1, the IndexOf not-found value, into SourceLength and never lets the end fall before the
 * start. A start at or past SourceLength marks the selection as outside the text: SelectionText is
 * then null and IsContains is false. Both positions start at 0, and the public setters store any
 * value without checks.
 */
using System;

namespace Velvotec.Libraries.Text {
	/// <summary>
	/// �����I��?E?[�e?E�B���e�B
	/// </summary>
	public class TextSelector {

		#region �����o�ϐ�

		/// <summary>
		/// ?W�\�\�I���G���A?E?E�̏I���?E?
		/// </summary>
		private int _endPosition = 0;

		/// <summary>
		/// ?P?E�\�����ꂽ�����̒���
		/// </summary>
		private readonly int _sourceLength = 0;

		/// <summary>
		/// ?W�\�\�����̑Ώۂ̎���
		/// </summary>
		private readonly string _source;

		/// <summary>
		/// ?W�\�\�I���G���A?E?E�̏I���?E?
		/// </summary>
		private int _startPosition = 0;

		#endregion

		#region �R���X�g���N�^

		/// <summary>
		/// TextSelector �N���X�̐V�����C���X�^���X�����������܂��B
		/// </summary>
		/// <param name="aSourceText">�����I��?E?[�e?E�B���e�B���g�p����؂蕶����</param>
		public TextSelector(string aSourceText) {
			if (aSourceText == null) {
				throw new ArgumentNullException("aSourceText");
			}

			_source = aSourceText;
			_sourceLength = aSourceText.Length;
		}

		#endregion

		#region �v���p�e�B

		/// <summary>
		/// ?W�\�\�I��?�E[?W�\�\�ʒu
		/// </summary>
		public int EndPosition {
			get {
				return _endPosition;
			}
			set {
				_endPosition = value;
			}
		}

		/// <summary>
		/// Selector���͈͓��ɂ��邩�ǂ�����Ԃ�
		/// </summary>
		public bool IsOverSection {
			get {
				// True when StartPosition is at or beyond SourceLength. SourceLength is where
				// MoveSelection parks a start of -1 from a failed search.
				if (this.StartPosition >= this.SourceLength) {
					return true;
				} else {
					return false;
				}
			}
		}

		public int StartPosition {
			get {
				return _startPosition;
			}
			set {
				_startPosition = value;
			}
		}

		/// <summary>
		/// ?W�\�\?E�\����?E̗�����
		/// </summary>
		public int SelectionLength {
			get {
				// Counts both ends, so start 2 and end 4 give 3. Only when the span exceeds
				// SourceLength is one less reported.
				int length = EndPosition - StartPosition + 1;

				//?W�\�\�I?�[�ʒu?E?�q�ʒu�𒴂��Ă���ꍇ
				if (this.SourceLength < (this.EndPosition - this.StartPosition)) {
					length = EndPosition - StartPosition;
				}

				return length;
			}
			set {
				if (value <= -1) {
					throw new ArgumentOutOfRangeException("-1 ??", "value");
				}

				// Keeps the start and moves the end; a value of 0 puts the end one before the
				// start.
				this.EndPosition = StartPosition + value - 1;
			}
		}

		/// <summary>
		/// ?W�\�\?E�\����?E̕�����
		/// </summary>
		public string SelectionText {
			get {
				//?W�\�\?E͈͓���?E�Ȃ����null �߂�
				if (this.IsOverSection) {
					return null;
				}

				//?W�\�\�J�n�ʒu�ƈړ����Ă���ʒu����?E?�o
				int length = this.EndPosition - this.StartPosition + 1;
				// An end of SourceLength, as a failed search leaves it, would reach one character
				// past the text, so the length is cut by one. For "abcdef" with start 2 and end 6
				// the length is 5; 2 + 5 > 6, so it becomes 4 and the result is "cdef".
				if (this.SourceLength < (this.StartPosition + length)) {
					--length;
				}

				return this.Source.Substring(this.StartPosition, length);
			}
		}

		/// <summary>
		/// �؂蕶����
		/// </summary>
		public string Source {
			get {
				return _source;
			}
		}

		/// <summary>
		/// ?E?E©������̒���
		/// </summary>
		public int SourceLength {
			get {
				return _sourceLength;
			}
		}

		/// <summary>
		/// ?W�\�\�I���G���A?E?E�̊J�n�?E?�[�ܒ����Ɏw�肳�ꂽ�����񂪂��邩�ǂ�����Ԃ�
		/// </summary>
		public bool IsContains(string aKeyword) {
			if (aKeyword == null) {
				throw new ArgumentNullException("aKeyword");
			}

			// IsOverSection is tested first, so SelectionText is never null when IndexOf runs on
			// it.
			if (this.IsOverSection || this.SelectionText.IndexOf(aKeyword) == -1) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// �w�肳�ꂽ���������A�I��?|?[?W�\�\�ʒu�ƑI����͈͂̑S�Ă�?E?�񂷂�
		/// </summary>
		/// <param name="aMoveLength">��?E񂳂���?E?</param>
		public void Move(int aMoveLength) {
			this.MoveSelection(this.StartPosition + aMoveLength, this.EndPosition + aMoveLength);
		}

		/// <summary>
		/// �w�肳�ꂽ���������A�I��?|?[?W�\�\�ʒu�ƑI����͈͂̑S�Ă�?E?�񂷂�
		/// (aSelectionLength �̓}�C�i�X�ł�OK)
		/// </summary>
		/// <param name="aMoveLength">�I����?|?[?W�\�\�ʒu��?E?�񂷂�?E?</param>
		/// <param name="aSelectionLength">�V�����I��͈۷�̍��������邩�̽Ұ��</param>
		public void Move(int aMoveLength, int aSelectionLength) {
			// The new end is measured from the new start, so a negative length puts the end before
			// the start, and MoveSelection then clamps it to the start.
			this.MoveSelection(this.StartPosition + aMoveLength, this.StartPosition + aMoveLength + aSelectionLength);
		}

		/// <summary>
		/// ?W�\�\�I���G���A?E?E?E?W�\�\�ʒu�����o�����Ƃ�?E?W�\�\�ʒu�ɂ���
		/// </summary>
		/// <param name="aKeyword"></param>
		public void MoveStartPositionByKeyword(string aKeyword) {

			//�����Ŏw��
			if (aKeyword == null) {
				throw new ArgumentNullException("aKeyword");
			}

			//��̕�����͑Ώۊ??E�O
			if (aKeyword.Trim().Length == 0) {
				throw new ArgumentException("��ł��B", "aKeyword");
			}

			//?W�\�\�I���G���A?E?E�̊J�n�?E?�[�܂ŁA�w�肳�ꂽ�����񂪂��邩�ǂ�����Ԃ�
			int offset = this.Source.IndexOf(aKeyword, this.StartPosition);

			//?E?V������?W�\�\�����̍X�V
			this.MoveSelection(offset, this.EndPosition);
		}

		/// <summary>
		/// ?W�\�\�I���G���A?E?E�̏I���?E?[?W�\�\�ʒu�����o�����Ƃ�?E?W�\�\�ʒu�ɂ���
		/// </summary>
		/// <param name="aKeyword"></param>
		public void MoveEndPositionByKeyword(string aKeyword) {

			//�����Ŏw��
			if (aKeyword == null) {
				throw new ArgumentNullException("aKeyword");
			}

			//��̕�����͑Ώۊ??E�O
			if (aKeyword.Trim().Length == 0) {
				throw new ArgumentException("��ł��B", "aKeyword");
			}

			//?W�\�\�I���G���A?E?E�̊J�n�?E?�[�܂ŁA�Ώۂ̕����񂪂��邩�ǂ�����Ԃ�
			int offset = this.Source.IndexOf(aKeyword, this.StartPosition);

			//?E?V������?W�\�\�����̍X�V
			this.MoveSelection(this.StartPosition, offset);
		}

		/// <summary>
		/// �w�肳�ꂽ������̊Ԃ�?W�\�\��?�񂷂�
		/// </summary>
		public void MovePositionByKeyword(string aStartKeyword, string anEndKeyword) {
			if (aStartKeyword == null) {
				throw new ArgumentNullException("aStartKeyword");
			}
			if (anEndKeyword == null) {
				throw new ArgumentNullException("anEndKeyword");
			}

			//�w�肳�ꂽ�����������ʒu�ɂȂ�
			int start = this.Source.IndexOf(aStartKeyword, this.StartPosition);
			// The end keyword is searched for only after the start keyword, and the end lands on
			// its first character, which the inclusive end keeps. "hello world" with "hello" and
			// "world" gives 0 and 6, so the selection is "hello w".
			int end = (start == -1) ? -1 : this.Source.IndexOf(anEndKeyword, start + aStartKeyword.Length);

			//?E?V������?W�\�\�����̍X�V
			this.MoveSelection(start, end);
		}

		public void MoveSelection(int aStartPosition, int anEndPosition) {
			int start = 0;
			int end = 0;

			if (aStartPosition <= -1) {
				start = this.SourceLength;
			} else {
				start = aStartPosition;
			}

			if (anEndPosition <= -1) {
				end = this.SourceLength;
			} else {
				end = anEndPosition;
			}

			// This clamp means a start that fell to SourceLength pulls the end there too.
			if (end < start) {
				end = start;
			}

			this.StartPosition = start;
			this.EndPosition = end;
		}

		/// <summary>
		/// ?W�\�\�ʒu��S�Ă̎�?
		/// </summary>
		public void SelectAll() {
			this.StartPosition = 0;
			// The end is inclusive, hence SourceLength - 1; an empty source gives 0 and -1.
			this.EndPosition = this.SourceLength - 1;
		}

		#endregion
	}
}
