// Stands in for the Team Foundation client libraries (Microsoft.TeamFoundation.VersionControl.Common):
// server path helpers used by the file-backed stand-in server. Server paths ignore case, as on the server.
using System;

namespace Microsoft.TeamFoundation.VersionControl.Common
{
    public static class VersionControlPath
    {
        public const string RootFolder = "$/";

        public static bool IsServerItem(string path)
        {
            return path != null && path.StartsWith("$", StringComparison.Ordinal);
        }

        /// <summary>"$\Demo\Main\" becomes "$/Demo/Main"; the root stays "$/".</summary>
        public static string GetFullPath(string item)
        {
            var path = item.Replace('\\', '/').TrimEnd('/');
            return path == "$" ? RootFolder : path;
        }

        public static string GetFolderName(string item)
        {
            var path = GetFullPath(item);
            var slash = path.LastIndexOf('/');
            return slash <= 1 ? RootFolder : path.Substring(0, slash);
        }

        public static string GetFileName(string item)
        {
            var path = GetFullPath(item);
            return path.Substring(path.LastIndexOf('/') + 1);
        }

        public static bool Equals(string item1, string item2)
        {
            return string.Equals(item1, item2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>True when item is parent itself or lies below it.</summary>
        public static bool IsSubItem(string item, string parent)
        {
            return Equals(item, parent)
                || item.StartsWith(parent.EndsWith("/") ? parent : parent + "/", StringComparison.OrdinalIgnoreCase);
        }
    }
}
