namespace Microsoft.MediaPlatform.ContentManager.EncoderManager.Configuration
{
    using System;
    using System.Configuration;
    using System.Text;

    /// <summary>
    /// Encoder Configuration
    /// </summary>
    public class EncoderElement : ConfigurationElement
    {
        /// <summary>
        /// EncoderElement.
        /// </summary>
        public EncoderElement()
        { 
        }

        /// <summary>
        /// Get/Set GroupID.
        /// </summary>
        [ConfigurationProperty("GroupID", IsKey = true, IsRequired = true)]
        public string GroupID
        {
            // The indexer name must stay identical to the name in the ConfigurationProperty
            // attribute. Otherwise reads and writes miss the declared property.
            get { return (string)this["GroupID"]; }
            set { this["GroupID"] = value; }
        }

        /// <summary>
        /// Get/Set EndPoint.
        /// </summary>
        [ConfigurationProperty("EndPoint")]
        public string EndPoint
        {
            get { return (string)this["EndPoint"]; }
            set { this["EndPoint"] = value; }
        }

        /// <summary>
        /// Get/Set Preset.
        /// </summary>
        [ConfigurationProperty("Preset")]
        public string Preset
        {
            get { return (string)this["Preset"]; }
            set { this["Preset"] = value; }
        }
    }

    /// <summary>
    /// Encoders Configuration Element Collection.
    /// </summary>
    public class EncodersElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// EncodersElementCollection.
        /// </summary>
        public EncodersElementCollection()
        { 
        }

        /// <summary>
        /// Get ConfigurationElementCollectionType
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                // This map type lets configuration files use add, remove and clear entries, each
                // keyed by the value GetElementKey returns. An add whose key is already present
                // throws rather than replacing the earlier entry.
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        /// <summary>
        /// Get EncoderElement by index
        /// </summary>
        public EncoderElement this[int index]
        {
            get
            {
                // An index outside zero to Count minus one throws instead of returning null.
                return (EncoderElement)this.BaseGet(index);
            }
        }

        /// <summary>
        /// Get EncoderElement by GroupID
        /// </summary>
        public EncoderElement this[string groupID]
        {
            get
            {
                // Returns null when no encoder has this GroupID. Callers must check for it before
                // use.
                return (EncoderElement)this.BaseGet(groupID);
            }
        }

        /// <summary>
        /// Get Index of Encoder
        /// </summary>
        public int IndexOf(EncoderElement encoder)
        {
            return this.BaseIndexOf(encoder);
        }

        /// <summary>
        /// Add Encoder
        /// </summary>
        public void Add(EncoderElement encoder)
        {
            // Goes through the same duplicate-key check as entries read from the file.
            this.BaseAdd(encoder);
        }

        /// <summary>
        /// Remove Encoder
        /// </summary>
        public void Remove(EncoderElement encoder)
        {
            if (encoder != null)
            {
                if (this.BaseIndexOf(encoder) >= 0)
                    {
                        // Removal goes by GroupID, but only once BaseIndexOf has found this
                        // element. A null element, or one that is not found, leaves the collection
                        // unchanged.
                        this.BaseRemove(encoder.GroupID);
                    }
            }
        }

        /// <summary>
        /// Remove Encoder by Index
        /// </summary>
        public void RemoveAt(int index)
        {
            this.BaseRemoveAt(index);
        }

        /// <summary>
        /// Remove Encoder By Name
        /// </summary>
        public void Remove(string name)
        {
            this.BaseRemove(name);
        }

        /// <summary>
        /// Clear Encoders
        /// </summary>
        public void Clear()
        {
            this.BaseClear();
        }

