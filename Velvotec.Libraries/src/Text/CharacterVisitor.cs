/*
 * Walks a fixed text with a movable cursor, CurrentIndex, and answers questions about the
 * character under it and the text around it. Either constructor sets the text once; after that
 * only the cursor moves. The value -1 is an off-text marker: MoveNext, MovePrevious and the search
 * methods leave the cursor there when they run out of text, and IsOverIndex reports it. Members
 * that read Current or call IsCurrentStartWith need the cursor on a real character, so check
 * IsOverIndex after a move before using them.
 */
using System;
using System.Text;

using Velvotec.Assertions;
using Velvotec.Assertions.Constraints;
using System.Collections.Generic;

namespace Velvotec.Libraries.Text {
	/// <summary>
	/// The cursor starts at 0. For an empty text, IsOverIndex already reports that position as
	/// off-text.
	/// </summary>
	public class CharacterVisitor  {
		#region �����o�ϐ�

		/// <summary>
		/// ?E���̕�����̒���
		/// </summary>
		private readonly int _length;

		/// <summary>
		/// ������
		/// </summary>
		private readonly string _text;

		/// <summary>
		/// ?E?E
		/// </summary>
		private int _currentIndex;

		#endregion

		#region �R���X�g���N�^

		/// <summary>
		/// Enumerates the sequence once into a string, so later changes to the source sequence do
		/// not reach this visitor.
		/// </summary>
		public CharacterVisitor(IEnumerable<char> someCharacters) {
			Expects.ForArgument.That((object)someCharacters, "someCharacters").InstanceIsCreated();

			StringBuilder temp = new StringBuilder();
			foreach (char c in someCharacters) {
				temp.Append(c);
			}

			_text = temp.ToString();
			_length = temp.Length;
		}

		public CharacterVisitor(string aString) {
			Expects.ForArgument.That(aString, "aString").InstanceIsCreated();
			_text = aString;
			_length = aString.Length;
		}

		#endregion

		#region �v���p�e�B

		/// <summary>
		/// ?E?E�ʒu�̕���
		/// </summary>
		public char Current {
			// Reads one character through a one-character Substring. The index must lie between 0
			// and Length-1, otherwise Substring throws ArgumentOutOfRangeException, and that
			// includes the -1 marker.
			get {

				//String�̃R�s�[���������Ă���̂Œ���!
				return Convert.ToChar(Text.Substring(CurrentIndex, 1));
			}
		}

		/// <summary>
		/// ?E?E�ʒu�̃C���f?E�b�N�X
		/// </summary>
		public int CurrentIndex {
			get {
				return _currentIndex;
			}
			// Accepts -1 through Length inclusive, so both the off-text marker and the position
			// just past the last character can be stored.
			set {
				Expects.ForArgument.That(value, "value").IsGreaterThanOrEqualTo(-1);
				Expects.ForArgument.That(value, "value").IsLessThanOrEqualTo(Length);
				_currentIndex = value;
			}
		}

		/// <summary>
		/// ?E?E�ʒu����������̍ŏI�ʒu�܂ł̕�����
		/// </summary>
		public string CurrentText {
			get {
				// Returns the text from the cursor to the end, which is empty at Length; "hello"
				// with the cursor at 3 gives "lo".
				return Text.Substring(CurrentIndex, Length - CurrentIndex);
			}
		}

		/// <summary>
		/// ?E?E�ʒu��O�̕�����
		/// </summary>
		public string CurrentBackText {
			get {
				// Returns only the characters before the cursor; "hello" at 3 gives "hel".
				if (CurrentIndex.IsZero()) {
					return "";
				} else {
					return Text.Substring(0, CurrentIndex);
				}
			}
		}

