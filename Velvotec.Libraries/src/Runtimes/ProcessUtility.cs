/*
 * Starts external programs and shell commands, checks running processes and finds the owner of the
 * foreground window. The two priority-aware launchers build a cmd.exe "start" command line, and
 * the private helpers at the end turn the window style and priority into start switches. The
 * synchronous launcher captures output, while the asynchronous one returns once cmd.exe starts.
 * Other members pass raw text to cmd.exe, run an executable directly, call taskkill, or let
 * ShellExecuteA pick the associated program.
 */
using System;
using System.Diagnostics;
using Windows.APIs;
using Windows.APIs.Shell32;
using Windows.APIs.User32;

namespace Velvotec.Libraries.Runtimes
{
	public static class ProcessUtility
	{
		public static Process GetActiveProcess()
		{
			IntPtr aHandle = User32Api.GetForegroundWindow();

			int anID = 0;
			User32Api.GetWindowThreadProcessId(aHandle, out anID);

			return Process.GetProcessById(anID);
		}

		/// <summary>
		/// Blocks until the program ends and returns what cmd.exe wrote to standard output. For
		/// example, "tool.exe" with parameter " -x ", Hidden and Idle gives the arguments /c start
		/// "" /b /wait /low /min "tool.exe" -x.
		/// </summary>
		public static string ExecuteCommand(string anExecutableFilePath, string aParameter, ProcessWindowStyle aWindowStyle, ProcessPriorityClass aPriority)
		{
			if (anExecutableFilePath.IsNullOrEmpty())
			{
				throw new ArgumentException(anExecutableFilePath.String() + "です。", "anExecutableFilePath");
			}
			string aTrimText = "";
			// A null parameter becomes empty. Otherwise it is trimmed and appended unquoted after
			// the quoted path.
			if (null != aParameter)
			{
				aTrimText = aParameter.Trim();
			}

			string anInterpreter = Environment.SystemDirectory + "\\cmd.exe";

			Process aProcess = new Process();
			aProcess.StartInfo.UseShellExecute = false;
			aProcess.StartInfo.RedirectStandardOutput = true;

			aProcess.StartInfo.FileName = anInterpreter;
			// The empty quoted string fills start's title slot, so the quoted program path is not
			// taken as a window title.
			aProcess.StartInfo.Arguments
				= "/c start \"\" /b /wait " + CreatePriorityParameterString(aPriority) + " " + CreateWindowsStyleParameterString(aWindowStyle) + " \"" + anExecutableFilePath + "\" " + aTrimText;

			aProcess.StartInfo.CreateNoWindow = true;
			aProcess.Start();

			// Reading to the end before waiting keeps a child that fills the redirected pipe from
			// stalling while this thread waits for it to exit.
			string aProcessResponseText = aProcess.StandardOutput.ReadToEnd();
			aProcess.WaitForExit();

			return aProcessResponseText;
		}

		/// <summary>
		/// Without /b and /wait, start returns at once and the program keeps running. The Process
		/// object is neither kept nor returned.
		/// </summary>
		public static void ExecuteCommandByAsynchronous(string anExecutableFilePath, string aParameter, ProcessWindowStyle aWindowStyle, ProcessPriorityClass aPriority)
		{
			if (anExecutableFilePath.IsNullOrEmpty())
			{
				throw new ArgumentException(anExecutableFilePath.String() + "です。", "anExecutableFilePath");
			}
			string aTrimText = "";
			if (null != aParameter)
			{
				aTrimText = aParameter.Trim();
			}

			string anInterpreter = Environment.SystemDirectory + "\\cmd.exe";

			Process aProcess = new Process();
			aProcess.StartInfo.UseShellExecute = false;
			aProcess.StartInfo.RedirectStandardOutput = true;

			aProcess.StartInfo.FileName = anInterpreter;
			aProcess.StartInfo.Arguments
				= "/c start \"\" " + CreatePriorityParameterString(aPriority) + " " + CreateWindowsStyleParameterString(aWindowStyle) + " \"" + anExecutableFilePath + "\" " + aTrimText;

			aProcess.StartInfo.CreateNoWindow = true;
			aProcess.Start();
		}

