// Stands in for the Team Foundation client libraries (Microsoft.TeamFoundation.Framework.Client): the
// collections of a server, read from the file-backed stand-in server (one folder per collection holding
// collection.xml, see Common.cs).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.TeamFoundation.Framework.Client
{
    public interface ITeamProjectCollectionService
    {
        IList<TeamProjectCollection> GetCollections();
    }

    public class TeamProjectCollection
    {
        internal TeamProjectCollection(string name, string description, bool isDefault)
        {
            Name = name;
            Description = description;
            IsDefault = isDefault;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool IsDefault { get; private set; }
    }

    internal class TeamProjectCollectionService : ITeamProjectCollectionService
    {
        private readonly string _serverDirectory;

        internal TeamProjectCollectionService(string serverDirectory)
        {
            _serverDirectory = serverDirectory;
        }

        /// <summary>
        /// Reads local folders instead of asking a server, so an unknown server gives an empty list
        /// rather than a connection error.
        /// </summary>
        public IList<TeamProjectCollection> GetCollections()
        {
            if (!Directory.Exists(_serverDirectory))
                return new List<TeamProjectCollection>();
            return Directory.GetDirectories(_serverDirectory)
                .Where(dir => File.Exists(Path.Combine(dir, "collection.xml")))
                .OrderBy(dir => dir)
                .Select(dir =>
                {
                    var info = XDocument.Load(Path.Combine(dir, "collection.xml")).Root;
                    return new TeamProjectCollection(Path.GetFileName(dir), (string)info.Element("Description") ?? "",
                        (bool?)info.Attribute("IsDefault") ?? false);
                })
                .ToList();
        }
    }
}
