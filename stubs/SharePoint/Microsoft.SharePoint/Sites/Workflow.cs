// Stand-in for the workflow classes of the SharePoint 2010 server object model (Microsoft.SharePoint.Workflow):
// the workflow templates SharePoint ships, list workflow associations stored as <WorkflowAssociation> elements
// of a List in the content file, and the workflow event receiver the host calls when a workflow starts.
namespace Microsoft.SharePoint.Workflow
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>Receives the events of workflows.</summary>
    public class SPWorkflowEventReceiver
    {
        /// <summary>Called when a workflow is starting on an item.</summary>
        /// <param name="properties">The event properties.</param>
        public virtual void WorkflowStarting(SPWorkflowEventProperties properties)
        {
        }
    }

    /// <summary>The properties of a workflow event.</summary>
    public class SPWorkflowEventProperties
    {
        /// <summary>Initializes a new instance of the <see cref="SPWorkflowEventProperties"/> class.</summary>
        /// <param name="activationProperties">The starting workflow's activation properties.</param>
        public SPWorkflowEventProperties(SPWorkflowActivationProperties activationProperties)
        {
            this.ActivationProperties = activationProperties;
        }

        /// <summary>Gets the starting workflow's activation properties.</summary>
        public SPWorkflowActivationProperties ActivationProperties { get; private set; }
    }

    /// <summary>What a workflow is started with.</summary>
    public class SPWorkflowActivationProperties
    {
        /// <summary>Initializes a new instance of the <see cref="SPWorkflowActivationProperties"/> class.</summary>
        /// <param name="association">The association being started.</param>
        /// <param name="item">The item it starts on.</param>
        public SPWorkflowActivationProperties(SPWorkflowAssociation association, SPListItem item)
        {
            this.TemplateName = association.Name;
            this.Item = item;
        }

        /// <summary>Gets the name of the workflow (its association's name).</summary>
        public string TemplateName { get; private set; }

        /// <summary>Gets the item the workflow runs on.</summary>
        public SPListItem Item { get; private set; }

        /// <summary>Gets the web of the item.</summary>
        public SPWeb Web
        {
            get { return this.Item.ParentList.ParentWeb; }
        }

        /// <summary>Gets the URL of the web of the item.</summary>
        public string WebUrl
        {
            get { return this.Web.Url; }
        }

        /// <summary>Gets the site collection of the item.</summary>
        public SPSite Site
        {
            get { return this.Web.Site; }
        }
    }

    /// <summary>A workflow template installed in SharePoint.</summary>
    public class SPWorkflowTemplate
    {
        /// <summary>Initializes a new instance of the <see cref="SPWorkflowTemplate"/> class.</summary>
        internal SPWorkflowTemplate()
        {
        }
    }

    /// <summary>The workflow templates a web offers: the one the sites use of those SharePoint Server 2010 installs.</summary>
    public class SPWorkflowTemplateCollection
    {
        private static readonly SPWorkflowTemplate Approval = new SPWorkflowTemplate();

        /// <summary>Finds a template by name (case does not matter): "Approval - SharePoint 2010".</summary>
        /// <param name="templateName">The name.</param>
        /// <param name="cultureInfo">The culture of the name.</param>
        /// <returns>The template, or null.</returns>
        public SPWorkflowTemplate GetTemplateByName(string templateName, CultureInfo cultureInfo)
        {
            return string.Equals(templateName, "Approval - SharePoint 2010", StringComparison.OrdinalIgnoreCase) ? Approval : null;
        }
    }

    /// <summary>A workflow template associated with a list: a WorkflowAssociation element.</summary>
    public class SPWorkflowAssociation
    {
        /// <summary>Initializes a new instance of the <see cref="SPWorkflowAssociation"/> class.</summary>
        /// <param name="element">The WorkflowAssociation element.</param>
        internal SPWorkflowAssociation(XElement element)
        {
            this.Element = element;
        }

        /// <summary>Gets the name workflows of this association start under.</summary>
        public string Name
        {
            get { return ContentStore.Attr(this.Element, "Name"); }
        }

        /// <summary>Gets the task list id.</summary>
        public Guid TaskListId
        {
            get { return ContentStore.ToGuid(ContentStore.Attr(this.Element, "TaskListId")); }
        }

        /// <summary>Gets the history list id.</summary>
        public Guid HistoryListId
        {
            get { return ContentStore.ToGuid(ContentStore.Attr(this.Element, "HistoryListId")); }
        }

        /// <summary>Gets or sets a value indicating whether users may start it by hand.</summary>
        public bool AllowManual
        {
            get { return ContentStore.Flag(this.Element, "AllowManual"); }
            set { ContentStore.SetFlag(this.Element, "AllowManual", value); }
        }

        /// <summary>Gets or sets a value indicating whether it starts when an item changes.</summary>
        public bool AutoStartChange
        {
            get { return ContentStore.Flag(this.Element, "AutoStartChange"); }
            set { ContentStore.SetFlag(this.Element, "AutoStartChange", value); }
        }

        /// <summary>Gets or sets a value indicating whether it starts when an item is created.</summary>
        public bool AutoStartCreate
        {
            get { return ContentStore.Flag(this.Element, "AutoStartCreate"); }
            set { ContentStore.SetFlag(this.Element, "AutoStartCreate", value); }
        }

        /// <summary>Gets or sets a value indicating whether new workflows may start.</summary>
        public bool Enabled
        {
            get { return ContentStore.Flag(this.Element, "Enabled"); }
            set { ContentStore.SetFlag(this.Element, "Enabled", value); }
        }

        /// <summary>Gets or sets the association form data the workflow reads.</summary>
        public string AssociationData
        {
            get { return (string)this.Element.Element("AssociationData"); }
            set { this.Element.SetElementValue("AssociationData", value); }
        }

        /// <summary>Gets the WorkflowAssociation element.</summary>
        internal XElement Element { get; private set; }

        /// <summary>Creates an association of a template with a list, stored once added to the list's associations.</summary>
        /// <param name="baseTemplate">The template (the approval workflow's).</param>
        /// <param name="name">The association name.</param>
        /// <param name="taskList">The list receiving the workflow's tasks.</param>
        /// <param name="historyList">The list receiving the workflow's history.</param>
        /// <returns>The association.</returns>
        public static SPWorkflowAssociation CreateListAssociation(SPWorkflowTemplate baseTemplate, string name, SPList taskList, SPList historyList)
        {
            return new SPWorkflowAssociation(new XElement(
                "WorkflowAssociation",
                new XAttribute("Name", name),
                new XAttribute("TaskListId", taskList.ID),
                new XAttribute("HistoryListId", historyList.ID),
                new XAttribute("Enabled", "TRUE")));
        }
    }

    /// <summary>The workflow associations of a list.</summary>
    public class SPWorkflowAssociationCollection
    {
        private readonly XElement list;

        /// <summary>Initializes a new instance of the <see cref="SPWorkflowAssociationCollection"/> class.</summary>
        /// <param name="list">The List element.</param>
        internal SPWorkflowAssociationCollection(XElement list)
        {
            this.list = list;
        }

        /// <summary>Finds an association by name.</summary>
        /// <param name="name">The name.</param>
        /// <param name="cultureInfo">The culture of the name.</param>
        /// <returns>The association, or null.</returns>
        public SPWorkflowAssociation GetAssociationByName(string name, CultureInfo cultureInfo)
        {
            XElement association = this.list.Elements("WorkflowAssociation")
                .FirstOrDefault(a => string.Equals(ContentStore.Attr(a, "Name"), name, StringComparison.OrdinalIgnoreCase));
            return association == null ? null : new SPWorkflowAssociation(association);
        }

        /// <summary>Adds the association to the list and stores it; later changes to it go with the list's Update.</summary>
        /// <param name="association">The association.</param>
        /// <returns>The association.</returns>
        public SPWorkflowAssociation Add(SPWorkflowAssociation association)
        {
            this.list.Add(association.Element);
            ContentStore.Save(this.list);
            return association;
        }
    }
}

namespace Microsoft.SharePoint
{
    using Microsoft.SharePoint.Workflow;

    /// <summary>A web: the workflow templates it offers.</summary>
    public partial class SPWeb
    {
        /// <summary>Gets the workflow templates.</summary>
        public SPWorkflowTemplateCollection WorkflowTemplates
        {
            get { return new SPWorkflowTemplateCollection(); }
        }
    }

    /// <summary>A list: its workflow associations.</summary>
    public partial class SPList
    {
        /// <summary>Gets the workflow associations.</summary>
        public SPWorkflowAssociationCollection WorkflowAssociations
        {
            get { return new SPWorkflowAssociationCollection(this.Element); }
        }
    }
}
