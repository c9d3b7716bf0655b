/*
 * Extension methods that drive Win32 window features for forms through User32 calls. They cover
 * alpha transparency and colour-key transparency on layered windows. They also bring a form to the
 * foreground by briefly attaching its thread's input to the foreground window's thread. A separate
 * helper ends a process by ID through WMI's Win32_Process.Terminate. Both CancelTransparent and
 * the double overload end up in the byte SetTransparent overload.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Windows.APIs.User32;

namespace Velvotec.Libraries.UI.Windows
{
	/// <summary>
	/// フォームの拡張メソッドです。
	/// </summary>
	public static class FormExtender
	{
		/// <summary>
		/// 透過エフェクトを解除します。
		/// </summary>
		/// <param name="aTargetForm">透過エフェクトを解除する対象のフォーム</param>
		public static void CancelTransparent(this Form aTargetForm)
		{
			//引数チェック
			Velvotec.Assertions.Expects.ForArgument.That(aTargetForm, "aTargetForm").InstanceIsCreated();

			// This goes through the byte overload, which turns 255 into 254, so the form stays a
			// layered window at alpha 254 rather than fully opaque.
			SetTransparent(aTargetForm, (Byte)255);
		}

		/// <summary>
		/// 指定の透過レベルでフォームを透過させます。
		/// </summary>
		/// <param name="aTargetForm">透過を適応するフォーム</param>
		/// <param name="aTransparentLevel">透過レベルは0から255の間</param>
		public static void SetTransparent(this Form aTargetForm, Byte aTransparentLevel)
		{
			//透過率が255の場合は254に置き換える
			if (aTransparentLevel == 255)
				aTransparentLevel = 254;

			//透過プロパティがfalseなら
			if (!aTargetForm.AllowTransparency)
			{
				// Setting AllowTransparency gives the form the layered window style that
				// SetLayeredWindowAttributes needs.
				aTargetForm.AllowTransparency = true;
			}
			//透過実行
			User32Api.SetLayeredWindowAttributes(aTargetForm.Handle, 0, aTransparentLevel, LayeredWindowFlags.LWA_ALPHA);
		}


		/// <summary>
		/// 指定の透過レベルでフォームを透過させます。
		/// </summary>
		/// <param name="aTargetForm">透過を適応するフォーム</param>
		/// <param name="aTransparentLevel">透過レベルは0から1の間</param>
		public static void SetTransparent(this Form aTargetForm, Double aTransparentLevel)
		{
			//引数チェック
			Velvotec.Assertions.Expects.ForArgument.That(aTargetForm, "aTargetForm").InstanceIsCreated();

			Byte value = 0;
			// Scales the range 0 to 1 to a byte: 1 or more gives 255 (then 254 in the byte
			// overload), and 0.5 gives 127.5, which is truncated to 127.
			if (1 <= aTransparentLevel)
			{
				value = 255;
			}
			else
			{
				value = (Byte)(aTransparentLevel * 255);
			}
			SetTransparent(aTargetForm, value);
		}


		/// <summary>
		/// 指定された透過色に合わせて背景色をマスクする透過を指定フォームから適応します。
		/// </summary>
		/// <param name="aTargetForm">透過を適応するフォーム</param>
		/// <param name="aTransparentColor">指定された透過色</param>
		public static void SetPartTranspalent(this Form aTargetForm, Color aTransparentColor)
		{
			//引数チェック
			Velvotec.Assertions.Expects.ForArgument.That(aTargetForm, "aTargetForm").InstanceIsCreated();

			//透過プロパティがfalseなら
			if (!aTargetForm.AllowTransparency)
			{
				// Same layered-window need as above; with only LWA_COLORKEY set, the alpha
				// argument 0 is ignored, and pixels matching the COLORREF from
				// ColorTranslator.ToWin32 become transparent.
				aTargetForm.AllowTransparency = true;
			}
			//透過実行
			User32Api.SetLayeredWindowAttributes(aTargetForm.Handle, ColorTranslator.ToWin32(aTransparentColor), 0, LayeredWindowFlags.LWA_COLORKEY);
		}

		/// <summary>
		/// 画面中心に指定のフォームを移動させます。
		/// </summary>
		/// <param name="aTargetForm">移動させるフォーム</param>
		public static void MoveToCenter(this Form aTargetForm)
		{
			//プライマリスクリーンの幅
			var WidthHarf = (Velvotec.Libraries.UI.Devices.Screen.PrimaryScreenSize.Width - aTargetForm.Width) / 2;
			//プライマリスクリーンの高さ
			var HeightHarf = (Velvotec.Libraries.UI.Devices.Screen.PrimaryScreenSize.Height - aTargetForm.Height) / 2;
			//指定のフォームを移動
			aTargetForm.Location = new Point(WidthHarf, HeightHarf);
		}

		/// <summary>
		/// 指定したフォームを唯一のアクティブウィンドウにします。
		/// </summary>
		public static void SetForegroundWindow(this Form aForm)
		{
			//引数チェック
			Velvotec.Assertions.Expects.ForArgument.That(aForm, "aForm").InstanceIsCreated();

			//最前面の取得
			var foreThreadId = global::Windows.APIs.User32.User32Api.GetWindowThreadProcessId(global::Windows.APIs.User32.User32Api.GetForegroundWindow(), IntPtr.Zero);//スレッドID取得
			// This is the Win32 thread id of the form's window, as AttachThreadInput takes.
			var thisThreadId = global::Windows.APIs.User32.User32Api.GetWindowThreadProcessId(aForm.Handle, IntPtr.Zero);
			// Attaching this form's input to the foreground thread lets Activate and
			// SetForegroundWindow take effect while another thread owns the foreground; the
			// attachment is undone right after.
			global::Windows.APIs.User32.User32Api.AttachThreadInput(thisThreadId, foreThreadId, true);
			aForm.Activate();
			//最前面の変更
			global::Windows.APIs.User32.User32Api.SetForegroundWindow(aForm.Handle);
			global::Windows.APIs.User32.User32Api.AttachThreadInput(thisThreadId, foreThreadId, false);
		}

		/// <summary>
		/// 指定のフォームにアクティブウィンドウを設定します。
		/// </summary>
		/// <param name="aForm">検証元のフォーム</param>
		public static void Active(this Form aForm)
		{
			//前提
			if (aForm == null || aForm.IsDisposed)
				return;

			//最前線へ移動させて
			aForm.BringToFront();

			//Window構成要素を関連付けるスレッドのハンドルを返す
			var foreThreadId = global::Windows.APIs.User32.User32Api.GetWindowThreadProcessId(global::Windows.APIs.User32.User32Api.GetForegroundWindow(), IntPtr.Zero);//スレッドID取得
			var thisThreadId = global::Windows.APIs.User32.User32Api.GetWindowThreadProcessId(aForm.Handle, IntPtr.Zero);

			//アクティブウィンドウの入力を同期させるスレッドをアタッチまたはデタッチします。
			//2つのスレッドを対象に同期をとります。
			//異なるスレッドの場合
			if (foreThreadId != thisThreadId)
			{
				// Input is attached, from the foreground thread to the form's thread, only when
				// the two threads differ; a same-thread call goes straight to SetForegroundWindow.
				global::Windows.APIs.User32.User32Api.AttachThreadInput(foreThreadId, thisThreadId, true);
				global::Windows.APIs.User32.User32Api.SetForegroundWindow(aForm.Handle);
				global::Windows.APIs.User32.User32Api.AttachThreadInput(foreThreadId, thisThreadId, false);
			}
			else
			{
				global::Windows.APIs.User32.User32Api.SetForegroundWindow(aForm.Handle);
			}
		}

		#region プロセス

		/// <summary>
		/// プロセスを強制終了します。
		/// </summary>
		/// <param name="aProcessID">強制終了するプロセス</param>
		public static void TerminateProcess(int aProcessID)
		{
			//Win32_Processからプロセスを選択するクエリを作成して実行する
			System.Management.ManagementScope scope = new System.Management.ManagementScope(@"\\.\ROOT\CIMV2");
			// Connects to the root\cimv2 namespace on the local machine before querying.
			scope.Connect();

			// The integer ID is formatted straight into the WQL; an ID with no running process
			// gives an empty collection, and the method then does nothing.
			System.Management.ObjectQuery query = new System.Management.ObjectQuery(
					string.Format("SELECT * FROM Win32_Process WHERE ProcessID = {0}", aProcessID)
			);
			System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, query);
			System.Management.ManagementObjectCollection processCollection = searcher.Get();

			foreach (System.Management.ManagementObject process in processCollection)
			{
				//プロセスを強制終了する
				System.Management.ManagementBaseObject obj;
				obj = process.GetMethodParameters("Terminate");
				// Reason is the exit code the terminated process reports.
				obj["Reason"] = 0;
				process.InvokeMethod("Terminate", obj, null);
			}
		}

		#endregion プロセス
	}
}
