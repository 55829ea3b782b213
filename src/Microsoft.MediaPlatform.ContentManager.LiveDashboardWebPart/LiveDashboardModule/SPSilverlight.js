// SPSilverlight.js: hosts a Silverlight application in a div of a SharePoint page (Live Dashboard, Ad Tool and
// Player web parts). createSL writes the Silverlight <object> playing the XAP, with its initParams, into the div.
function createSL(divId, width, height, xapUrl, initParams) {
    var attribute = function (value) {
        return String(value).replace(/&/g, '&amp;').replace(/"/g, '&quot;').replace(/</g, '&lt;');
    };
    document.getElementById(divId).innerHTML =
        '<object data="data:application/x-silverlight-2," type="application/x-silverlight-2"' +
        ' width="' + attribute(width) + '" height="' + attribute(height) + '">' +
        '<param name="source" value="' + attribute(xapUrl) + '" />' +
        '<param name="initParams" value="' + attribute(initParams) + '" />' +
        '<param name="minRuntimeVersion" value="5.0.61118.0" />' +
        '</object>';
}
