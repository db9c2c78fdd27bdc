using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using TeamEXPRO.Utility;

namespace TeamEXPRO
{
	/// <summary>
	/// The Windows calls the program makes (shell32, uxtheme, user32). Where those libraries are
	/// absent, as under Mono on Linux, the theme and list-view-style calls are skipped and
	/// ShowFileProperties shows a plain message box with the file's name, size, dates and
	/// attributes, standing in for the shell's properties dialog.
	/// </summary>
	internal static class NativeMethods
	{
		public const int LVM_SETEXTENDEDLISTVIEWSTYLE = 0x1000 + 54;
		public const int LVS_EX_CHECKBOXES = 0x00000004;
		public const int LVS_EX_FULLROWSELECT = 0x00000020;
		public const int LVS_EX_DOUBLEBUFFER = 0x00010000;

		private const uint SEE_MASK_INVOKEIDLIST = 0x0000000C;
		private const int SW_SHOW = 5;

		private static readonly bool HasWindowsLibraries =
			Environment.OSVersion.Platform != PlatformID.Unix && Environment.OSVersion.Platform != PlatformID.MacOSX;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private struct SHELLEXECUTEINFO
		{
			public int cbSize;
			public uint fMask;
			public IntPtr hwnd;
			public string lpVerb;
			public string lpFile;
			public string lpParameters;
			public string lpDirectory;
			public int nShow;
			public IntPtr hInstApp;
			public IntPtr lpIDList;
			public string lpClass;
			public IntPtr hkeyClass;
			public uint dwHotKey;
			public IntPtr hIcon;
			public IntPtr hProcess;
		}

		[DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "ShellExecuteExW")]
		private static extern bool ShellExecuteEx(ref SHELLEXECUTEINFO lpExecInfo);

		[DllImport("uxtheme.dll", CharSet = CharSet.Unicode, EntryPoint = "SetWindowTheme")]
		private static extern int NativeSetWindowTheme(IntPtr hWnd, string pszSubAppName, string pszSubIdList);

		[DllImport("user32.dll", EntryPoint = "SendMessageW")]
		private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		public static int SetWindowTheme(IntPtr hWnd, string subAppName, string subIdList)
		{
			return HasWindowsLibraries ? NativeSetWindowTheme(hWnd, subAppName, subIdList) : 0;
		}

		public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			return HasWindowsLibraries ? NativeSendMessage(hWnd, msg, (IntPtr)wParam, (IntPtr)lParam) : IntPtr.Zero;
		}

		/// <summary>
		/// Prepares a shell start of a document. Mono on Linux runs only executables through the
		/// shell, so there the desktop's opener, xdg-open, is started with the document instead.
		/// </summary>
		public static void UseDesktopOpener(ProcessStartInfo startInfo)
		{
			if (!HasWindowsLibraries)
			{
				startInfo.Arguments = "\"" + startInfo.FileName + "\"";
				startInfo.FileName = "xdg-open";
				startInfo.UseShellExecute = false;
			}
		}

		/// <summary>
		/// Opens the shell's properties dialog for the file; without the shell, a message box with
		/// the same basic facts stands in for it.
		/// </summary>
		public static void ShowFileProperties(string fileName)
		{
			if (HasWindowsLibraries)
			{
				var info = new SHELLEXECUTEINFO();
				info.cbSize = Marshal.SizeOf(info);
				info.fMask = SEE_MASK_INVOKEIDLIST;
				info.lpVerb = "properties";
				info.lpFile = fileName;
				info.nShow = SW_SHOW;
				ShellExecuteEx(ref info);
				return;
			}

			var file = new FileInfo(fileName);
			MessageBox.Show(
				string.Format("Name: {0}\nLocation: {1}\nSize: {2} ({3:N0} bytes)\nCreated: {4}\nModified: {5}\nAccessed: {6}\nAttributes: {7}",
					file.Name, file.DirectoryName, FileSize.ToString(file.Length), file.Length,
					file.CreationTime, file.LastWriteTime, file.LastAccessTime, file.Attributes),
				file.Name + " Properties", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
