/*
 * Tests what provisioning the root and project site templates leaves behind, against the one
 * ProjectSiteFixture shared by the class. The checks cover the Projects entry, the AdPod lookup,
 * seeded lists, content type form templates, the approval workflow, quick launch pages and the
 * welcome page. The last two tests add Assets and Targeted Platform items through Farm and start
 * the approval workflow in the shared web.
 */
namespace ContentManager.Tests.SharePointSites
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.ContentTypes;
    using Microsoft.MediaPlatform.ContentManager.RootSiteTemplate.ColumnDefinition;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Navigation;
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.WebPartPages;
    using SharePointHost;
    using Xunit;

    /// <summary>The root and project site solutions as the SharePoint host provisions and fires them.</summary>
    public class ProjectSiteTests : IClassFixture<ProjectSiteFixture>
    {
        private readonly ProjectSiteFixture site;

        public ProjectSiteTests(ProjectSiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void NewProjectWebIsListedInRootProjectsAndGetsTheAdPodColumnOnLiveAssets()
        {
            // The fixture made one project web, so the root Projects list must hold exactly one
            // row, which records the web's URL, description and RCE folder.
            SPListItem project = this.site.Root.Lists["Projects"].Items.Cast<SPListItem>().Single();
            Assert.Equal(this.site.WebUrl, project["ProjectSite"]);
            Assert.Equal("First project", project["Description"]);
            Assert.Equal(this.site.RceFolder, project["RCEMagicFolderPath"]);

            SPWeb web = this.site.Web;
            Assert.NotNull(web.ContentTypes["LiveAsset"].FieldLinks["AdPod"]);
            Assert.NotNull(web.Lists["Assets"].ContentTypes["LiveAsset"].FieldLinks["AdPod"]);
            // AdPod must allow several values, and its LookupList holds the AdPods list id as GUID
            // text.
            SPFieldLookup adPod = (SPFieldLookup)web.Lists["Assets"].Fields["AdPod"];
            Assert.True(adPod.AllowMultipleValues);
            Assert.Equal(web.Lists["AdPods"].ID, new Guid(adPod.LookupList));
        }

        [Theory]
        [InlineData("Categories", "Ad", "Description", "Ad Pods Category")]
        [InlineData("Targeted Platform", "Smooth Streaming", "TPID", "7c4ee4d1-6221-491b-9432-207123f1eb32")]
        public void NewProjectWebIsSeeded(string list, string title, string field, string value)
        {
            // Only the first item of each seeded list is checked, by title and one field.
            SPListItem item = this.site.Web.Lists[list].Items.Cast<SPListItem>().First();
            Assert.Equal(title, item.Title);
            Assert.Equal(value, item[field]);
        }

        [Theory]
        [InlineData(false, "Assets", "LiveAsset")]
        [InlineData(false, "Assets", "FileAsset")]
        [InlineData(false, "Assets", "RCEAsset")]
        [InlineData(true, "Projects", "Project")]
        public void ContentTypeFormsAreTheAscxTemplatesOfTheCodeBehinds(bool root, string list, string contentTypeName)
        {
            // The form template names come from the content type as it sits on the list, which for
            // Projects is on the root web.
            SPContentType contentType = (root ? this.site.Root : this.site.Web).Lists[list].ContentTypes[contentTypeName];
            Assembly assembly = (root ? typeof(RootSiteColumnReceiver) : typeof(ContentTypesEventReceiver)).Assembly;
            var forms = new Dictionary<string, string>
            {
                { "New", contentType.NewFormTemplateName },
                { "Edit", contentType.EditFormTemplateName },
                { "Display", contentType.DisplayFormTemplateName }
            };
            foreach (KeyValuePair<string, string> form in forms)
            {
                // The code-behind class is named by form plus content type; for the New form of
                // LiveAsset that is NewLiveAsset, and exactly one such type must exist in the
                // assembly.
                Type codeBehind = assembly.GetTypes().Single(t => t.Name == form.Key + contentTypeName);
                // The template name must also be a non-public instance field of that class, typed
                // RenderingTemplate.
                FieldInfo template = codeBehind.GetField(form.Value, BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(typeof(RenderingTemplate), template.FieldType);
                // The control template file has the class's name and lives under
                // Templates/RootSite or Templates/ProjectSite/ControlTemplates beside the test
                // binaries.
                string ascx = File.ReadAllText(Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory, "Templates", root ? "RootSite" : "ProjectSite", "ControlTemplates", codeBehind.Name + ".ascx"));
                // The ascx must inherit the class by full name and assembly name, and it must
                // declare a RenderingTemplate whose ID is the template name.
                Assert.Contains("Inherits=\"" + codeBehind.FullName + ", " + assembly.GetName().Name + "\"", ascx);
                Assert.Contains("<SharePoint:RenderingTemplate ID=\"" + form.Value + "\"", ascx);
            }
        }

        [Fact]
        public void ApprovalFeatureAssociatesAssetsApprovalAndTurnsOnModeration()
        {
            SPWeb web = this.site.Web;
            SPList assets = web.Lists["Assets"];
            var approval = assets.WorkflowAssociations.GetAssociationByName("Assets Approval", null);
            // The association may only be started by hand, so adding or changing an asset never
            // starts an approval by itself.
            Assert.True(approval.AllowManual && approval.Enabled && !approval.AutoStartCreate && !approval.AutoStartChange);
            Assert.Equal(web.Lists["Workflow Tasks"].ID, approval.TaskListId);
            Assert.Equal(web.Lists["Workflow History"].ID, approval.HistoryListId);
            // The association data turns on content approval, and the list itself must have
            // moderation and versioning on.
            Assert.Contains("<d:EnableContentApproval>true</d:EnableContentApproval>", approval.AssociationData);
            Assert.True(assets.EnableModeration && assets.EnableVersioning);
        }

        [Fact]
        public void QuickLaunchFeatureBuildsManagementThePendingViewAndItsPages()
        {
            SPWeb web = this.site.Web;
            // Quick launch must hold a single top node, and its children must appear in exactly
            // this order.
            SPNavigationNode management = web.Navigation.QuickLaunch.Cast<SPNavigationNode>().Single();
            Assert.Equal("Management", management.Title);
            Assert.Equal(
                new[] { "Asset Gallery", "Manage New Assets", "Manage Approvals", "Live Dashboard", "Ad Insertion Tool", "Metadata Export" },
                management.Children.Select(n => n.Title));
            Assert.Null(web.Navigation.GetNodeById(1004));
            Assert.Null(web.Navigation.GetNodeById(1006));

            SPView pending = web.Lists["Assets"].Views["Pending"];
            // The Pending view's query must refer to the moderation status field.
            Assert.Contains("<FieldRef Name=\"_ModerationStatus\" />", pending.Query);
            XsltListViewWebPart newAssets = (XsltListViewWebPart)web.GetLimitedWebPartManager("SitePages/Manage%20New%20Assets.aspx", 0).WebParts[0];
            // ViewGuid holds the view id in braced upper-case form, which is what ToString("B")
            // plus ToUpperInvariant gives; the tuple checks the title and the view together.
            Assert.Equal(("New Assets", pending.ID.ToString("B").ToUpperInvariant()), (newAssets.Title, newAssets.ViewGuid));
            XsltListViewWebPart tasks = (XsltListViewWebPart)web.GetLimitedWebPartManager("SitePages/Manage%20Approvals.aspx", 0).WebParts[0];
            // The Manage Approvals page must show the first view of the Workflow Tasks list under
            // the title Tasks.
            Assert.Equal(("Tasks", web.Lists["Workflow Tasks"].Views[0].ID.ToString("B").ToUpperInvariant()), (tasks.Title, tasks.ViewGuid));
        }

        [Fact]
        public void SitePagesFeatureMakesDefaultAspxTheWelcomePage()
        {
            Assert.Equal("SitePages/Default.aspx", this.site.Web.RootFolder.WelcomePage);
        }

        [Theory]
        [InlineData("Assets", "ContentType=FileAsset", "AssetID", null)]
        [InlineData("Targeted Platform", "Title=Mobile", "TPID", null)]
        [InlineData("Targeted Platform", "TPID=mine", "TPID", "mine")]
        public void AddedItemGetsANewGuidUnlessItsPlatformHasOne(string list, string value, string field, string kept)
        {
            // The "Field=Value" case string becomes a one-field item; "TPID=mine" gives the item
            // TPID set to mine.
            int id = Farm.AddItem(this.site.WebUrl, list, new Dictionary<string, string> { { value.Split('=')[0], value.Split('=')[1] } });
            string stored = (string)this.site.Web.Lists[list].GetItemById(id)[field];
            Guid guid;
            // With no kept value, the stored id must parse as a GUID; otherwise the given TPID
            // must stay as it was. The stored text is the failure message.
            Assert.True(kept == null ? Guid.TryParse(stored, out guid) : stored == kept, stored);
        }

        [Theory]
        [InlineData("RCEAsset", null, true)]
        [InlineData("LiveAsset", null, false)]
        [InlineData("RCEAsset", "../escaped", false)]
        public void StartingApprovalOfAnRceAssetSavesItsProjectXml(string contentType, string assetId, bool saved)
        {
            // Each asset carries ProjectXML naming its content type, so the saved file shows which
            // asset wrote it.
            int id = Farm.AddItem(this.site.WebUrl, "Assets", new Dictionary<string, string>
            {
                { "ContentType", contentType }, { "Title", "Cut" }, { "ProjectXML", "<Project>" + contentType + "</Project>" }
            });
            SPListItem item = this.site.Web.Lists["Assets"].GetItemById(id);
            // When the case gives an AssetID, it replaces the generated one before the workflow
            // starts.
            if (assetId != null)
            {
                item["AssetID"] = assetId;
                item.Update();
            }

            // Starting the approval saves the ProjectXML of an RCE asset to the RCE folder as its
            // AssetID plus .xml; a LiveAsset gets no file.
            Farm.StartWorkflow(this.site.WebUrl, "Assets", id, "Assets Approval");
            string file = Path.Combine(this.site.RceFolder, (string)item["AssetID"] + ".xml");
            Assert.Equal(saved, File.Exists(file));
            // When a file is expected, it must hold only the RCEAsset's ProjectXML, apart from
            // surrounding whitespace.
            Assert.True(!saved || File.ReadAllText(file).Trim() == "<Project>RCEAsset</Project>");
            // With the AssetID "../escaped", the combined path would point at escaped.xml in the
            // RCE folder's parent, the temp folder, and no such file may appear there.
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(this.site.RceFolder), "escaped.xml"));
        }
    }
}
