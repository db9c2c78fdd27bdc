namespace TeamEXPRO.Utility
{
	public static class FileSize
	{
		/// <summary>
		/// Explorer-style size in whole KB, rounded up, with thousands separators: 0 gives "0 KB",
		/// 1 gives "1 KB", 1536 gives "2 KB".
		/// </summary>
		public static string ToString(long size)
		{
			long kilobytes = size / 1024 + (size % 1024 == 0 ? 0 : 1);
			return string.Format("{0:N0} KB", kilobytes);
		}
	}
}
