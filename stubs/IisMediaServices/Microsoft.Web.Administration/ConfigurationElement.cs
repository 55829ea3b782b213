// Stand-in for Microsoft.Web.Administration (IIS 7+ configuration API): configuration elements with their
// attributes, child elements, collections and runtime methods, as the LiveStreaming service library reads them.
namespace Microsoft.Web.Administration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// An element of the IIS configuration, or of the output of a runtime method.
    /// </summary>
    public class ConfigurationElement
    {
        private readonly ConfigurationAttributeCollection attributes = new ConfigurationAttributeCollection();
        private readonly ConfigurationChildElementCollection childElements = new ConfigurationChildElementCollection();
        private readonly ConfigurationMethodCollection methods = new ConfigurationMethodCollection();
        private ConfigurationElementCollection collection;

        public ConfigurationAttributeCollection Attributes
        {
            get { return this.attributes; }
        }

        public ConfigurationChildElementCollection ChildElements
        {
            get { return this.childElements; }
        }

        public ConfigurationMethodCollection Methods
        {
            get { return this.methods; }
        }

        /// <summary>
        /// Gets or sets the value of an attribute (null when it is not set).
        /// </summary>
        public object this[string attributeName]
        {
            get
            {
                ConfigurationAttribute attribute = this.attributes[attributeName];
                return attribute == null ? null : attribute.Value;
            }

            set
            {
                this.attributes.Set(attributeName, value);
            }
        }

        /// <summary>
        /// Gets the default collection of the element (a collection is its own).
        /// </summary>
        public ConfigurationElementCollection GetCollection()
        {
            ConfigurationElementCollection self = this as ConfigurationElementCollection;
            if (self != null)
            {
                return self;
            }

            return this.collection ?? (this.collection = new ConfigurationElementCollection());
        }

        /// <summary>
        /// Gets the named collection of the element.
        /// </summary>
        public ConfigurationElementCollection GetCollection(string collectionName)
        {
            return this.LoadCollection(collectionName);
        }

        /// <summary>
        /// Gets the named collection of the element as the given collection type.
        /// </summary>
        public ConfigurationElement GetCollection(string collectionName, Type collectionType)
        {
            ConfigurationElementCollection result = this.LoadCollection(collectionName);
            return collectionType.IsInstanceOfType(result) ? result : null;
        }

        /// <summary>
        /// Builds the named collection; elements that have runtime collections compute them here.
        /// </summary>
        protected virtual ConfigurationElementCollection LoadCollection(string collectionName)
        {
            ConfigurationElement child = this.childElements[collectionName];
            return child == null ? new ConfigurationElementCollection() : child.GetCollection();
        }
    }

    /// <summary>
    /// A collection of configuration elements.
    /// </summary>
    public class ConfigurationElementCollection : ConfigurationElementCollectionBase<ConfigurationElement>
    {
    }

    /// <summary>
    /// A typed collection of configuration elements.
    /// </summary>
    /// <typeparam name="T">Type of the elements.</typeparam>
    public class ConfigurationElementCollectionBase<T> : ConfigurationElement, IEnumerable<T>
        where T : ConfigurationElement
    {
        private readonly List<T> items = new List<T>();

        public int Count
        {
            get { return this.items.Count; }
        }

        public T Add(T element)
        {
            this.items.Add(element);
            return element;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Finds the element whose attribute has the given value, ignoring case (null when none).
        /// </summary>
        internal T Find(string attributeName, string value)
        {
            return this.items.Find(item => string.Equals(item[attributeName] as string, value, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// An attribute of a configuration element.
    /// </summary>
    public class ConfigurationAttribute
    {
        internal ConfigurationAttribute(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// The attributes of a configuration element, by name.
    /// </summary>
    public class ConfigurationAttributeCollection
    {
        private readonly List<ConfigurationAttribute> items = new List<ConfigurationAttribute>();

        /// <summary>
        /// Gets the attribute with the given name, or null.
        /// </summary>
        public ConfigurationAttribute this[string name]
        {
            get { return this.items.Find(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        internal void Set(string name, object value)
        {
            ConfigurationAttribute attribute = this[name];
            if (attribute == null)
            {
                this.items.Add(new ConfigurationAttribute(name, value));
            }
            else
            {
                attribute.Value = value;
            }
        }
    }

    /// <summary>
    /// The child elements of a configuration element, by name.
    /// </summary>
    public class ConfigurationChildElementCollection
    {
        private readonly Dictionary<string, ConfigurationElement> items = new Dictionary<string, ConfigurationElement>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets the child element with the given name, or null.
        /// </summary>
        public ConfigurationElement this[string elementName]
        {
            get
            {
                ConfigurationElement element;
                return this.items.TryGetValue(elementName, out element) ? element : null;
            }

            internal set
            {
                this.items[elementName] = value;
            }
        }
    }

    /// <summary>
    /// A runtime method of a configuration element.
    /// </summary>
    public class ConfigurationMethod
    {
        private readonly Action<ConfigurationMethodInstance> body;

        internal ConfigurationMethod(Action<ConfigurationMethodInstance> body)
        {
            this.body = body;
        }

        public ConfigurationMethodInstance CreateInstance()
        {
            return new ConfigurationMethodInstance(this.body);
        }
    }

    /// <summary>
    /// One call of a runtime method: its input, its execution and its output.
    /// </summary>
    public class ConfigurationMethodInstance
    {
        private readonly Action<ConfigurationMethodInstance> body;

        internal ConfigurationMethodInstance(Action<ConfigurationMethodInstance> body)
        {
            this.body = body;
            this.Input = new ConfigurationElement();
            this.Output = new ConfigurationElement();
        }

        public ConfigurationElement Input { get; private set; }

        public ConfigurationElement Output { get; private set; }

        public void Execute()
        {
            this.body(this);
        }
    }

    /// <summary>
    /// The runtime methods of a configuration element, by name.
    /// </summary>
    public class ConfigurationMethodCollection
    {
        private readonly Dictionary<string, ConfigurationMethod> items = new Dictionary<string, ConfigurationMethod>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gets the method with the given name, or null.
        /// </summary>
        public ConfigurationMethod this[string name]
        {
            get
            {
                ConfigurationMethod method;
                return this.items.TryGetValue(name, out method) ? method : null;
            }
        }

        internal void Add(string name, Action<ConfigurationMethodInstance> body)
        {
            this.items[name] = new ConfigurationMethod(body);
        }
    }

    /// <summary>
    /// A section of the IIS configuration.
    /// </summary>
    public sealed class ConfigurationSection : ConfigurationElement
    {
    }
}
