/*
 * Supplies small multi-line ASCII pictures as static read-only string properties. Rows are joined
 * with System.Environment.NewLine, so the line breaks match the platform the code runs on. Each
 * getter builds its string on every call, and none of them holds state.
 */
namespace Velvotec.Libraries.Text {
	/// <summary>
	/// simple ASCII Art Provider
	/// </summary>
	public static class AsciiArtProvider {

		#region �v���p�e�B

		/// <summary>
		/// �y���M���p�̕�����
		/// </summary>
		public static string Penguin {
			get {
				return 
				   "(o_" + System.Environment.NewLine +
				   "//)" + System.Environment.NewLine + 
				   "V_/_";
			}
		}

		/// <summary>
		/// ���������p�̕�����
		/// </summary>
		public static string SmallBird {
			get {
				return 
				   ">o)" + System.Environment.NewLine +
				   "(_>";
			}
		}

		/// <summary>
		/// ���p�̕�����
		/// </summary>
		public static string Bird {
			get {
				// Each doubled backslash here is a C# escape, so the returned picture has a single
				// backslash at that spot; the first row prints as three spaces and two
				// backslashes.
				return
				   "   \\\\" + System.Environment.NewLine + 
				   "   (o>" + System.Environment.NewLine + 
				   "\\\\_//)" + System.Environment.NewLine + 
				   " \\_/_)" + System.Environment.NewLine + 
				   "  _|_ ";
			}
		}

		/// <summary>
		/// �f�蕶��(ascii art)
		/// </summary>
		public static string Pig {
			get {
				return
				   "  ,,__" + System.Environment.NewLine +
				   "c''   )-" + System.Environment.NewLine +
				   "  ''''  ";
			}
		}

		/// <summary>
		/// �����p�̕�����
		/// </summary>
		public static string Fish {
			get {
				return "<'))><";
			}
		}

		/// <summary>
		/// �C���J�p�̕�����
		/// </summary>
		public static string Dolphin {
			get {
				return
				   "  _../|_" + System.Environment.NewLine +
				   "_'__   _~-." + System.Environment.NewLine +
				   "     \\'  ~-`\\._" + System.Environment.NewLine +
				   "           |/~`";
			}
		}

		#endregion
	}
}
