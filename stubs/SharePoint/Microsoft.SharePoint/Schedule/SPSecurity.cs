// Stand-in for Microsoft.SharePoint.SPSecurity (SharePoint 2010 server object model): the content files know no
// users, so code run with elevated privileges runs as it is, on the caller's thread.
namespace Microsoft.SharePoint
{

    /// <summary>Security helpers.</summary>
    public static partial class SPSecurity
    {
        /// <summary>Code to run with the privileges of the application pool account.</summary>
        public delegate void CodeToRunElevated();

        /// <summary>Runs the code with full control.</summary>
        /// <param name="secureCode">The code.</param>
        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            secureCode();
        }
    }
}
