/*
 * When the feature is activated on a web, attaches a manually started approval workflow to the
 * Assets list. It first looks up the workflow history and task lists by title, and creates either
 * one if the lookup throws. It then builds a list association from a workflow template found by
 * display name, passes it fixed association data, and turns on content approval and versioning for
 * Assets. Unsafe updates are switched on before these writes and switched off after the final list
 * update.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using System.Security.Permissions;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Workflow;
using System.Globalization;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.AssetApprovalWorkflow
{
    [Guid("d9303b3e-8271-4420-850f-9faed2ce7d67")]
    public class AssetApprovalWorkflowEventReceiver : SPFeatureReceiver 
    {
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Nothing happens when properties is null or when the feature's parent is not an
            // SPWeb.
            if (properties != null)
            {
                if (properties.Feature.Parent is SPWeb)
                {
                    SPWeb web = properties.Feature.Parent as SPWeb;
                    {
                        // Assets must already exist, because a title lookup that finds no list
                        // throws and this lookup has no catch.
                        SPList assets = web.Lists["Assets"];
                        SPList historyList;
                        SPList taskList;
                        Guid guid;
                        try
                        {
                            // Any exception from this lookup is treated as a missing list, and the
                            // list is created below.
                            historyList = web.Lists["Workflow History"];
                        }
                        catch
                        {
                            // Add returns the new list's ID, which is used to fetch the list. The
                            // history list is hidden, whereas the task list below is left visible.
                            guid = web.Lists.Add("Workflow History", string.Empty, SPListTemplateType.WorkflowHistory);
                            historyList = web.Lists[guid];
                            historyList.Hidden = true;
                            historyList.Update();
                        }
                        try
                        {
                            taskList = web.Lists["Workflow Tasks"];
                        }
                        catch
                        {
                            guid = web.Lists.Add("Workflow Tasks", string.Empty, SPListTemplateType.Tasks);
                            taskList = web.Lists[guid];
                            taskList.Hidden = false;
                            taskList.Update();
                        }
                        web.AllowUnsafeUpdates = true;
                        // The template is matched by its display name in the thread's current
                        // culture, so a template with this exact name must exist for that culture.
                        SPWorkflowTemplate wft = web.WorkflowTemplates.GetTemplateByName(
                        "Approval - Sharepoint 2010", CultureInfo.CurrentCulture);
                        SPWorkflowAssociation wfa = SPWorkflowAssociation.CreateListAssociation(
                        wft, "Assets Approval", taskList, historyList);
                        // The workflow only starts by hand: adding or changing an item does not
                        // start it.
                        wfa.AllowManual = true;
                        wfa.AutoStartChange = false;
                        wfa.AutoStartCreate = false;

                        // The association form data sets one serial assignment with an empty
                        // assignee, expands groups, uses days as duration units, does not cancel
                        // on rejection or change, and enables content approval.
                        string wfData = @"<dfs:myFields xml:lang='en-US' xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:dms='http://schemas.microsoft.com/office/2009/documentManagement/types' xmlns:dfs='http://schemas.microsoft.com/office/infopath/2003/dataFormSolution' xmlns:q='http://schemas.microsoft.com/office/infopath/2009/WSSList/queryFields' xmlns:d='http://schemas.microsoft.com/office/infopath/2009/WSSList/dataFields' xmlns:ma='http://schemas.microsoft.com/office/2009/metadata/properties/metaAttributes' xmlns:pc='http://schemas.microsoft.com/office/infopath/2007/PartnerControls' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><dfs:queryFields><q:SharePointListItem_RW><q:ExpandGroups xsi:nil='true' /><q:DueDateforAllTasks xsi:nil='true' /><q:DurationforSerialTasks xsi:nil='true' /><q:DurationUnits xsi:nil='true' /><q:CancelonRejection xsi:nil='true' /><q:CancelonChange xsi:nil='true' /><q:EnableContentApproval xsi:nil='true' /></q:SharePointListItem_RW></dfs:queryFields><dfs:dataFields><d:SharePointListItem_RW><d:Approvers><d:Assignment><d:Assignee /><d:Stage xsi:nil='true' /><d:AssignmentType>Serial</d:AssignmentType></d:Assignment></d:Approvers><d:ExpandGroups>true</d:ExpandGroups><d:NotificationMessage /><d:DueDateforAllTasks xsi:nil='true' /><d:DurationforSerialTasks xsi:nil='true' /><d:DurationUnits>Day</d:DurationUnits><d:CC /><d:CancelonRejection>false</d:CancelonRejection><d:CancelonChange>false</d:CancelonChange><d:EnableContentApproval>true</d:EnableContentApproval></d:SharePointListItem_RW></dfs:dataFields></dfs:myFields>";
                        wfa.AssociationData = wfData;
                        assets.WorkflowAssociations.Add(wfa);

                        wfa.Enabled = true;
                        // Moderation and versioning are switched on together and saved by the
                        // single Update call that follows.
                        assets.EnableModeration = true;
                        assets.EnableVersioning = true;
                        assets.Update();
                        web.AllowUnsafeUpdates = false;
                    }
                }
            }
        }
    }
}
