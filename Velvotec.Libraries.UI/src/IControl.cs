namespace Velvotec.Libraries.UI {
	/// <summary>
	/// The part of a Windows Forms control that the library's layout engines call back on; a
	/// Control subclass implements it with Control's own member.
	/// </summary>
	public interface IControl {
		void ResumeLayout();
	}
}
