/*
 * User control exposing a FileAssetEdit rendering template field, named like the FileAsset edit
 * form template; Page_Load is empty.
 */
using System;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ControlTemplates
{
    public class EditFileAsset : System.Web.UI.UserControl
    {
        protected RenderingTemplate FileAssetEdit;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
