// Stand-in for the event receiver classes of the SharePoint 2010 server object model (SPWebEventReceiver,
// SPItemEventReceiver, SPFeatureReceiver, their properties, SPFeature and SPEventReceiverDefinitionCollection).
// Registrations are <Receiver Type="..." Assembly="..." Class="..."/> elements of a Web or List
// in the content file; the host (SharePoint) reads them and calls the receivers.
namespace Microsoft.SharePoint
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The events a receiver can be registered for.</summary>
    public enum SPEventReceiverType
    {
        /// <summary>An item was added.</summary>
        ItemAdded = 10001,

        /// <summary>A web was provisioned.</summary>
        WebProvisioned = 10204,

        /// <summary>A workflow is starting.</summary>
        WorkflowStarting = 10501
    }

    /// <summary>A receiver registration.</summary>
    public partial class SPEventReceiverDefinition
    {
        /// <summary>Initializes a new instance of the <see cref="SPEventReceiverDefinition"/> class.</summary>
        /// <param name="element">The Receiver element.</param>
        internal SPEventReceiverDefinition(XElement element)
        {
            this.Element = element;
        }

        /// <summary>Gets the event.</summary>
        public SPEventReceiverType Type
        {
            // Only the three event types declared above parse here. SharePoint's own
            // SPEventReceiverType has many more. A Receiver element whose Type names one of those
            // others throws from Enum.Parse.
            get { return (SPEventReceiverType)Enum.Parse(typeof(SPEventReceiverType), ContentStore.Attr(this.Element, "Type")); }
        }

        /// <summary>Gets the assembly name.</summary>
        public string Assembly
        {
            get { return ContentStore.Attr(this.Element, "Assembly"); }
        }

        /// <summary>Gets the receiver class name.</summary>
        public string Class
        {
            get { return ContentStore.Attr(this.Element, "Class"); }
        }

        /// <summary>Gets the Receiver element.</summary>
        internal XElement Element { get; private set; }
    }

    /// <summary>The receivers registered on a web or a list.</summary>
    public partial class SPEventReceiverDefinitionCollection : IEnumerable<SPEventReceiverDefinition>
    {
        private readonly XElement owner;

        /// <summary>Initializes a new instance of the <see cref="SPEventReceiverDefinitionCollection"/> class.</summary>
        /// <param name="owner">The Web or List element.</param>
        internal SPEventReceiverDefinitionCollection(XElement owner)
        {
            this.owner = owner;
        }

        /// <summary>Registers a receiver class for an event and stores it.</summary>
        /// <param name="receiverType">The event.</param>
        /// <param name="assembly">The assembly name.</param>
        /// <param name="className">The receiver class name.</param>
        public void Add(SPEventReceiverType receiverType, string assembly, string className)
        {
            this.owner.Add(new XElement(
                "Receiver",
                new XAttribute("Type", receiverType),
                new XAttribute("Assembly", assembly),
                new XAttribute("Class", className)));
            ContentStore.Save(this.owner);
        }

        /// <summary>Enumerates the registrations in the order they were added.</summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<SPEventReceiverDefinition> GetEnumerator()
        {
            return this.owner.Elements("Receiver").Select(r => new SPEventReceiverDefinition(r)).ToList().GetEnumerator();
        }

        /// <summary>Enumerates the registrations.</summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>Receives the events of webs.</summary>
    public class SPWebEventReceiver
    {
        /// <summary>Called when a web has been provisioned.</summary>
        /// <param name="properties">The event properties.</param>
        public virtual void WebProvisioned(SPWebEventProperties properties)
        {
        }
    }

    /// <summary>The properties of a web event.</summary>
    public class SPWebEventProperties
    {
        /// <summary>Initializes a new instance of the <see cref="SPWebEventProperties"/> class.</summary>
        /// <param name="web">The web the event is about.</param>
        public SPWebEventProperties(SPWeb web)
        {
            this.Web = web;
        }

        /// <summary>Gets the web the event is about.</summary>
        public SPWeb Web { get; private set; }
    }

    /// <summary>Receives the events of list items.</summary>
    public class SPItemEventReceiver
    {
        /// <summary>Called after an item has been added.</summary>
        /// <param name="properties">The event properties.</param>
        public virtual void ItemAdded(SPItemEventProperties properties)
        {
        }
    }

    /// <summary>The properties of an item event.</summary>
    public class SPItemEventProperties
    {
        /// <summary>Initializes a new instance of the <see cref="SPItemEventProperties"/> class.</summary>
        /// <param name="listItem">The item the event is about.</param>
        public SPItemEventProperties(SPListItem listItem)
        {
            this.ListItem = listItem;
        }

        /// <summary>Gets the item the event is about.</summary>
        public SPListItem ListItem { get; private set; }
    }

    /// <summary>Receives the events of a feature.</summary>
    public class SPFeatureReceiver
    {
        /// <summary>Called after the feature has been activated.</summary>
        /// <param name="properties">The event properties.</param>
        public virtual void FeatureActivated(SPFeatureReceiverProperties properties)
        {
        }
    }

    /// <summary>The properties of a feature event.</summary>
    public class SPFeatureReceiverProperties
    {
        /// <summary>Initializes a new instance of the <see cref="SPFeatureReceiverProperties"/> class.</summary>
        /// <param name="feature">The feature.</param>
        public SPFeatureReceiverProperties(SPFeature feature)
        {
            this.Feature = feature;
        }

        /// <summary>Gets the feature.</summary>
        public SPFeature Feature { get; private set; }
    }

    /// <summary>A feature activated on a web or a site collection.</summary>
    public class SPFeature
    {
        /// <summary>Initializes a new instance of the <see cref="SPFeature"/> class.</summary>
        /// <param name="parent">The SPWeb or SPSite it is activated on.</param>
        public SPFeature(object parent)
        {
            // In SharePoint, a feature's Parent can also be an SPWebApplication or an SPFarm, for
            // features of those scopes. Here it is whatever object the caller passes.
            this.Parent = parent;
        }

        /// <summary>Gets the SPWeb or SPSite the feature is activated on.</summary>
        public object Parent { get; private set; }
    }

    /// <summary>A web: its receivers.</summary>
    public partial class SPWeb
    {
        /// <summary>Gets the receivers registered on the web.</summary>
        public SPEventReceiverDefinitionCollection EventReceivers
        {
            get { return new SPEventReceiverDefinitionCollection(this.Element); }
        }
    }

    /// <summary>A list: its receivers.</summary>
    public partial class SPList
    {
        /// <summary>Gets the receivers registered on the list.</summary>
        public SPEventReceiverDefinitionCollection EventReceivers
        {
            get { return new SPEventReceiverDefinitionCollection(this.Element); }
        }
    }
}