		/// <summary>
		/// Runs the executable directly, without cmd.exe or redirection, and hands the started
		/// Process to the caller without waiting.
		/// </summary>
		public static Process ExecuteCommand(string anExecutableFilePath, string aParameter)
		{
			if (aParameter == null) { aParameter = ""; }

			Process aProcess = new Process();
			aProcess.StartInfo.UseShellExecute = false;
			aProcess.StartInfo.RedirectStandardOutput = false;

			aProcess.StartInfo.FileName = anExecutableFilePath;
			aProcess.StartInfo.Arguments = aParameter;
			aProcess.StartInfo.CreateNoWindow = true;

			aProcess.Start();

			return aProcess;
		}

		public static string ExecuteWindowsCommand(string aCommandLine)
		{
			string anInterpreter = Environment.SystemDirectory + "\\cmd.exe";

			Process aProcess = new Process();
			aProcess.StartInfo.UseShellExecute = false;
			aProcess.StartInfo.RedirectStandardOutput = true;

			aProcess.StartInfo.FileName = anInterpreter;
			aProcess.StartInfo.Arguments = "/c " + aCommandLine;
			aProcess.StartInfo.CreateNoWindow = true;

			aProcess.Start();

			string aProcessResponseText = aProcess.StandardOutput.ReadToEnd();
			aProcess.WaitForExit();

			return aProcessResponseText;
		}

		/// <summary>
		/// Matches case-insensitively against ProcessName, which has no ".exe" extension. Only the
		/// first process with that name decides the result.
		/// </summary>
		public static bool IsProcessing(string aProcessName)
		{
			foreach (Process aProcess in Process.GetProcesses())
			{
				if (aProcess.ProcessName.ToLower() == aProcessName.Trim().ToLower())
				{
					if (aProcess.HasExited)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			}
			return false;
		}

		public static void Kill(string aProcessName)
		{
			// /t also ends child processes of each match. The call returns as soon as taskkill
			// starts.
			ProcessUtility.ExecuteCommand("taskkill.exe", "/im " + aProcessName + " /t");
		}

		public static void OpenByAssociatedProgram(string aResourcePath)
		{
			ProcessUtility.OpenByAssociatedProgram(aResourcePath, "");
		}

		public static void OpenByAssociatedProgram(string aFilePath, string anArgument)
		{
			ProcessUtility.OpenByAssociatedProgram(aFilePath, anArgument, WindowShowStyleKind.Normal);
		}

		public static void OpenByAssociatedProgram(string aFilePath, WindowShowStyleKind aShowStyleKind)
		{
			ProcessUtility.OpenByAssociatedProgram(aFilePath, "", aShowStyleKind);
		}

		/// <summary>
		/// The shorter overloads end here with an empty argument and Normal style. The return value
		/// of ShellExecuteA is not checked.
		/// </summary>
		public static void OpenByAssociatedProgram(string aResourcePath, string anArgument, WindowShowStyleKind aShowStyleKind)
		{
			//
			// 概要:
			//     関連付けされたアプリケーションを使用してドキュメントまたはファイルを開こうとします。
				IntPtr hwnd = Shell32Api.ShellExecuteA(
						IntPtr.Zero										//ハンドル
						, "open"										//操作コマンド
						, aResourcePath									//実行ファイルのフルパス
						, anArgument									//パラメータ
						, null											//既定のフォルダ
						, (int)aShowStyleKind							//表示方法
					);
		}

		private static string CreateWindowsStyleParameterString(ProcessWindowStyle aWindowStyle)
		{
			switch (aWindowStyle)
			{
				case ProcessWindowStyle.Normal:
					return "";
				case ProcessWindowStyle.Hidden:
				// Hidden and Minimized both map to the same /min switch.
				case ProcessWindowStyle.Minimized:
					return "/min";
				case ProcessWindowStyle.Maximized:
					return "/max";
				default:
					return "";
			}
		}

		private static string CreatePriorityParameterString(ProcessPriorityClass aPriorityClass)
		{
			switch (aPriorityClass)
			{
				case ProcessPriorityClass.Normal:
					return "/normal";
				case ProcessPriorityClass.AboveNormal:
					return "/abovenormal";
				case ProcessPriorityClass.BelowNormal:
					return "/belownormal";
				case ProcessPriorityClass.High:
					return "/high";
				case ProcessPriorityClass.Idle:
					// Idle becomes start's /low, and unlisted values fall back to /normal.
					return "/low";
				case ProcessPriorityClass.RealTime:
					return "/realtime";
				default:
					return "/normal";
			}
		}
	}
}
