/*
 * Code-behind for a user control whose empty Page_Load leaves all rendering to the markup.
 */
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ControlTemplates
{
    /// <summary>
    /// ASCX code behind class.
    /// </summary>
    public class EditFileAsset : UserControl
    {



        /// <summary>
        /// ContentTypesEventReceiver assigns this same name as the edit form template of the
        /// FileAsset content type.
        /// </summary>
        protected RenderingTemplate FileAssetEditConference;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
