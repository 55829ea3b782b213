/*
 * Workflow event receiver that runs when an "Assets Approval" workflow starts on an RCEAsset item.
 * It writes the item's ProjectXML field to a file named after the item's AssetID, inside a folder
 * taken from the matching entry in the root web's Projects list. It opens the site collection and
 * scans the Projects list for the entry whose ProjectSite contains the workflow's web URL. It
 * stops at the first such entry, whether or not it writes anything. Any exception goes to the
 * SharePoint trace log and is not rethrown.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Workflow;
using Microsoft.SharePoint.Utilities;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.EventReceivers
{
    /// <summary>
    /// List Item Events
    /// </summary>
    public class SaveProjectXML : SPWorkflowEventReceiver
    {

        public override void WorkflowStarting(SPWorkflowEventProperties properties)
        {

            try
            {


            if (properties != null)
            {
                string webUrl = properties.ActivationProperties.WebUrl;
                string contenttype = properties.ActivationProperties.Item.ContentType.Name;
                string templatename = properties.ActivationProperties.TemplateName;

                // AssetApprovalWorkflowEventReceiver creates the "Assets Approval" association.
                // For any other content type or workflow, this method ends without doing anything.
                if (contenttype == "RCEAsset" && templatename == "Assets Approval")
                    {

                        using (SPSite mySite = new SPSite(properties.ActivationProperties.Site.Url))
                        {

                            using (SPWeb root = mySite.RootWeb)
                            {

                                string projectxml = (string)((SPItem)(properties.ActivationProperties.Item))["ProjectXML"];

                                string fileName = (string)((SPItem)(properties.ActivationProperties.Item))["AssetID"];


                                SPList list = root.Lists["Projects"];


                                for (int i = 0; i < list.Items.Count; i++)
                                {
                                    SPListItem item = list.Items[i];

                                    // This is a substring match and the first hit in list order
                                    // wins. For example, a web URL of .../projects/a also matches
                                    // an entry whose ProjectSite is .../projects/ab.
                                    if (item["ProjectSite"].ToString().Contains(webUrl))
                                    {
                                        string projectmagicfolderpath = item["RCEMagicFolderPath"].ToString();

                                        if (!Directory.Exists(projectmagicfolderpath))
                                        {
                                            break;
                                        }


                                        // The trailing separator stops C:\Drop2 from passing as a
                                        // path inside C:\Drop. With folder C:\Drop and AssetID
                                        // "x", the output path is C:\Drop\x.xml, which passes the
                                        // check. With AssetID "..\y", the path resolves to
                                        // C:\y.xml, fails the prefix test, and the loop ends
                                        // without writing.
                                        string folderFullPath = Path.GetFullPath(projectmagicfolderpath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                                        string outputFilePath = Path.GetFullPath(Path.Combine(projectmagicfolderpath, fileName + ".xml"));

                                        if (!outputFilePath.StartsWith(folderFullPath, StringComparison.OrdinalIgnoreCase))
                                        {
                                            break;
                                        }

                                        StringBuilder xmlString = new StringBuilder();
                                        // AppendLine adds a newline after the stored XML. The
                                        // StreamWriter(string) constructor overwrites any existing
                                        // file of that name, using UTF-8.
                                        xmlString.AppendLine(projectxml);

                                        using (StreamWriter outfile = new StreamWriter(outputFilePath))
                                        {

                                            //write to the file
                                            outfile.Write(xmlString.ToString());
                                            break;

                                        }

                                    }
                                }
                            }
                        }

                    }
                }
            }

            catch (Exception ex)
            {
                SPDiagnosticsService diag = SPDiagnosticsService.Local;
                diag.WriteTrace(0, new SPDiagnosticsCategory("MMPCM Save Project XML", TraceSeverity.Unexpected, EventSeverity.Error), TraceSeverity.Unexpected, ex.Message, ex.StackTrace);
            }
        }

    }
}
