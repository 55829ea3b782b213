using System;
using System.IO;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Workflow;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.EventReceivers
{
    public class SaveProjectXML : SPWorkflowEventReceiver
    {
        public override void WorkflowStarting(SPWorkflowEventProperties properties)
        {
            // Everything inside runs with the application pool's rights, including the log and
            // file writes; the SPSite is opened inside the delegate so it carries those rights
            // too.
            SPSecurity.RunWithElevatedPrivileges(delegate()
            {
                // Overwrites the log on every workflow start; it is closed at the end of the
                // delegate.
                StreamWriter log = new StreamWriter(@"C:\Log\log-xml.txt");
                log.WriteLine("Start");
                try
                {
                    if (properties != null)
                    {
                        log.WriteLine("Properties:" + properties.ActivationProperties.WebUrl);
                        //Get the URL for the site
                        string webUrl = properties.ActivationProperties.WebUrl;

                        //Get the name of the contenttype
                        string ct = properties.ActivationProperties.Item.ContentType.Name;

                        //Get the name of the workflow being started
                        string wfname = properties.ActivationProperties.TemplateName;

                        // Only the Assets Approval workflow on an RCEAsset item writes a file.
                        if ((ct == "RCEAsset") && (wfname == "Assets Approval"))
                        {
                            log.WriteLine("Content Type Name: " + ct);
                            log.WriteLine("Workflow Name: " + wfname);

                            using (SPSite site = new SPSite(properties.ActivationProperties.Site.Url))
                            {
                                // Projects are read from the site collection's root web.
                                using (SPWeb web = site.RootWeb)
                                {
                                    string xml = (String)properties.ActivationProperties.Item["ProjectXML"];
                                    string assetid = (String)properties.ActivationProperties.Item["AssetID"];
                                    log.WriteLine("AssetId: " + assetid);

                                    SPList spList = web.Lists["Projects"];
                                    for (int i = 0; i < spList.Items.Count; i++)
                                    {
                                        SPListItem projectItem = spList.Items[i];
                                        // Projects for other sites are skipped; the first match
                                        // decides the outcome.
                                        if (!projectItem["ProjectSite"].ToString().Contains(webUrl))
                                            continue;

                                        string magicFolder = projectItem["RCEMagicFolderPath"].ToString();
                                        log.WriteLine("RCE Magic Folder: " + magicFolder);

                                        if (!System.IO.Directory.Exists(magicFolder))
                                        {
                                            log.WriteLine("Directory does not exist: " + magicFolder);
                                            // A missing folder ends the loop without trying later
                                            // projects.
                                            break;
                                        }

                                        string filePath = Path.GetFullPath(Path.Combine(magicFolder, assetid + ".xml"));
                                        // Appending one separator after trimming stops a sibling
                                        // folder sharing the prefix from passing the check.
                                        string folderPath = Path.GetFullPath(magicFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                                        // Rejects an AssetID that resolves outside the folder
                                        // through ".." or a rooted path.
                                        if (!filePath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase))
                                        {
                                            log.WriteLine("File path is outside the RCE Magic Folder: " + filePath);
                                            break;
                                        }

                                        System.Text.StringBuilder xmlData = new System.Text.StringBuilder();
                                        xmlData.AppendLine(xml);

                                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filePath))
                                        {
                                            sw.Write(xmlData.ToString());
                                        }

                                        // Only the first matching project is written.
                                        break;
                                    }
                                }
                            }

                        }

                    }
                    else
                        log.WriteLine("Properties null");

                }
                catch (Exception excp)
                {
                    // Exceptions are recorded, not rethrown; the log still gets "End" and is
                    // closed.
                    log.WriteLine("Exception:" + excp.ToString());
                    Console.Out.WriteLine(excp.ToString());
                }
                log.WriteLine("End");
                log.Close();

            });
        }
    }
}
