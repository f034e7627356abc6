/*
 * A node in the tree built by AMSParser. Each node holds a name, the source line where it opened,
 * its properties keyed by lower-cased names, and its child nodes in file order. Only CreateRoot
 * can make a node without a parent, and IsRoot tests exactly that. The public constructor requires
 * a parent but does not add the new node to the parent's Objects, so the caller must do that.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Tellatro.ImportyKsiegowe.AMS
{
    [DebuggerDisplay("{Name,nq}/Ln:{Line} ({Properties.Count}/{Objects.Count})")]
    public class AMSObject
    {
        public string Name { get; private set; }
        public AMSObject Parent { get; private set; }
        public int Line { get; private set; }

        public bool IsRoot
        {
            get
            {
                return Parent == null;
            }
        }

        public readonly Dictionary<string, string> Properties = new Dictionary<string, string>();
        public readonly List<AMSObject> Objects = new List<AMSObject>();

        public AMSObject(string name, AMSObject parent, int line)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));

            if (parent == null)
                throw new ArgumentNullException(nameof(parent));

            Name = name;
            Parent = parent;
            Line = line;
        }

        private AMSObject()
        {
            Name = "ROOT";
            Parent = null;
            Line = 0;
        }

        public static AMSObject CreateRoot()
        {
            return new AMSObject();
        }

        private Exception GetException(string exceptionMsg)
        {
            return new Exception($"AMS Object: ({Name}/{Line}); {exceptionMsg}");
        }

        /// <summary>
        /// Lower-cases the name so it matches the parser's lower-cased keys. A missing or empty
        /// value reads as an empty string. If mandatory is set, such a value throws an error naming
        /// this object and its line.
        /// </summary>
        public string this[string propertyName, bool mandatory = false]
        {
            get
            {
                string value;

                if (!Properties.TryGetValue(propertyName.ToLower(), out value))
                    value = string.Empty;

                if (string.IsNullOrEmpty(value) && mandatory)
                    throw GetException($"Brak wartości właściwości '{propertyName}'.");

                return value;
            }
        }

        public bool HasName(string name)
        {
            return string.Equals(Name, name, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