		/// <summary>
		/// ?E������̒��̃?E?E�ʒu�̑O�̍��W���L����
		/// </summary>
		public bool HasNext {
			get {
				// True only when a character follows the current one. With "abc", index 1 gives
				// true; index 2, the last character, gives false, and so does -1.
				if ((-1 < CurrentIndex) && (CurrentIndex < Length - 1)) {
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// ?E?E�ʒu����Ɉړ��ł����E̗L����
		/// </summary>
		public bool HasPrevious {
			get {
				if (0 < CurrentIndex) {
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// ?E?E�ʒu���̕�����?E�p����͉p�������E�f
		/// </summary>
		public bool IsCurrentAlphabet {
			get {
				return Current.IsAlphabet();
			}
		}

		/// <summary>
		/// ?E?E�ʒu���̕�����?E(????�j?E?E�`�F�b�N
		/// </summary>
		public bool IsCurrentNumber {
			get {
				return Current.IsNumber();
			}
		}

		/// <summary>
		/// ���݈ʒu���󔒕�������
		/// </summary>
		public bool IsCurrentSpace {
			get {
				if (Current == ' ') {
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// ?E?E�ʒu���[�\�̗L����
		/// </summary>
		public bool IsOverIndex {
			get {
				// The setter keeps the index at or below Length, so this is true only at -1 and at
				// Length.
				if ((CurrentIndex <= -1) || (Length <= CurrentIndex)) {
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// ?E������̒���
		/// </summary>
		public int Length {
			get {
				return Text.Length;
			}
		}

		/// <summary>
		/// ?E?E�ʒu�̎��̕���
		/// </summary>
		public char NextCharacter {
			get {

				//String�̃R�s�[���������Ă���̂Œ���!
				if (HasNext) {
					// Peeks ahead without moving the cursor. Throws on the last character and at
					// -1, because HasNext is false there.
					return Convert.ToChar(Text.Substring(CurrentIndex + 1, 1));
				} else {
					throw new InvalidOperationException("����?EE���݂��܂���B");
				}
			}
		}

		/// <summary>
		/// ?E?E�ʒu�̑O�̕���
		/// </summary>
		public char PreviousCharacter {
			get {

				//String�̃R�s�[���������Ă���̂Œ���!
				if (HasPrevious) {
					// Peeks back without moving the cursor; throws at index 0 and at -1.
					return Convert.ToChar(Text.Substring(CurrentIndex - 1, 1));
				} else {
					throw new InvalidOperationException("�O��?EE���݂��܂���B");
				}
			}
		}

		/// <summary>
		/// ?E?E�Ώۂ̕�����
		/// </summary>
		public string Text {
			get {
				return _text;
			}
		}

		#endregion

		#region ���\�b�h
		/// <summary>
		/// ?E?E�ʒu����?E?E�ʒu�ƌ��肵���w��̈ʒu�̊Ԃ��w����邱�Ƃ�?E�������E̕�����
		/// </summary>
		/// <param name="aStringLength">�w����镶����̒���</param>
		/// <returns>?E?E�ʒu����w�肳�ꂽ?E?E�ʒu�̊Ԃ�?E�����E񂾕�����</returns>
		public string GetCurrentString(int aStringLength) {

			//�����Ŏw��ł�������?E͈̔͊O
			if (aStringLength <= -1) {
				throw new ArgumentOutOfRangeException("-1 �ȉ��ł�", "aStringLength");
			}

			// If the span would run past the end, the rest of the text is returned, so the result
			// can be shorter than requested. Example: "hello" at 3 with length 5 gives 8 > 5 and
			// returns "lo".
			if (Length < CurrentIndex + aStringLength) {
				return Text.Substring(CurrentIndex);

			} else {
				return Text.Substring(CurrentIndex, aStringLength);

			}

		}

		/// <summary>
		/// �w�肳�ꂽ�͈͂̕�������擾
		/// </summary>
		/// <param name="aStartIndex">����?EB�ʒu</param>
		/// <param name="aLastIndex">���[?EB�ʒu</param>
		public string GetSectionString(int aStartIndex, int aLastIndex) {
			if (aStartIndex < 0) {
				throw new ArgumentOutOfRangeException("0 �����ł�", "aStartIndex");
			}
			if (Length < aStartIndex) {
				throw new ArgumentOutOfRangeException("?E���ȏ�ł�", "aStartIndex");
			}
			if (aLastIndex < 0) {
				throw new ArgumentOutOfRangeException("0 �����ł�", "aLastIndex");
			}
			if (Length < aLastIndex) {
				throw new ArgumentOutOfRangeException("?E���ȏ�ł�", "aLastIndex");
			}

			// Both indexes are inclusive and their order does not matter, because a negative
			// difference starts the slice at aLastIndex. On "abcdef", (1, 3) and (3, 1) both give
			// "bcd", and (2, 2) gives "c".
			int temp = aLastIndex - aStartIndex;
			if (temp == 0) {
				return Text.Substring(aStartIndex, 1);

			} else {
				if (0 < temp) {
					return Text.Substring(aStartIndex, 1 + aLastIndex - aStartIndex);
				} else {
					return Text.Substring(aStartIndex + temp, 1 + aStartIndex - aLastIndex);
				}
			}
		}

		/// <summary>
		/// ������ɑ�����������邩
		/// </summary>
		/// <param name="aChar">����</param>
		public bool IsContains(char aChar) {
			// Searches the whole text, so the cursor position has no effect on the result.
			if (-1 < Text.IndexOf(aChar)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// ?E?E�ʒu����̕�����������܂܂�邩�ǂ�����Ԃ�
		/// </summary>
		public bool IsContains(string aString) {
			//�����Ŏw��ł�������?E͈̔͊O
			if (aString == null) {
				throw new ArgumentNullException("aString");
			}
			//��̕�����͑Ώۊ??E�O
			if (aString.Length == 0) {
				throw new ArgumentException("��ł��B", "aString");
			}

			// String.IndexOf(string) compares using the current culture, whereas StringTokenizer
			// uses an ordinal search.
			if (-1 < Text.IndexOf(aString)) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// ���݈ʒu���̕�����?E�w�肳�ꂽ?E�����܂ނ�?E?�񂷂�
		/// </summary>
		/// <param name="aCharacter">���݈ʒu�Ɣ��f���镶��</param>
		/// <returns>���݈ʒu���̕�����?E�w�肳�ꂽ?E�����܂ގꍇTrue�A�����łȂ��ꍇFalse</returns>
		public bool IsCurrentCharacter(char aCharacter) {
			if (IsOverIndex) {
				throw new InvalidOperationException("���݈ʒu��?EE�E����E�Ă��܂�");
			}
			if (aCharacter == Current) {
				return true;
			} else {
				return false;
			}
		}

		/// <summary>
		/// ?E?E�ʒu�Ɏw�肳�ꂽ?E����,������n�܂邩�ǂ�����Ԃ�
		/// </summary>
		public bool IsCurrentStartWith(string aSearchString) {
			//�����Ŏw��ł�������?E͈̔͊O
			if (aSearchString == null) {
				throw new ArgumentNullException("aSearchString");
			}

			//��̕�����͑Ώۊ??E�O
			if (aSearchString.Length == 0) {
				throw new ArgumentException("��ł��B", "aSearchString");
			}
			if (IsOverIndex) {
				throw new InvalidOperationException("���݈ʒu��?EE�E?E�͂���܂���B");
			}

			// Slices at most aSearchString.Length characters from the cursor. Near the end the
			// slice is shorter, so the test fails: "hello" at 3 slices "lo", which does not start
			// with "low".
			int length = aSearchString.Length;
			string targetString = GetCurrentString(length);

			return targetString.StartsWith(aSearchString);
		}

		/// <summary>
		/// ?E?E�ʒu����?E?�񂷂�
		/// </summary>
		public void MoveNext() {
			// Stepping past the last character goes to -1, not to Length. That is what ends the
			// forward loops in MoveTo and MoveToAlphabetCharacter.
			if (HasNext) {
				CurrentIndex++;
			} else {
				CurrentIndex = -1;

			}
		}

		/// <summary>
		/// ?E?E�ʒu��O�Ɉړ�����
		/// </summary>
		public void MovePrevious() {
			// Stepping back from index 0 also lands on -1, which ends the backward scans.
			if (HasPrevious) {
				CurrentIndex--;
			} else {
				CurrentIndex = -1;
			}
		}

		/// <summary>
		/// �w�肳�ꂽ?E������܂Ŗ߂�
		/// </summary>
		public void MovePreviousTo(char aCharacter) {
			// Checks the current character first, then walks back; if there is no match, the
			// cursor ends on -1.
			while (!IsOverIndex) {
				if (Current == aCharacter) {
					return;
				} else {
					MovePrevious();
				}
			}
		}

		/// <summary>
		/// ?E?E�ʒu����w�肳�ꂽ?E?E�܂Ŗ߂�
		/// </summary>
		public void MovePreviousTo(string aString) {
			Expects.ForArgument.That(aString, "aString").HasCharacter();

			// The current position is tested before the first step back, so the cursor must start
			// on a real character. A match leaves the cursor at the start of the found string.
			while (!IsCurrentStartWith(aString)) {
				MovePrevious();
				if (IsOverIndex) {
					CurrentIndex = -1;
					return;
				}
			}
		}

		/// <summary>
		/// �w�肵��?E?�ʒu�ɐݒ�
		/// </summary>
		public void MoveTo(char aTargetCharacter) {
			// Stops on the first match at or after the cursor, or ends on -1 if there is none.
			while (!IsOverIndex) {
				if (IsCurrentCharacter(aTargetCharacter)) {
					return;
				} else {
					MoveNext();
				}
			}
		}

		/// <summary>
		/// �w�肳�ꂽ?E���܂Ői�߂�
		/// </summary>
		public void MoveTo(string aTargetString) {
			if (aTargetString == null) {
				throw new ArgumentNullException("aTargetString");
			}

			// Stops where the text from the cursor starts with the target. IsCurrentStartWith
			// rejects an empty target, and no match leaves the cursor on -1.
			while (!IsOverIndex) {
				if (IsCurrentStartWith(aTargetString)) {
					return;
				} else {
					MoveNext();
				}
			}
		}

		/// <summary>
		/// ?�̉�������?E?�񂷂�
		/// </summary>
		public void MoveToAlphabetCharacter() {
			// A cursor already on a letter stays where it is; if no letter lies ahead, the cursor
			// ends on -1.
			while (!IsCurrentAlphabet) {
				MoveNext();
				if (IsOverIndex) {
					CurrentIndex = -1;
					return;
				}
			}
		}

		/// <summary>
		/// ?E?E�ʒu����O���̋󔒂܂Ŗ߂�
		/// </summary>
		public void MoveToLastSpace() {
			// Finds the next space, then advances while two spaces start at the cursor, so it
			// stops on the last space of a run. In "ab   cd" it goes to 2, then 3, then 4, and
			// stops because " c" is not two spaces.
			MoveTo(' ');
			while (IsCurrentStartWith("  ")) {
				MoveNext();
			}
		}

		#endregion
	}
}
