/*
 * Builds a tree of SharePoint list importers from an XML definition file and runs an import
 * through it. Each node opens its own site, web and list, then reads dictionaries, named queries
 * and field mappings. A lookup field with a nested GenericList element gets a child node bound to
 * the lookup's target list. Rows come from an ISPDataProvider that the caller assigns to Provider
 * and are handed to the field objects by StoreRow. Run fills the node and its direct children,
 * runs the children recursively, and only then inserts its own rows, so each child can report the
 * IDs of its target items back to the lookup field in its parent list. Output, commit and
 * moderation settings are pushed down to child lists by property setters, and Run closes the
 * node's web and site when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Xml;
using Microsoft.MediaPlatform.ContentManager.SPDataProviders;
using Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities;
using Microsoft.MediaPlatform.ContentManager.SPIOLibrary;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Microsoft.MediaPlatform.ContentManager.SPGenericIO
{
    /// <summary>The sp generic list.</summary>
    public class SPGenericList
    {
        /// <summary>The generic fields collection.</summary>
        private readonly List<SPGenericFieldType> genericFieldsCollection;

        /// <summary>The sharepoint site url.</summary>
        private readonly string sharepointSiteUrl;

        /// <summary>The row count.</summary>
        private int rowCount;

        /// <summary>The output.</summary>
        private TextWriter output;

        /// <summary>The clean lists.</summary>
        private bool cleanLists;

        /// <summary>The output colors enabled.</summary>
        private bool outputColorsEnabled;

        /// <summary>The moderation status type.</summary>
        private SPModerationStatusType? moderationStatusType;

        /// <summary>The commit changes.</summary>
        private bool commitChanges;

        /// <summary>Initializes a new instance of the <see cref="SPGenericList"/> class.</summary>
        /// <param name="sharepointSiteUrlParam">The sharepoint site URL param.</param>
        private SPGenericList(string sharepointSiteUrlParam)
        {
            // Field objects are kept in the order of the Field elements, and that order is used by
            // StoreRow, by the insert loop and by every name list below.
            this.genericFieldsCollection = new List<SPGenericFieldType>();
            // Keyed by target column name, so two Field elements with the same Target make Add
            // throw while the definition is built.
            this.FieldByName = new Dictionary<string, SPGenericFieldType>();
            // Maps a dictionary name to its ConvertThis to ToThis pairs, as filled by
            // LoadDictionaries.
            this.Dictionaries = new Dictionary<string, Dictionary<string, string>>();
            // Maps a query name to the inner XML of its Query element, as filled by LoadQueries.
            this.Queries = new Dictionary<string, string>();
            this.sharepointSiteUrl = sharepointSiteUrlParam;
            // These assignments go through the property setters, but the field collection is still
            // empty here, so nothing is pushed to child lists.
            this.ModerationStatusType = null;
            this.CleanLists = false;
            this.Output = null;
        }

        /// <summary>Gets or sets the ids.</summary>
        public List<int> Ids { get; set; }

        /// <summary>Gets or sets the moderation status type.</summary>
        public SPModerationStatusType? ModerationStatusType
        {
            get
            {
                return this.moderationStatusType;
            }

            set
            {
                // The new value is pushed only to lookup fields that already have a child list, so
                // it must be set after the definition is built to reach the children.
                this.moderationStatusType = value;
                foreach (SPLookupValueFieldType field in
                    this.genericFieldsCollection.Where(gft => gft.GetType().IsSubclassOf(typeof(SPLookupValueFieldType))))
                {
                    // This writes the child's backing field directly rather than its property, so
                    // the value goes down exactly one level and grandchildren keep their own
                    // value.
                    field.GenericSubList.moderationStatusType = this.moderationStatusType;
                }
            }
        }

        /// <summary>Gets the row source names.</summary>
        public List<string> RowSourceNames
        {
            get
            {
                // Returns one Source per field, in definition order; a lookup field contributes
                // its own Source, not those of its child list.
                return this.genericFieldsCollection.Select(fld => fld.Source).ToList();
            }
        }

        /// <summary>Gets the row target names.</summary>
        public List<string> RowTargetNames
        {
            get
            {
                return this.genericFieldsCollection.Select(fld => fld.Name).ToList();
            }
        }

        /// <summary>Gets the expanded row target names.</summary>
        public List<string> ExpandedRowTargetNames
        {
            get
            {
                // Flattens the tree: a lookup field is replaced by its child list's expanded
                // target names, recursively. For fields Title and Category, where Category's child
                // list has Name and Code, the result is Title, Name, Code, and Category itself
                // does not appear.
                List<string> ret = new List<string>();
                foreach (SPGenericFieldType field in this.genericFieldsCollection)
                {
                    if (field.GetType().IsSubclassOf(typeof(SPLookupValueFieldType)))
                    {
                        ret.AddRange(((SPLookupValueFieldType)field).GenericSubList.ExpandedRowTargetNames);
                    }
                    else
                    {
                        ret.Add(field.Name);
                    }
                }

                return ret;
            }
        }

        /// <summary>Gets the expanded row source names.</summary>
        public List<string> ExpandedRowSourceNames
        {
            get
            {
                // Same flattening as ExpandedRowTargetNames, but collects Source names, so the two
                // lists line up position by position.
                List<string> ret = new List<string>();
                foreach (SPGenericFieldType field in this.genericFieldsCollection)
                {
                    if (field.GetType().IsSubclassOf(typeof(SPLookupValueFieldType)))
                    {
                        ret.AddRange(((SPLookupValueFieldType)field).GenericSubList.ExpandedRowSourceNames);
                    }
                    else
                    {
                        ret.Add(field.Source);
                    }
                }

                return ret;
            }
        }

        /// <summary>Gets the row source target names.</summary>
        public Dictionary<string, string> RowSourceTargetNames
        {
            get
            {
                // ToDictionary throws if two fields share the same Source, because Source becomes
                // the key.
                return this.genericFieldsCollection.ToDictionary(
                    spGenericFieldType => spGenericFieldType.Source, spGenericFieldType => spGenericFieldType.Name);
            }
        }

        /// <summary>Gets the site.</summary>
        public SPSite Site { get; private set; }

        /// <summary>Gets the web.</summary>
        public SPWeb Web { get; private set; }

        /// <summary>Gets the list.</summary>
        public SPList List { get; private set; }

        /// <summary>Gets or sets the current item.</summary>
        public SPListItem CurrentItem { get; set; }

        /// <summary>Gets or sets the insertion tree.</summary>
        public SPGenericList InsertionTree { get; set; }

        /// <summary>Gets or sets the last exception.</summary>
        public Exception LastException { get; set; }

        /// <summary>Gets or sets a value indicating whether commit changes.</summary>
        public bool CommitChanges
        {
            get
            {
                return this.commitChanges;
            }

            set
            {
                // The child's CommitChanges property is set, so the value spreads through the
                // whole tree of children built so far.
                this.commitChanges = value;
                foreach (SPLookupValueFieldType field in
                    this.genericFieldsCollection.Where(gft => gft.GetType().IsSubclassOf(typeof(SPLookupValueFieldType))))
                {
                    field.GenericSubList.CommitChanges = this.commitChanges;
                }
            }
        }

        /// <summary>Gets or sets the operation.</summary>
        public SPIOOperation Operation { get; set; }

        /// <summary>Gets or sets the output.</summary>
        public TextWriter Output
        {
            get
            {
                return this.output;
            }

            set
            {
                // Set through the child's property, so every level of the tree that exists at that
                // moment writes its log to the same writer.
                this.output = value;
                foreach (SPLookupValueFieldType field in
                    this.genericFieldsCollection.Where(gft => gft.GetType().IsSubclassOf(typeof(SPLookupValueFieldType))))
                {
                    field.GenericSubList.Output = this.output;
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether clean lists.</summary>
        public bool CleanLists
        {
            get
            {
                return this.cleanLists;
            }

            set
            {
                // Affects only this node; CleanListsDeep shares the same backing field and also
                // reaches the children.
                this.cleanLists = value;
            }
        }

        /// <summary>Gets or sets a value indicating whether clean lists deep.</summary>
        public bool CleanListsDeep
        {
            get
            {
                return this.cleanLists;
            }

            set
            {
                // Children receive the value through CleanLists rather than CleanListsDeep, so it
                // reaches only the direct children of this node.
                this.cleanLists = value;
                foreach (SPLookupValueFieldType field in
                    this.genericFieldsCollection.Where(gft => gft.GetType().IsSubclassOf(typeof(SPLookupValueFieldType))))
                {
                    field.GenericSubList.CleanLists = this.cleanLists;
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether output colors enabled.</summary>
        public bool OutputColorsEnabled
        {
            get
            {
                return this.outputColorsEnabled;
            }

            set
            {
                // Set through the child's property, so the flag spreads through every level of the
                // tree that exists at that moment.
                this.outputColorsEnabled = value;
                foreach (SPLookupValueFieldType field in
                    this.genericFieldsCollection.Where(gft => gft.GetType().IsSubclassOf(typeof(SPLookupValueFieldType))))
                {
                    field.GenericSubList.OutputColorsEnabled = this.outputColorsEnabled;
                }
            }
        }

        /// <summary>Gets or sets the query.</summary>
        public string Query { get; set; }

        /// <summary>Gets or sets the provider.</summary>
        public ISPDataProvider Provider { get; set; }

        /// <summary>Gets the depth.</summary>
        protected int Depth { get; private set; }

        /// <summary>Gets or sets the parent.</summary>
        protected SPLookupValueFieldType Parent { get; set; }

        /// <summary>Gets or sets the dictionaries.</summary>
        protected Dictionary<string, Dictionary<string, string>> Dictionaries { get; set; }

        /// <summary>Gets the queries.</summary>
        protected Dictionary<string, string> Queries { get; private set; }

        /// <summary>Gets or sets the field by name.</summary>
        private Dictionary<string, SPGenericFieldType> FieldByName { get; set; }

        /// <summary>The clean list.</summary>
        /// <param name="list">The list.</param>
        /// <exception cref="ArgumentNullException">List required</exception>
        public static void CleanList(SPList list)
        {
            // Deletes every item of the list in one batch call.
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // All items are enumerated, and each adds one Delete method to the batch.
            SPListItemCollection items = list.Items;
            StringBuilder sb = new StringBuilder();
            // The batch has one Method element per item, carrying the parent list ID, the item ID
            // and the Delete command. An empty list yields a Batch with no methods.
            sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Batch>");

            foreach (SPListItem i in items)
            {
                sb.Append("<Method>");
                sb.Append(
                    "<SetList Scope=\"Request\">" + Convert.ToString(i.ParentList.ID, CultureInfo.InvariantCulture)
                    + "</SetList>");
                sb.Append("<SetVar Name=\"ID\">" + Convert.ToString(i.ID, CultureInfo.InvariantCulture) + "</SetVar>");
                sb.Append("<SetVar Name=\"Cmd\">Delete</SetVar>");
                sb.Append("</Method>");
            }

            sb.Append("</Batch>");

            // The whole batch is sent through the list's parent web in a single request.
            list.ParentWeb.ProcessBatchData(sb.ToString());
        }

        /// <summary>The build generic list.</summary>
        /// <param name="siteUrl">The site url.</param>
        /// <param name="fieldDefinitionFile">The field definition file.</param>
        /// <returns>The Microsoft.MediaPlatform.ContentManager.SPGenericIO.SPGenericList.</returns>
        public static SPGenericList BuildGenericList(string siteUrl, string fieldDefinitionFile)
        {
            // Public entry point that builds a root node with no output, no list cleaning and no
            // parent. The caller still has to set Provider, and usually Output and CommitChanges,
            // before calling Run.
            return BuildGenericList(siteUrl, fieldDefinitionFile, null, false, null);
        }

        /// <summary>The store row.</summary>
        /// <param name="data">The data.</param>
        /// <returns>The System.Boolean.</returns>
        public bool StoreRow(Dictionary<string, string> data)
        {
            // Each field gets the whole row dictionary. rowCount counts stored rows and is later
            // the number of items BuildAndInsertRows tries to create.
            foreach (SPGenericFieldType field in this.genericFieldsCollection)
            {
                field.StoreValue(data);
            }

            this.rowCount++;
            return true;
        }

        /// <summary>The clear definition.</summary>
        public void ClearDefinition()
        {
            // Removes the field objects, so later calls to StoreRow and the insert loop no longer
            // apply any field.
            this.genericFieldsCollection.Clear();
        }

        /// <summary>The run.</summary>
        /// <returns>The System.Boolean.</returns>
        public bool Run()
        {
            // List must already be open, which BuildGenericList guarantees, because its Title is
            // read here.
            this.Log(
                string.Format(
                    CultureInfo.InvariantCulture, "Running {0} operation on {1} List", this.Operation, this.List.Title));
            this.Log("Populating Data...");
            // This node reads its provider first, then each direct lookup child reads its own
            // provider.
            this.PopulateData();

            foreach (SPLookupValueFieldType field in
                this.genericFieldsCollection.Where(gft => gft.GetType().IsSubclassOf(typeof(SPLookupValueFieldType))))
            {
                field.GenericSubList.PopulateData();
            }

            if (!this.CommitChanges)
            {
                this.Log("Changes will not be committed...");
            }
            else
            {
                this.Log(ConsoleColor.Yellow, "Changes will be committed");
            }

            this.Log("Spreading Run command...");

            // Children run before this list inserts anything, so their target items exist and
            // their IDs have been passed back through StoreLookupResult before this list applies
            // lookup values. Each child's Run fills its data again and closes its own web.
            foreach (SPLookupValueFieldType field in
                this.genericFieldsCollection.Where(gft => gft.GetType().IsSubclassOf(typeof(SPLookupValueFieldType))))
            {
                field.GenericSubList.Run();
            }

            this.Log(
                string.Format(
                    CultureInfo.InvariantCulture, "{0} started on {1} List", this.Operation, this.List.Title));
            // Any operation other than Import throws here, after the children have already run
            // their own operations.
            switch (this.Operation)
            {
                case SPIOOperation.Import:
                    this.RunInsert();
                    break;
                default:
                    throw new InvalidOperationException("Only import operations are supported");
            }

            // The web and site are released after the insert, so this node's SharePoint objects
            // are no longer usable afterwards.
            this.CloseSPWeb();
            return true;
        }

        /// <summary>The find child node.</summary>
        /// <param name="childnodelist">The childnodelist.</param>
        /// <param name="name">The name.</param>
        /// <returns>The System.Xml.XmlNode.</returns>
        private static XmlNode FindChildNode(XmlNodeList childnodelist, string name)
        {
            // Matches only direct children by exact, case-sensitive name, and returns null when
            // there is no match or no node list.
            return childnodelist == null
                       ? null
                       : childnodelist.Cast<XmlNode>().FirstOrDefault(xmlNode => xmlNode.Name.Equals(name));
        }

        /// <summary>The build insertion tree.</summary>
        /// <param name="node">The node.</param>
        /// <param name="siteUrl">The site url.</param>
        /// <param name="listName">The list name.</param>
        /// <param name="output">The output.</param>
        /// <param name="cleanLists">The clean lists.</param>
        /// <param name="parent">The parent.</param>
        /// <returns>The Microsoft.MediaPlatform.ContentManager.SPGenericIO.SPGenericList.</returns>
        private static SPGenericList BuildInsertionTree(
            XmlNode node, string siteUrl, string listName, TextWriter output, bool cleanLists, SPLookupValueFieldType parent)
        {
            // Site, web and list are opened first because the error messages below read List.Title
            // and BuildFieldDefinition resolves fields on List.
            SPGenericList answer = new SPGenericList(siteUrl);
            answer.OpenSPWeb();
            answer.OpenList(listName);
            answer.CleanLists = cleanLists;
            answer.Output = output;
            answer.Query = node.ReadAttribute("Query");
            // Parent must be set before GetDepth, which walks up the parent chain.
            answer.Parent = parent;
            // Dictionaries and queries belong to this node only; a child node loads its own from
            // its own GenericList element.
            answer.LoadDictionaries(FindChildNode(node.ChildNodes, "Dictionaries"));
            answer.LoadQueries(FindChildNode(node.ChildNodes, "Queries"));
            answer.Depth = answer.GetDepth();
            // An explicit Operation attribute must name an SPIOOperation member. Without it, a
            // child takes the operation of the list that owns its lookup field (Parent is that
            // field and Parent.Parent its list), and a root node with no attribute is rejected.
            string operation = node.ReadAttribute("Operation");
            if (operation != null)
            {
                if (!Utilities.HasEnumType<SPIOOperation>(operation))
                {
                    throw new InvalidDataException("Invalid Operation");
                }

                answer.Operation = Utilities.ParseEnumType<SPIOOperation>(operation);
            }
            else if (answer.Parent != null)
            {
                answer.Operation = answer.Parent.Parent.Operation;
            }
            else
            {
                throw new InvalidDataException("Operation not defined for list " + answer.List.Title);
            }

            // A Fields element is required even if it contains no Field children.
            XmlNode fieldNode = FindChildNode(node.ChildNodes, "Fields");
            if (fieldNode == null)
            {
                throw new InvalidDataException("Generic List has no fields");
            }

            answer.BuildFieldDefinition(fieldNode.ChildNodes);
            return answer;
        }

        /// <summary>The build generic list.</summary>
        /// <param name="siteUrl">The site url.</param>
        /// <param name="fieldDefinitionFile">The field definition file.</param>
        /// <param name="output">The output.</param>
        /// <param name="cleanLists">The clean lists.</param>
        /// <param name="parent">The parent.</param>
        /// <returns>The Microsoft.MediaPlatform.ContentManager.SPGenericIO.SPGenericList.</returns>
        private static SPGenericList BuildGenericList(
            string siteUrl, string fieldDefinitionFile, TextWriter output, bool cleanLists, SPLookupValueFieldType parent)
        {
            // Setting XmlResolver to null stops the parser from resolving external resources such
            // as DTDs or external entities while the file loads.
            XmlDocument definitionXmlDocument = new XmlDocument();
            definitionXmlDocument.XmlResolver = null;
            definitionXmlDocument.LoadXml(File.ReadAllText(fieldDefinitionFile));
            // The GenericList element must be a direct child of the document; other top-level
            // nodes, such as an XML declaration, are skipped by the name match.
            XmlNode definition = FindChildNode(definitionXmlDocument.ChildNodes, "GenericList");
            if (definition == null)
            {
                throw new InvalidDataException("Generic List root node not found");
            }

            if (definition.Attributes == null)
            {
                throw new InvalidDataException("Generic List has no attributes");
            }

            // ListName must be present and non-empty, and it selects the list by title on the web
            // opened from siteUrl.
            XmlAttribute listNameAttribute = definition.Attributes["ListName"];
            if (listNameAttribute == null)
            {
                throw new InvalidDataException("Generic List has no List Name attribute");
            }

            string listName = listNameAttribute.Value;
            if (string.IsNullOrEmpty(listName))
            {
                throw new InvalidDataException("Generic List has an invalid List Name attribute value");
            }

            return BuildInsertionTree(definition, siteUrl, listNameAttribute.Value, output, cleanLists, parent);
        }

        /// <summary>The run insert.</summary>
        private void RunInsert()
        {
            // The list is emptied only when cleaning and committing are both on, so a run without
            // commit never deletes anything.
            if (this.CleanLists && this.CommitChanges)
            {
                this.Log(
                    string.Format(
                        CultureInfo.InvariantCulture, 
                        "Cleaning list: {0} ({1} items)... ", 
                        this.List.Title, 
                        this.List.Items.Count), 
                    false);
                // Deleting before the insert means the duplicate check in GetRowId will not find
                // items from earlier imports.
                CleanList(this.List);
                this.LogDone();
            }

            // LogNewLine after the rows ends the last row line with a blank line.
            this.BuildAndInsertRows();
            this.LogNewLine();
        }

        /// <summary>The get depth.</summary>
        /// <returns>The System.Int32.</returns>
        private int GetDepth()
        {
            // Each step goes from a list to its lookup field and then to the list that owns that
            // field. Root is 0, a child 1, a grandchild 2, and Log indents five spaces per level.
            int ret = 0;
            for (SPGenericList list = this; list.Parent != null; list = list.Parent.Parent)
            {
                ret++;
            }

            return ret;
        }

        /// <summary>The log new line.</summary>
        private void LogNewLine()
        {
            this.Log(string.Empty);
        }

        /// <summary>The log done.</summary>
        private void LogDone()
        {
            this.Log("Done!", true, false);
        }

        /// <summary>The log.</summary>
        /// <param name="color">The color.</param>
        /// <param name="message">The message.</param>
        /// <param name="newLine">The new line.</param>
        /// <param name="indent">The indent.</param>
        private void Log(ConsoleColor? color, string message, bool newLine = true, bool indent = true)
        {
            // With no writer, nothing is logged and the console colour is left alone.
            if (this.Output == null)
            {
                return;
            }

            if (indent)
            {
                for (int i = 0; i < this.Depth; i++)
                {
                    this.Output.Write("     ");
                }
            }

            // The colour is set on the process console, so it only shows when Output writes to the
            // console. A call without a colour, or with colours disabled, resets it.
            if (this.outputColorsEnabled && color.HasValue)
            {
                Console.ForegroundColor = (ConsoleColor)color;
            }
            else
            {
                Console.ResetColor();
            }

            // With newLine false, later messages continue on the same line, which is how a row
            // line and its status and Done parts are joined.
            if (newLine)
            {
                this.Output.WriteLine(message);
            }
            else
            {
                this.Output.Write(message);
            }
        }

        /// <summary>The log.</summary>
        /// <param name="message">The message.</param>
        /// <param name="newLine">The new line.</param>
        /// <param name="indent">The indent.</param>
        private void Log(string message, bool newLine = true, bool indent = true)
        {
            // Logs with no colour, so the console colour is reset before writing.
            this.Log(null, message, newLine, indent);
        }

        /// <summary>The get row id.</summary>
        /// <returns>The System.Int32.</returns>
        private int GetRowId()
        {
            // Duplicate detection is by Title alone: the query looks for an item whose Title
            // equals the current item's Title. SecurityElement.Escape keeps characters such as &
            // or < in a title from breaking the CAML.
            SPQuery query = new SPQuery
                                {
                                    Query =
                                        string.Format(
                                            CultureInfo.InvariantCulture, 
                                            "<Where><Eq><FieldRef Name='Title' /><Value Type='Text'>{0}</Value></Eq></Where>", 
                                            SecurityElement.Escape(this.CurrentItem.Title))
                                };
            SPListItemCollection rows = this.List.GetItems(query);
            // The first match wins when several items share the title, and 0 signals that there is
            // no match.
            if (rows.Count != 0)
            {
                return rows[0].ID;
            }

            return 0;
        }

        /// <summary>The build and insert rows.</summary>
        private void BuildAndInsertRows()
        {
            this.Log(
                string.Format(
                    CultureInfo.InvariantCulture, "Inserting {0} rows to {1}...", this.rowCount, this.List.Title), 
                indent: true);
            // One new item is created per stored row, and each item takes its values from the
            // fields for that row.
            for (int i = 0; i < this.rowCount; i++)
            {
                this.CurrentItem = this.List.Items.Add();
                // The non-short-circuit | makes every field's ApplyValue run even after one
                // returns true. For results false, true, false the row is kept; if all are false,
                // the new item is never saved and no ID is reported to the parent.
                bool shouldStore =
                    this.genericFieldsCollection.Aggregate(
                        false, (current, spGenericFieldType) => current | spGenericFieldType.ApplyValue());
                if (!shouldStore)
                {
                    continue;
                }

                // The lookup runs after the values are applied, because the Title it searches for
                // comes from them.
                int targetId = this.GetRowId();
                string message = string.Format(CultureInfo.InvariantCulture, "     Row: {0}... ", this.CurrentItem.Title);
                if (targetId == 0)
                {
                    this.Log(ConsoleColor.Green, message, false);
                    if (this.CurrentItem.ModerationInformation != null)
                    {
                        // A configured ModerationStatusType overrides the item's status; when it
                        // is null the item keeps its default. The status is then logged in green
                        // for Approved, red for Denied, yellow for Pending and gray otherwise.
                        this.CurrentItem.ModerationInformation.Status = this.ModerationStatusType ?? this.CurrentItem.ModerationInformation.Status;
                        ConsoleColor? modColor;
                        switch (this.CurrentItem.ModerationInformation.Status)
                        {
                            case SPModerationStatusType.Approved:
                                modColor = ConsoleColor.Green;
                                break;
                            case SPModerationStatusType.Denied:
                                modColor = ConsoleColor.Red;
                                break;
                            case SPModerationStatusType.Pending:
                                modColor = ConsoleColor.Yellow;
                                break;
                            default:
                                modColor = ConsoleColor.Gray;
                                break;
                        }

                        this.Log(modColor, " Status: " + this.CurrentItem.ModerationInformation.Status + " - ", false);
                    }
                    // Without CommitChanges the item is only filled and logged, never saved.
                    if (this.CommitChanges)
                    {
                        this.CurrentItem.Update();
                    }

                    // The ID is read after Update so that, when committing, it is the ID of the
                    // saved item.
                    targetId = this.CurrentItem.ID;
                    this.LogDone();
                }
                else
                {
                    // An existing item is not changed; its ID is used in place of a new one.
                    this.Log(message + "Already exists! ID:" + targetId, true, false);
                }

                // A child list reports the ID of every kept row, new or existing, to the lookup
                // field in its owning list, with an empty string as the second argument.
                if (this.Parent != null)
                {
                    this.Parent.StoreLookupResult(targetId, string.Empty);
                }
            }
        }

        /// <summary>The load queries.</summary>
        /// <param name="queries">The queries.</param>
        private void LoadQueries(XmlNode queries)
        {
            // Only Query elements with a Name attribute are kept, and other children are skipped
            // silently. A repeated name makes Add throw.
            if (queries == null)
            {
                return;
            }

            foreach (XmlNode node in queries.ChildNodes)
            {
                if (node.Name.Equals("Query") && node.Attributes != null && node.Attributes["Name"] != null)
                {
                    this.Queries.Add(node.Attributes["Name"].Value, node.InnerXml);
                }
            }
        }

        /// <summary>The load dictionaries.</summary>
        /// <param name="dictionaries">The dictionaries.</param>
        private void LoadDictionaries(XmlNode dictionaries)
        {
            // Only Dictionary elements with a Name attribute are read, and a repeated name makes
            // Add throw.
            if (dictionaries == null)
            {
                return;
            }

            foreach (XmlNode dictionaryElement in dictionaries.ChildNodes)
            {
                if (dictionaryElement.Name.Equals("Dictionary") && dictionaryElement.Attributes != null
                    && dictionaryElement.Attributes["Name"] != null)
                {
                    Dictionary<string, string> dict = new Dictionary<string, string>();
                    this.Dictionaries.Add(dictionaryElement.Attributes["Name"].Value, dict);
                    foreach (XmlNode entry in dictionaryElement.ChildNodes)
                    {
                        // Every child of a Dictionary must carry both ConvertThis and ToThis. A
                        // child without attributes, such as a comment or text node, throws, and a
                        // repeated ConvertThis value makes Add throw.
                        if (entry.Attributes != null)
                        {
                            XmlAttribute convertThis = entry.Attributes["ConvertThis"];
                            XmlAttribute toThis = entry.Attributes["ToThis"];
                            if (convertThis != null && toThis != null)
                            {
                                dict.Add(convertThis.Value, toThis.Value);
                            }
                            else
                            {
                                throw new InvalidDataException("Invalid dictionary entry");
                            }
                        }
                        else
                        {
                            throw new InvalidDataException("Invalid dictionary entry");
                        }
                    }
                }
            }
        }

        /// <summary>The populate data.</summary>
        /// <param name="provider">The provider.</param>
        private void PopulateData(ISPDataProvider provider)
        {
            // With no provider the method returns at once and rowCount keeps its previous value.
            if (provider == null)
            {
                return;
            }

            // rowCount and the provider are reset first, so reading again, as a child's own Run
            // does, starts from the first row and does not count rows twice.
            this.rowCount = 0;
            this.Log("Reseting Provider...");
            provider.Reset();
            this.Log("Dumping Rows...");
            // ReadRow returning null ends the loop; until then CurrentDataRow holds the row that
            // was just read.
            while (provider.ReadRow() != null)
            {
                this.StoreRow(provider.CurrentDataRow);
            }
        }

        /// <summary>The populate data.</summary>
        private void PopulateData()
        {
            this.PopulateData(this.Provider);
        }

        /// <summary>The close sp web.</summary>
        private void CloseSPWeb()
        {
            // The web is disposed before the site it came from is closed.
            this.Web.Dispose();
            this.Site.Close();
        }

        /// <summary>The open sp web.</summary>
        private void OpenSPWeb()
        {
            // Opens the site and web from the URL the node was built with; a child node uses its
            // lookup list's web URL here.
            this.Site = new SPSite(this.sharepointSiteUrl);
            this.Web = this.Site.OpenWeb();
        }

        /// <summary>The build field definition.</summary>
        /// <param name="fieldsNodeList">The fields node list.</param>
        private void BuildFieldDefinition(XmlNodeList fieldsNodeList)
        {
            // Children other than Field elements are skipped, but a Field element must have
            // attributes.
            foreach (XmlNode node in fieldsNodeList)
            {
                if (!node.Name.Equals("Field"))
                {
                    continue;
                }

                if (node.Attributes == null)
                {
                    throw new InvalidDataException("Field tag has no attributes");
                }

                // Target names the list column, Source names the key in the data rows, and Value
                // is stored as given on the field object.
                SPGenericFieldType newFieldType = this.GetField(
                    this.List, node.ReadAttribute("Target"), node.ReadAttribute("Source"), node.ReadAttribute("Value"));

                // The Dictionary attribute must name a dictionary loaded for this same node,
                // otherwise the definition is rejected.
                string dictionaryName = node.ReadAttribute("Dictionary");
                if (dictionaryName != null)
                {
                    if (!this.Dictionaries.ContainsKey(dictionaryName))
                    {
                        throw new InvalidDataException("Dictionary " + dictionaryName + " does not exists");
                    }

                    newFieldType.Dictionary = this.Dictionaries[dictionaryName];
                }

                // The field enters the collection before the FieldByName check, so a duplicate
                // target throws only after the field has been added.
                this.genericFieldsCollection.Add(newFieldType);

                this.FieldByName.Add(newFieldType.Name, newFieldType);

                // A nested GenericList turns the field into the owner of a child importer, built
                // on the lookup list's web URL and title. It inherits this node's writer and
                // cleaning flag and takes the lookup field as its parent.
                XmlNode genericList = FindChildNode(node.ChildNodes, "GenericList");
                if (genericList != null)
                {
                    // Only types deriving from SPLookupValueFieldType can own a child list.
                    if (!newFieldType.GetType().IsSubclassOf(typeof(SPLookupValueFieldType)))
                    {
                        throw new InvalidDataException(
                            string.Format(
                                CultureInfo.InvariantCulture, 
                                "Field {0} is not lookup type", 
                                newFieldType.Name));
                    }

                    SPLookupValueFieldType lookupFieldType = (SPLookupValueFieldType)newFieldType;
                    lookupFieldType.GenericSubList = BuildInsertionTree(
                        genericList, 
                        lookupFieldType.LookupList.ParentWeb.Url, 
                        lookupFieldType.LookupList.Title, 
                        this.Output, 
                        this.CleanLists, 
                        lookupFieldType);
                }
            }
        }

        /// <summary>The open list.</summary>
        /// <param name="listName">The list name.</param>
        private void OpenList(string listName)
        {
            this.List = this.Web.Lists[listName];
        }

        /// <summary>The get field.</summary>
        /// <param name="list">The list.</param>
        /// <param name="targetName">The target name.</param>
        /// <param name="sourceName">The source name.</param>
        /// <param name="value">The value.</param>
        /// <returns>The Microsoft.MediaPlatform.ContentManager.SPGenericIO.FieldEntities.SPGenericFieldType.</returns>
        private SPGenericFieldType GetField(SPList list, string targetName, string sourceName, string value)
        {
            SPGenericFieldType ret;
            SPField targetField = list.Fields[targetName];

            // Any type name containing Lookup is treated as a lookup, so both single and multi
            // lookups take this branch, and Multi in the name selects the collection type.
            if (targetField.TypeAsString.Contains("Lookup"))
            {
                // The lookup's List property falls back to this list's ID, and its WebId to this
                // web's ID. Each ID is logged and then parsed as a Guid, so a value that is not a
                // Guid throws.
                string listId = targetField.GetProperty("List") ?? this.List.ID.ToString();
                Log(listId, false);
                Guid lookupListId = new Guid(listId);
                this.LogDone();

                string webId = targetField.GetProperty("WebId") ?? this.Web.ID.ToString();
                Log(webId, false);
                Guid lookupWebId = new Guid(webId);
                this.LogDone();

                // The lookup list is opened from the web with that ID within the same site
                // collection.
                SPWeb lookupWeb = list.ParentWeb.Site.AllWebs[lookupWebId];

                string showField = targetField.GetProperty("ShowField");
                SPList lookupList = lookupWeb.Lists[lookupListId];

                ret = targetField.TypeAsString.Contains("Multi")
                          ? new SPLookupValueCollectionFieldType(this, lookupList, showField)
                          : (SPLookupValueFieldType)
                            new SPLookupValueSingleFieldType(this, lookupList, showField);
            }
            else
            {
                // Number and AverageRating share the number handler; any type not listed is
                // rejected.
                switch (targetField.TypeAsString)
                {
                    case "ContentTypeId":
                        ret = new SPContentTypeFieldType(this);
                        break;
                    case "Number":
                    case "AverageRating":
                        ret = new SPNumberFieldType(this);
                        break;
                    case "TaxonomyFieldTypeMulti":
                        ret = new SPTagFieldType(this);
                        break;
                    case "DateTime":
                        ret = new SPDateTimeFieldType(this);
                        break;
                    case "Note":
                        ret = new SPMultilineTextFieldType(this);
                        break;
                    case "URL":
                        ret = new SPUrlFieldType(this);
                        break;
                    case "Text":
                        ret = new SPTextFieldType(this);
                        break;
                    case "Choice":
                        ret = new SPChoiceFieldType(this);
                        break;
                    case "Boolean":
                        ret = new SPBooleanType(this);
                        break;
                    default:
                        throw new InvalidDataException("This field type is not supported: " + targetField.TypeAsString);
                }
            }

            // Parent, Source, Name and Value are set here in one place for every field type;
            // Dictionary is set later by BuildFieldDefinition.
            ret.Parent = this;
            ret.Source = sourceName;
            ret.Name = targetName;
            ret.Value = value;
            return ret;
        }
    }
}
