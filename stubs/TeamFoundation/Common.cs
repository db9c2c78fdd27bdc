// Stands in for the Team Foundation client libraries (Microsoft.TeamFoundation.Common) and for the server
// behind them: a file-backed stand-in server. Nothing goes over a network; a collection's state lives in
// plain files under TFS_STANDIN_HOME (default: TfsStandIn under the local application data folder):
//   <host>_<port>/<Collection>/collection.xml      description, IsDefault, team projects
//   <host>_<port>/<Collection>/changesets/<id>.xml  comment, committer, date, check-in notes, changes
//   <host>_<port>/<Collection>/content/<id>/<path>  each file's content as it stands in changeset <id>
//   <host>_<port>/<Collection>/workspaces.xml       workspaces: mappings and pending changes
//   <host>_<port>/<Collection>/labels.xml, branches.xml, workitems.xml
using System;
using System.IO;
using System.Xml.Linq;

namespace Microsoft.TeamFoundation.Common
{
    internal static class StandInStore
    {
        internal static string Root
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("TFS_STANDIN_HOME");
                return string.IsNullOrEmpty(root)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TfsStandIn")
                    : root;
            }
        }

        internal static string ServerDirectory(Uri uri)
        {
            return Path.Combine(Root, uri.Host + "_" + uri.Port);
        }

        /// <summary>The collection is named by the URI's last path segment.</summary>
        internal static string CollectionName(Uri uri)
        {
            return Uri.UnescapeDataString(uri.Segments[uri.Segments.Length - 1].Trim('/'));
        }

        internal static string CollectionDirectory(Uri uri)
        {
            return Path.Combine(ServerDirectory(uri), CollectionName(uri));
        }

        internal static XDocument Load(string file, string rootName)
        {
            return File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement(rootName));
        }

        internal static void Save(XDocument document, string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            document.Save(file);
        }

        /// <summary>Writes a file, replacing a read-only one, and leaves it read-only when asked.</summary>
        internal static void WriteFile(string file, byte[] content, bool readOnly)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (File.Exists(file))
                File.SetAttributes(file, FileAttributes.Normal);
            File.WriteAllBytes(file, content);
            if (readOnly)
                File.SetAttributes(file, FileAttributes.ReadOnly);
        }

        internal static void MakeWritable(string file)
        {
            if (File.Exists(file))
                File.SetAttributes(file, File.GetAttributes(file) & ~FileAttributes.ReadOnly);
        }

        /// <summary>Removes a local file or folder (read-only files included), as a pending delete does.</summary>
        internal static void DeleteLocal(string path)
        {
            if (Directory.Exists(path))
            {
                foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                    File.SetAttributes(file, FileAttributes.Normal);
                Directory.Delete(path, true);
            }
            else if (File.Exists(path))
            {
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        /// <summary>A full local path without a trailing separator.</summary>
        internal static string LocalPath(string path)
        {
            var full = Path.GetFullPath(path);
            return full.Length > Path.GetPathRoot(full).Length ? full.TrimEnd(Path.DirectorySeparatorChar) : full;
        }

        internal static bool IsLocalSubItem(string path, string parent)
        {
            var comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return string.Equals(path, parent, comparison)
                || path.StartsWith(parent.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, comparison);
        }
    }
}
