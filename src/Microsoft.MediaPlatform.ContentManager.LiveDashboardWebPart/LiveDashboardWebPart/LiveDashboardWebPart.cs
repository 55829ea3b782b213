using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboardWebPart.LiveDashboardWebPart
{
    /// <summary>
    /// Keeps this class out of the Visual Studio toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class LiveDashboardWebPart : WebPart
    {
        /// <summary>
        /// LoadControl resolves the ~ from the application root, so the .ascx must be deployed at
        /// this exact path.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/LiveDashboardWebPart/LiveDashboardWebPart/LiveDashboardUserControl.ascx";

        /// <summary>
        /// Loads the dashboard user control and adds it to the web part.
        /// </summary>
        protected override void CreateChildControls()
        {
            Control control = Page.LoadControl(AscxPath);
            Controls.Add(control);
        }
    }
}
