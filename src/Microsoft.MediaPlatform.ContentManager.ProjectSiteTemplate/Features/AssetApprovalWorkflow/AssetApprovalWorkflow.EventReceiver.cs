/*
 * Feature receiver that, when activated on a web, attaches a manually started approval workflow
 * named "Assets Approval" to the web's Assets list. It also turns on content approval and
 * versioning for that list. It first finds the "Workflow History" and "Workflow Tasks" lists by
 * title and creates either one if its lookup throws. Both lists are then handed to the
 * association. Activation at site-collection scope, or with null properties, does nothing.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.SharePoint;
using System.Globalization;
using Microsoft.SharePoint.Workflow;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.Features.AssetApprovalWorkflow
{
    /// <summary>
    /// This class handles events raised during feature activation, deactivation, installation, uninstallation, and upgrade.
    /// </summary>
    /// <remarks>
    /// The GUID attached to this class may be used during packaging and should not be changed.
    /// </remarks>

    [Guid("d9303b3e-8271-4420-850f-9faed2ce7d67")]
    public class AssetApprovalWorkflowEventReceiver : SPFeatureReceiver
    {


        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {

            if (properties != null)
            {

                if (properties.Feature.Parent is SPWeb)
                {

                    SPWeb curWeb = properties.Feature.Parent as SPWeb;
                    {
                        Guid workflowHistoryListId;



                        // This lookup is outside any try block, so a web with no Assets list fails
                        // activation before either workflow list is created.
                        SPList projectAssetList = curWeb.Lists["Assets"];
                        SPList workflowHistoryList;
                        try
                        {
                            workflowHistoryList = curWeb.Lists["Workflow History"];
                        }

                        catch
                        {
                            // Lists[title] throws when no list has that title, and this catch
                            // treats any exception as a missing list. The history list is created
                            // hidden, while the task list below is set visible.
                            workflowHistoryListId = curWeb.Lists.Add("Workflow History", string.Empty, SPListTemplateType.WorkflowHistory);
                            workflowHistoryList = curWeb.Lists[workflowHistoryListId];
                            workflowHistoryList.Hidden = true;
                            workflowHistoryList.Update();
                        }


                        Guid workflowTaskListId;
                        //Added support for custom workflow tasks.
                        SPList workflowTaskList;
                        try
                        {
                            workflowTaskList = curWeb.Lists["Workflow Tasks"];
                        }
                        catch
                        {
                            workflowTaskListId = curWeb.Lists.Add("Workflow Tasks", string.Empty, SPListTemplateType.Tasks);
                            workflowTaskList = curWeb.Lists[workflowTaskListId];
                            workflowTaskList.Hidden = false;
                            workflowTaskList.Update();
                        }



                        // Unsafe updates are switched on here and switched back off after the
                        // Assets list is updated.
                        curWeb.AllowUnsafeUpdates = true;

                        SPWorkflowTemplate wft = curWeb.WorkflowTemplates.GetTemplateByName("Approval - Sharepoint 2010", CultureInfo.CurrentCulture);
                        // SaveProjectXML checks for the name "Assets Approval" as the template
                        // name before it writes project XML.
                        SPWorkflowAssociation wfa = SPWorkflowAssociation.CreateListAssociation(wft, "Assets Approval", workflowTaskList, workflowHistoryList); // Added support for custom Workflow Tasks list

                        // The workflow starts only when someone starts it manually; creating or
                        // changing an item never launches it.
                        wfa.AllowManual = true;
                        wfa.AutoStartChange = false;
                        wfa.AutoStartCreate = false;
                        // Form settings: approvers are assigned serially with no assignee preset,
                        // groups are expanded, and durations are counted in days. Cancel on
                        // rejection and cancel on change are off, and EnableContentApproval is
                        // true.
                        wfa.AssociationData = "<dfs:myFields xml:lang='en-US' xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:dms='http://schemas.microsoft.com/office/2009/documentManagement/types' xmlns:dfs='http://schemas.microsoft.com/office/infopath/2003/dataFormSolution' xmlns:q='http://schemas.microsoft.com/office/infopath/2009/WSSList/queryFields' xmlns:d='http://schemas.microsoft.com/office/infopath/2009/WSSList/dataFields' xmlns:ma='http://schemas.microsoft.com/office/2009/metadata/properties/metaAttributes' xmlns:pc='http://schemas.microsoft.com/office/infopath/2007/PartnerControls' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><dfs:queryFields><q:SharePointListItem_RW><q:ExpandGroups xsi:nil='true' /><q:DueDateforAllTasks xsi:nil='true' /><q:DurationforSerialTasks xsi:nil='true' /><q:DurationUnits xsi:nil='true' /><q:CancelonRejection xsi:nil='true' /><q:CancelonChange xsi:nil='true' /><q:EnableContentApproval xsi:nil='true' /></q:SharePointListItem_RW></dfs:queryFields><dfs:dataFields><d:SharePointListItem_RW><d:Approvers><d:Assignment><d:Assignee /><d:Stage xsi:nil='true' /><d:AssignmentType>Serial</d:AssignmentType></d:Assignment></d:Approvers><d:ExpandGroups>true</d:ExpandGroups><d:NotificationMessage /><d:DueDateforAllTasks xsi:nil='true' /><d:DurationforSerialTasks xsi:nil='true' /><d:DurationUnits>Day</d:DurationUnits><d:CC /><d:CancelonRejection>false</d:CancelonRejection><d:CancelonChange>false</d:CancelonChange><d:EnableContentApproval>true</d:EnableContentApproval></d:SharePointListItem_RW></dfs:dataFields></dfs:myFields>";

                        projectAssetList.WorkflowAssociations.Add(wfa);
                        wfa.Enabled = true;

                        // Moderation adds the _ModerationStatus field, which the "Pending" view in
                        // Taxonomy filters on.
                        projectAssetList.EnableModeration = true;
                        projectAssetList.EnableVersioning = true;
                        projectAssetList.Update();
                        curWeb.AllowUnsafeUpdates = false;
                    }



                }
            }
        }


    }
}
