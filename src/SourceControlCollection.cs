/*
 * Holds a read-only name and description for a project collection, set by subclass constructors.
 * The TFS subclass fills them either from a connected TfsTeamProjectCollection (name only) or from
 * a TeamProjectCollection record (name, description and default flag).
 */
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Framework.Client;

namespace TeamEXPRO
{
    public abstract class SourceControlCollection
    {
        protected string _name;
        public string Name
        {
            get { return _name; }
        }

        protected string _description;
        public string Description
        {
            get { return _description; }
        }

        protected bool _isDefault;
    }

    public class TfsSourceControlCollection : SourceControlCollection
    {
        /// <summary>
        /// Description stays null on this path.
        /// </summary>
        public TfsSourceControlCollection(TfsTeamProjectCollection collection)
        {
            _name = collection.Name;
        }

        public TfsSourceControlCollection(TeamProjectCollection collection)
        {
            _name = collection.Name;
            _description = collection.Description;
            _isDefault = collection.IsDefault;
        }
    }
}
