#pragma warning disable 1591

namespace Microsoft.MediaPlatform.ContentManager.AdTool {
    
    
    /// <summary>
    /// MediaSessionDetailsControl
    /// </summary>
    public partial class MediaSessionDetailsControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.UserControl Page;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Grid DetailsGrid;
        
        internal System.Windows.Controls.Grid InstructionsGrid;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Microsoft.MediaPlatform.ContentManager.AdTool;component/Controls/MediaSessionDetailsCo" +
                        "ntrol.xaml", System.UriKind.Relative));
            this.Page = ((System.Windows.Controls.UserControl)(this.FindName("Page")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.DetailsGrid = ((System.Windows.Controls.Grid)(this.FindName("DetailsGrid")));
            this.InstructionsGrid = ((System.Windows.Controls.Grid)(this.FindName("InstructionsGrid")));
        }
    }
}

#pragma warning restore 1591
