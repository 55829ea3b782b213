namespace Microsoft.MediaPlatform.ContentManager.AdTool
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Useful extension methods
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Validate input string for xml format
        /// </summary>
        /// <param name="xml">the in string</param>
        /// <returns>boolean result</returns>
        public static bool Valid( this string xml )
        {
            XElement root;
            try
            {
                // Malformed XML counts as not valid instead of throwing.
                root = XElement.Parse( xml );
            }
            catch ( XmlException )
            {
                return false;
            }

            var entries = root.Descendants( "entry" )
                              .Select( e => new
                              {
                                  Key = e.Attribute( "key" ),
                                  Value = (string)e.Attribute( "value" )
                              } );

            // Only the first entry in document order is checked. No entries or a missing value
            // attribute yields null and falls through to false.
            switch ( entries.FirstOrDefault()?.Value )
            {
                case "Start request Sent":
                    return true;
                case "Stop request Sent":
                    return true;
                case "Shutdown Pub Points Success":
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Sets the mouse tolerance in pixels
        /// </summary>
        private const double MousePositionTolerance = 20;

        /// <summary>
        /// Stores the last click time
        /// </summary>
        private static DateTime lastClicked = DateTime.Now.AddSeconds( -2 );

        /// <summary>
        /// Stores the last mouse position
        /// </summary>
        private static Point lastMousePosition = new Point( 1, 1 );

        /// <summary>
        /// Determines whether this instance is double click the specified e.
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        /// <returns>
        /// 	<c>true</c> if the specified e is double click; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDoubleClick( this MouseButtonEventArgs e )
        {
            if ( e == null )
            {
                throw new ArgumentNullException( "e" );
            }

            // This click state is separate from the copy in ExtensionMethods; clicks recorded by
            // one are invisible to the other.
            var isDoubleClick = false;

            // If the event argument isn't null
            if ( e != null )
            {
                // Was there is a click made in the same spot within 500 milliseconds of the last click?
                if ( ( DateTime.Now.Subtract( lastClicked ) < TimeSpan.FromMilliseconds( 500 ) )
                    && GetDistance( e.GetPosition( null ), lastMousePosition ) < MousePositionTolerance )
                {
                    // Needs both under 500 ms and under 20 units from the previous click. The
                    // position is relative to the root because the element is null.
                    isDoubleClick = true;
                }
            }

            // Update the last known click values.
            lastClicked = DateTime.Now;
            // Recorded after the test so the next call compares against this click. Because this
            // runs on every call, a third quick click also reports true.
            lastMousePosition = e.GetPosition( null );

            // return our results.
            return isDoubleClick;
        }

        /// <summary>
        /// Gets the distance.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <param name="other">The other.</param>
        /// <returns>a <see cref="System.Double"/></returns>
        public static double GetDistance( this Point current, Point other )
        {
            // Plain Euclidean distance: (0,0) to (3,4) gives 5.
            var a = current.X - other.X;
            var b = current.Y - other.Y;

            return Math.Sqrt( ( a * a ) + ( b * b ) );
        }
    }

}
