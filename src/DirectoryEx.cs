using System.IO;

namespace TeamEXPRO
{
	public static class DirectoryEx
	{
		/// <summary>
		/// Creates the folder together with any missing parent folders.
		/// </summary>
		public static void CreateDirectoryRecursive(string path)
		{
			Directory.CreateDirectory(path);
		}

		/// <summary>
		/// Deletes a file, or a folder with everything in it, clearing the read-only attribute that
		/// Get Latest sets on files first.
		/// </summary>
		public static void DeleteRecursive(string path)
		{
			if (File.Exists(path))
			{
				File.SetAttributes(path, FileAttributes.Normal);
				File.Delete(path);
			}
			else if (Directory.Exists(path))
			{
				foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
				{
					File.SetAttributes(file, FileAttributes.Normal);
				}
				Directory.Delete(path, true);
			}
		}
	}
}
