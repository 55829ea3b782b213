/*
 * Hosts a Silverlight application on a SharePoint page. Before rendering, it registers two script
 * includes from the site collection's AdToolModule folder. Child-control creation then emits a
 * host div and an inline createSL call that loads AdTool.xap, passing the current web's URL as a
 * startup parameter.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Microsoft.MediaPlatform.ContentManager.AdToolWebPart
{
    public class AdToolUserControl : UserControl
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            string webUrl = SPContext.Current.Site.Url;
            var cs = Page.ClientScript;
            // Checking the key first means that several instances on one page add each include
            // only once.
            var isRegistered = cs.IsClientScriptIncludeRegistered("sl_javascript");

            if (!isRegistered)
            {
                cs.RegisterClientScriptInclude("sl_javascript", webUrl + "/AdToolModule/Silverlight.js");
            }

            isRegistered = cs.IsClientScriptIncludeRegistered("spsl_javascript");
            if (!isRegistered)
            {
                cs.RegisterClientScriptInclude("spsl_javascript", webUrl + "/AdToolModule/SPSilverlight.js");
            }
        }

        protected override void CreateChildControls()
        {
            var webUrl = SPContext.Current.Site.Url;
            var xapSrc = webUrl + "/AdToolModule/AdTool.xap";
            // Site.Url is the site collection root, where the module files live; Web.Url is the
            // current subsite, so the application receives the web it was placed on.
            string defaultParams = string.Format(CultureInfo.InvariantCulture, "MS.SP.url={0}", SPContext.Current.Web.Url);
            string createSLScript = string.Format(CultureInfo.InvariantCulture, "<script type=\"text/javascript\">createSL('silverlightHost', '1250', '1500', '{0}', '{1}');</script>", xapSrc, defaultParams);

            // The script follows the div in one literal, so silverlightHost already exists when
            // createSL runs.
            var ltc = new LiteralControl(string.Format(CultureInfo.InvariantCulture, "<div id=\"silverlightHost\" style=\"width:100%; height:100%\"></div>{0}", createSLScript));
            Controls.Add(ltc);
        }
    }
}
