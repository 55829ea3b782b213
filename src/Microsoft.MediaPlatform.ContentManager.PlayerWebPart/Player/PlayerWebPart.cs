using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.MediaPlatform.ContentManager.SilverlightPlayer.Player
{
    /// <summary>
    /// A Web Part that encapsulates the Silverlight Media Player via an ASCX control.
    /// </summary>
    [ToolboxItem(false)]
    public class PlayerWebPart : WebPart
    {
        private const string AscxPath =  @"~/_CONTROLTEMPLATES/PlayerWebPart/Player/PlayerUserControl.ascx";

        /// <summary>
        /// Create the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            // The "~" prefix resolves against the application root; LoadControl throws if no user
            // control exists at that path.
            var control = this.Page.LoadControl(AscxPath);
            // Adding it to Controls is what lets the loaded control join the page lifecycle and
            // render inside this part.
            this.Controls.Add(control);
        }
    }
}
