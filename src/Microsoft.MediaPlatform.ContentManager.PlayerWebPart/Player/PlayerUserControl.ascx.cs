/*
 * Before rendering, the control adds two site-relative script includes to the page. When building
 * its children, it emits a host div and an inline script that calls createSL with the player
 * package URL and init parameters. Those parameters come from the current SharePoint list item and
 * the first row of the "Content" list whose AssetLookup points to that item.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using Microsoft.SharePoint;

namespace Microsoft.MediaPlatform.ContentManager.SilverlightPlayer.Player
{
    /// <summary>
    /// User Control that encapsulates the Silverlight Media Player.
    /// </summary>
    public class PlayerUserControl : UserControl
    {
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            var webUrl = SPContext.Current.Site.Url;
            
            var cs = Page.ClientScript;

            // Registering by key means several copies of this control on one page add each include
            // only once.
            if (!cs.IsClientScriptIncludeRegistered("sl_javascript"))
            {
                cs.RegisterClientScriptInclude("sl_javascript", webUrl + "/Silverlight.js");
            }

            if (!cs.IsClientScriptIncludeRegistered("spsl_javascript"))
            {
                cs.RegisterClientScriptInclude("spsl_javascript", webUrl + "/SPSilverlight.js");
            }
        }

        /// <summary>
        /// Creates the child control hierarchy.
        /// </summary>
        protected override void CreateChildControls()
        {
            string assetUrl = null;
            string thumbSource = string.Empty;

            var item = SPContext.Current.Item;

            if (item != null)
            {
                // The item ID is parsed with the invariant culture so it formats into the CAML
                // query as a plain integer.
                int documentId = int.Parse(item["ID"].ToString(), CultureInfo.InvariantCulture);
                thumbSource = new SPFieldUrlValue(item["Thumbnail"] as string).Url;

                var contentList = SPContext.Current.Web.Lists["Content"];
                // The query matches Content rows whose AssetLookup id equals this item's ID; for
                // ID 7 the value is <Value Type='Lookup'>7</Value>. RowLimit 1 keeps only the
                // first match.
                var contentQuery = new SPQuery
                {
                    Query = string.Format(CultureInfo.InvariantCulture, "<Where><Eq><FieldRef Name='AssetLookup' LookupId='TRUE'/><Value Type='Lookup'>{0}</Value></Eq></Where>", documentId),
                    RowLimit = 1
                };

                var contentItems = contentList.GetItems(contentQuery);
                SPListItem contentItem = null;

                if (contentItems.Count > 0)
                {
                    contentItem = contentItems[0];
                }

                // With no matching row, assetUrl stays null and formats as empty, giving
                // "Url=,ThumbSource=...".
                if (contentItem != null)
                {
                    assetUrl = new SPFieldUrlValue(contentItem["ContentUrl"] as string).Url;
                }
            }

            var xapUrl = SPContext.Current.Site.Url + "/SilverlightPlayer.xap";
            // JavaScriptStringEncode escapes quotes and backslashes so these values stay inside
            // the single-quoted script arguments.
            var initParams = string.Format(CultureInfo.InvariantCulture, "Url={0},ThumbSource={1}", assetUrl, thumbSource);
            var scriptText = string.Format(CultureInfo.InvariantCulture, "<script type=\"text/javascript\">createSL('silverlightHost', '640', '400', '{0}', '{1}');</script>", HttpUtility.JavaScriptStringEncode(xapUrl), HttpUtility.JavaScriptStringEncode(initParams));

            var javaScript = new LiteralControl(string.Format(CultureInfo.InvariantCulture, "<div id=\"silverlightHost\" style=\"width:100%; height:100%\"></div>{0}", scriptText));

            this.Controls.Add(javaScript);
        }
    }
}
