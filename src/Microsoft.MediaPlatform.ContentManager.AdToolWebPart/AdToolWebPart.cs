/*
 * Web part that renders nothing itself; it loads the ad tool user control from the control
 * templates path and adds it as its only child control.
 */
using System.ComponentModel;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.MediaPlatform.ContentManager.AdToolWebPart {
    [ToolboxItemAttribute(false)]
    public class AdToolWebPart : WebPart
    {
        private const string AscxPath = @"~/_CONTROLTEMPLATES/AdToolWebPart/AdToolWebPart/AdToolUserControl.ascx";

        protected override void CreateChildControls()
        {
            Control control = Page.LoadControl(AscxPath);
            Controls.Add(control);
        }
    }
}
