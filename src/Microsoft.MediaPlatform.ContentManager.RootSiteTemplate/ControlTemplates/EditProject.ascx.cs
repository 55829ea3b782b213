/*
 * Code-behind with no logic of its own. The protected RenderingTemplate field is filled by ASP.NET
 * from a markup control with the ID ProjectEdit, and Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.RootSiteTemplate.CONTROLTEMPLATES
{
    public class EditProject : UserControl
    {
        protected RenderingTemplate ProjectEdit;
        
        /// <summary>
        /// Empty, so loading the control runs no code of its own.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }

}
