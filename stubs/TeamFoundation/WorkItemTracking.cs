// Stands in for the Team Foundation client libraries (Microsoft.TeamFoundation.WorkItemTracking.Client): work
// items of the file-backed stand-in server (workitems.xml of the collection, see Common.cs), queried by the
// conditions of a WIQL WHERE clause.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Common;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class WorkItemStore
    {
        private readonly TfsTeamProjectCollection _collection;

        public WorkItemStore(TfsTeamProjectCollection collection)
        {
            _collection = collection;
        }

        /// <summary>The collection's team projects.</summary>
        public ProjectCollection Projects
        {
            get
            {
                var info = XDocument.Load(Path.Combine(_collection.StoreDirectory, "collection.xml")).Root;
                return new ProjectCollection(info.Elements("Project").Select(p => new Project((string)p.Attribute("Name"))).ToList());
            }
        }

        /// <summary>
        /// The store's work items meeting every condition of the WHERE clause ([Field] = or &lt;&gt; a 'literal',
        /// a number or an @name taken from the context, joined by AND), ordered by id.
        /// </summary>
        public WorkItemCollection Query(string wiql, IDictionary context)
        {
            // Only conditions of the form [Field] = or <> a literal, number or @name are read. OR,
            // any other operator and grouping are ignored, and any ORDER BY is dropped in favour
            // of id order. The real WorkItemStore.Query evaluates the whole WIQL statement and
            // honours its ORDER BY.
            var where = Regex.Match(wiql, @"\bWHERE\b(.*?)(?:\bORDER\s+BY\b.*)?$", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
            var conditions = Regex.Matches(where, @"\[([^\]]+)\]\s*(=|<>)\s*('(?:[^']|'')*'|@\w+|-?\d+)").Cast<Match>().Select(m => new
            {
                Field = m.Groups[1].Value,
                Equal = m.Groups[2].Value == "=",
                Value = m.Groups[3].Value.StartsWith("@")
                    ? Convert.ToString(context[m.Groups[3].Value.Substring(1)], CultureInfo.InvariantCulture)
                    : m.Groups[3].Value.StartsWith("'") ? m.Groups[3].Value.Substring(1, m.Groups[3].Value.Length - 2).Replace("''", "'") : m.Groups[3].Value
            }).ToList();
            var file = Path.Combine(_collection.StoreDirectory, "workitems.xml");
            var items = StandInStore.Load(file, "WorkItems").Root.Elements("WorkItem")
                .Select(e => new WorkItem(new FieldCollection(e.Elements("Field").Select(f => new Field(f)).ToList())))
                .Where(w => conditions.All(c => string.Equals(c.Value,
                    w.Fields.Contains(c.Field) ? Convert.ToString(w.Fields[c.Field].Value, CultureInfo.InvariantCulture) : "",
                    StringComparison.OrdinalIgnoreCase) == c.Equal))
                .OrderBy(w => w.Id).ToList();
            return new WorkItemCollection(items);
        }
    }

    public class ProjectCollection : ReadOnlyCollection<Project>
    {
        internal ProjectCollection(IList<Project> projects)
            : base(projects)
        {
        }
    }

    public class Project
    {
        internal Project(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class WorkItemCollection : ReadOnlyCollection<WorkItem>
    {
        internal WorkItemCollection(IList<WorkItem> workItems)
            : base(workItems)
        {
        }
    }

    public class WorkItemType
    {
        internal WorkItemType(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>A stored field: Type "Integer" gives an int, "DateTime" a local date, anything else a string.</summary>
    public class Field
    {
        internal Field(XElement field)
        {
            Name = (string)field.Attribute("Name");
            var type = (string)field.Attribute("Type");
            if (type == "Integer")
                Value = (int)field.Attribute("Value");
            else if (type == "DateTime")
                Value = ((DateTime)field.Attribute("Value")).ToLocalTime();
            else
                Value = (string)field.Attribute("Value");
        }

        public string Name { get; private set; }
        public object Value { get; private set; }

        /// <summary>By its name ("Assigned To") or its reference name ("System.AssignedTo").</summary>
        internal bool IsNamed(string name)
        {
            return string.Equals(Name, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Name.Replace(" ", ""), name.Substring(name.LastIndexOf('.') + 1), StringComparison.OrdinalIgnoreCase);
        }
    }

    public class FieldCollection : ReadOnlyCollection<Field>
    {
        internal FieldCollection(IList<Field> fields)
            : base(fields)
        {
        }

        public bool Contains(string fieldName)
        {
            return this.Any(f => f.IsNamed(fieldName));
        }

        public Field this[string name]
        {
            get
            {
                var field = this.FirstOrDefault(f => f.IsNamed(name));
                if (field == null)
                    throw new KeyNotFoundException("TF26027: The field " + name + " does not exist.");
                return field;
            }
        }
    }

    public class WorkItem
    {
        internal WorkItem(FieldCollection fields)
        {
            Fields = fields;
        }

        public FieldCollection Fields { get; private set; }

        public int Id { get { return (int)Fields["System.Id"].Value; } }
        public string Title { get { return (string)Fields["System.Title"].Value; } }
        public string Description { get { return (string)Fields["System.Description"].Value; } }
        public string CreatedBy { get { return (string)Fields["System.CreatedBy"].Value; } }
        public DateTime CreatedDate { get { return (DateTime)Fields["System.CreatedDate"].Value; } }
        public string IterationPath { get { return (string)Fields["System.IterationPath"].Value; } }
        public string State { get { return (string)Fields["System.State"].Value; } }
        public WorkItemType Type { get { return new WorkItemType((string)Fields["System.WorkItemType"].Value); } }
    }
}
