/*
 * Hosts a user control as a web part, adding no markup of its own and leaving all rendering to the
 * loaded template.
 */
#region

using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;

#endregion

namespace Microsoft.MediaPlatform.ContentManager.ScheduleXmlWebPart
{
    [ToolboxItemAttribute(false)]
    public class ScheduleXmlExportWebPart : WebPart
    {
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/ScheduleXmlWebPart/ScheduleXmlExportWebPart/ScheduleXmlExportWebPartUserControl.ascx";

        public ScheduleXmlExportWebPart()
        {

        }

        protected override void CreateChildControls()
        {
            // The ~ prefix makes the template path app-relative, which Page.LoadControl resolves.
            Control control = Page.LoadControl(_ascxPath);
            Controls.Add(control);
        }

    }
}
