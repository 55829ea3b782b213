/*
 * User control exposing a LiveAssetDisplay rendering template field, named like the LiveAsset
 * display form template; Page_Load is empty.
 */
using System;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;

namespace Microsoft.MediaPlatform.ContentManager.ProjectSiteTemplate.ControlTemplates
{
    public class DisplayLiveAsset : System.Web.UI.UserControl
    {
        protected RenderingTemplate LiveAssetDisplay;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
