/*
 * Code-behind for a user control that only declares a rendering template field; its Page_Load is
 * empty and does no work.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Workflow;
using System;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ControlTemplates
{
    /// <summary>
    /// ASCX code behind class.
    /// </summary>
    public class DisplayRCEAsset : UserControl
    {


        /// <summary>
        /// ContentTypesEventReceiver assigns this same name as the display form template of the
        /// RCEAsset content type, so renaming one means renaming both.
        /// </summary>
        protected RenderingTemplate RCEAssetDisplayConference;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
