/*
 * Embeds a Silverlight application in a SharePoint page. OnPreRender registers two script includes
 * from the site collection's LiveDashboardModule folder, and CreateChildControls writes a host div
 * followed by an inline script that calls createSL with the XAP path and a query string.
 */
using System;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;
using System.Globalization;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboardWebPart.LiveDashboardWebPart
{
    public class LiveDashboardUserControl : UserControl
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            string sSiteUrl = SPContext.Current.Site.Url;

            ClientScriptManager cs = this.Page.ClientScript;

            // The keyed check stops several dashboard controls on one page from emitting the
            // include more than once.
            if (!cs.IsClientScriptIncludeRegistered("sl_javascript"))
            {
                cs.RegisterClientScriptInclude("sl_javascript", sSiteUrl + "/LiveDashboardModule/Silverlight.js");
            }

            if (!cs.IsClientScriptIncludeRegistered("spsl_javascript"))
            {
                cs.RegisterClientScriptInclude("spsl_javascript", sSiteUrl + "/LiveDashboardModule/SPSilverlight.js");
            }
        }

        protected override void CreateChildControls()
        {
            string sSiteUrl = SPContext.Current.Site.Url;

            string sXapLocation = sSiteUrl + @"/LiveDashboardModule/LiveDashboard.xap";

            string sQueryString;

            // Scripts and XAP come from the site collection root (Site.Url), but the query string
            // carries the current subsite's Web.Url.
            sQueryString = string.Format(CultureInfo.InvariantCulture, "MS.SP.url={0}", SPContext.Current.Web.Url);

            string sOnLoadFunction;

            sOnLoadFunction = 
                string.Format(CultureInfo.InvariantCulture,
                               "<script type=\"text/javascript\">createSL('silverlightHost', '1250', '1500', '{0}', '{1}');</script>", 
                               sXapLocation, 
                               sQueryString);

            // The div id must stay equal to the 'silverlightHost' argument passed to createSL.
            LiteralControl ltlContent =
                    new LiteralControl(
                            string.Format(CultureInfo.InvariantCulture,
                                            "<div id=\"silverlightHost\" style=\"width:100%; height:100%\"></div>{0}", 
                                            sOnLoadFunction));
            Controls.Add(ltlContent);
        }      
    }
}