        /// <summary>
        /// Create New EncoderElement
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            // The configuration system calls this for every entry it reads. It must return an
            // EncoderElement, because the casts in GetElementKey and the indexers depend on it.
            return new EncoderElement();
        }

        /// <summary>
        /// Get EncoderElement Key
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // GroupID is the key for lookups, duplicate checks and Remove. It must stay the
            // property marked IsKey, and an element's GroupID should not change while it is in the
            // collection.
            return ((EncoderElement)element).GroupID;
        }
    }

    /// <summary>
    /// Preset Configuration.
    /// </summary>
    public class PresetElement : ConfigurationElement
    {
        /// <summary>
        /// PresetElement.
        /// </summary>
        public PresetElement()
        { 
        }

        /// <summary>
        /// Get/Set Preset.
        /// </summary>
        [ConfigurationProperty("Preset", IsKey = true, IsRequired = true)]
        public string Preset
        {
            // Every property here is read by its attribute name. Renaming one requires changing
            // the attribute, the indexer and the configuration files together.
            get { return (string)this["Preset"]; }
            set { this["Preset"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName1.
        /// </summary>
        [ConfigurationProperty("StreamName1")]
        public string StreamName1
        {
            get { return (string)this["StreamName1"]; }
            set { this["StreamName1"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName2.
        /// </summary>
        [ConfigurationProperty("StreamName2")]
        public string StreamName2
        {
            get { return (string)this["StreamName2"]; }
            set { this["StreamName2"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName3.
        /// </summary>
        [ConfigurationProperty("StreamName3")]
        public string StreamName3
        {
            get { return (string)this["StreamName3"]; }
            set { this["StreamName3"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName4.
        /// </summary>
        [ConfigurationProperty("StreamName4")]
        public string StreamName4
        {
            get { return (string)this["StreamName4"]; }
            set { this["StreamName4"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName5.
        /// </summary>
        [ConfigurationProperty("StreamName5")]
        public string StreamName5
        {
            get { return (string)this["StreamName5"]; }
            set { this["StreamName5"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName6.
        /// </summary>
        [ConfigurationProperty("StreamName6")]
        public string StreamName6
        {
            get { return (string)this["StreamName6"]; }
            set { this["StreamName6"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName7.
        /// </summary>
        [ConfigurationProperty("StreamName7")]
        public string StreamName7
        {
            get { return (string)this["StreamName7"]; }
            set { this["StreamName7"] = value; }
        }

        /// <summary>
        /// Get/Set StreamName8.
        /// </summary>
        [ConfigurationProperty("StreamName8")]
        public string StreamName8
        {
            get { return (string)this["StreamName8"]; }
            set { this["StreamName8"] = value; }
        }
    }

    /// <summary>
    /// Presets Configuration Element Collection.
    /// </summary>
    public class PresetsElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// PresetsElementCollection.
        /// </summary>
        public PresetsElementCollection()
        { 
        }

        /// <summary>
        /// Get ConfigurationElementCollectionType
        /// </summary>
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }

        /// <summary>
        /// Get PresetElement by index
        /// </summary>
        public PresetElement this[int index]
        {
            get
            {
                // An index outside zero to Count minus one throws.
                return (PresetElement)this.BaseGet(index);
            }
        }

        /// <summary>
        /// Get PresetElement by Preset
        /// </summary>
        public PresetElement this[string preset]
        {
            get
            {
                // Returns null when no preset has this name.
                return (PresetElement)this.BaseGet(preset);
            }
        }

        /// <summary>
        /// Get Index of Preset
        /// </summary>
        public int IndexOf(PresetElement preset)
        {
            return this.BaseIndexOf(preset);
        }

        /// <summary>
        /// Add Preset
        /// </summary>
        public void Add(PresetElement preset)
        {
            this.BaseAdd(preset);
        }

        /// <summary>
        /// Remove Preset
        /// </summary>
        public void Remove(PresetElement preset)
        {
            if (preset != null)
            {
                if (this.BaseIndexOf(preset) >= 0)
                {
                    // Removal goes by Preset, but only once BaseIndexOf has found this element. A
                    // null element, or one that is not found, leaves the collection unchanged.
                    this.BaseRemove(preset.Preset);
                }
            }
        }

        /// <summary>
        /// Remove Preset by Index
        /// </summary>
        public void RemoveAt(int index)
        {
            this.BaseRemoveAt(index);
        }

        /// <summary>
        /// Remove Preset By Name
        /// </summary>
        public void Remove(string name)
        {
            this.BaseRemove(name);
        }

        /// <summary>
        /// Clear Presets
        /// </summary>
        public void Clear()
        {
            this.BaseClear();
        }

        /// <summary>
        /// Create New PresetElement
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            // The casts in GetElementKey and the indexers depend on this returning a
            // PresetElement.
            return new PresetElement();
        }

        /// <summary>
        /// Get PresetElement Key
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            // Preset is the key, so two presets with the same name cannot both be added.
            return ((PresetElement)element).Preset;
        }
    }

    /// <summary>
    /// Encoders Configuration
    /// </summary>
    public class EncodersConfiguration: ConfigurationSection
    {
        /// <summary>
        /// Get Encoders configure elements.
        /// </summary>
        [ConfigurationProperty("Encoders", IsDefaultCollection=false)]
        public EncodersElementCollection Encoders
        {
            // IsDefaultCollection is false, so encoder entries must sit inside an Encoders element
            // rather than directly under the section.
            get { return (EncodersElementCollection)this["Encoders"]; }
        }

        /// <summary>
        /// Get Presets configure elements.
        /// </summary>
        [ConfigurationProperty("Presets", IsDefaultCollection = false)]
        public PresetsElementCollection Presets
        {
            // As with Encoders, preset entries must sit inside a Presets element.
            get { return (PresetsElementCollection)this["Presets"]; }
        }
    }
}
