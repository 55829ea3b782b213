/*
 * Checks the setup wizard's string and bool extension methods with xUnit theories: splitting a
 * page URL into its web application and site collection, dropping an http scheme, making UNC paths
 * and turning a nullable bool into Yes or No. The last test pins that the string helpers throw
 * ArgumentNullException on null rather than passing it through.
 */
using System;
using Microsoft.MediaPlatform.ContentManager.SetupWizard;
using Xunit;

namespace ContentManager.Tests.SetupWizard
{
    public class ExtensionMethodsTests
    {
        [Theory]
        [InlineData("http://server/sites/media/Pages/Home.aspx", "http://server", "http://server/sites/media")]
        [InlineData("http://server:8080/Pages/Home.aspx", "http://server:8080", "http://server:8080")]
        public void UrlSplitsIntoWebApplicationAndSiteCollection(string url, string webApplication, string siteCollection)
        {
            // The page path is dropped. With no /sites/ segment, the site collection equals the
            // web application, and the port is kept.
            Assert.Equal(webApplication, url.GetWebApplication());
            Assert.Equal(siteCollection, url.GetSiteCollection());
        }

        [Theory]
        [InlineData("HTTP://host", "host")]
        [InlineData("https://host", "https://host")]
        public void StripHttpRemovesOnlyHttp(string value, string expected)
        {
            Assert.Equal(expected, value.StripHttp());
        }

        [Theory]
        [InlineData(@"server\share", @"\\server\share")]
        [InlineData(@"\\server\share", @"\\server\share")]
        public void EnsureDoubleBarMakesUncPaths(string value, string expected)
        {
            // Two leading backslashes are added only when they are missing, so an existing UNC
            // path comes back unchanged.
            Assert.Equal(expected, value.EnsureDoubleBar());
        }

        [Theory]
        [InlineData(true, "Yes")]
        [InlineData(null, "No")]
        public void ToYesOrNo(bool? value, string expected)
        {
            // Null maps to "No", the same text as a bool that is not true.
            Assert.Equal(expected, value.ToYesOrNo());
        }

        [Fact]
        public void NullStringsAreRefused()
        {
            Assert.Throws<ArgumentNullException>(() => ((string)null).StripHttp());
            Assert.Throws<ArgumentNullException>(() => ((string)null).EnsureDoubleBar());
            Assert.Throws<ArgumentNullException>(() => ((string)null).CDataXml());
        }
    }
}
