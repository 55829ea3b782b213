using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.MediaPlatform.ContentManager.SetupWizard
{
    /// <summary>
    /// Provides the logic for the WizardNavigator control.
    /// </summary>
    public partial class WizardNavigator : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the WizardNavigator class.
        /// </summary>
        public WizardNavigator()
        {
            this.InitializeComponent(); 
        }

        /// <summary>
        /// A handler returns false to cancel navigation, but only the result for Next is checked;
        /// Enter results are ignored.
        /// </summary>
        public delegate bool NavigatorEventHandler(object sender, NavigatorEventType eventType);

        /// <summary>
        /// Called upon completion of the Wizard
        /// </summary>
        public event EventHandler OnFinish;

        public Label TitleLabel { get; set; }

        private TabControl navigationTabControl;

        public TabControl NavigationTabControl
        {
            get
            {
                return this.navigationTabControl;
            }

            set
            {
                // Null is ignored, so once a tab control is attached it cannot be detached.
                if (value != null)
                {
                    this.navigationTabControl = value;
                                        
                    // The TabItem selection is not done automatically.
                    // Explicitly select the first one here and setup the button visibility
                    this.navigationTabControl.SelectedIndex = 0;
                    this.SetupButtons();
                }
            }
        }

        public Dictionary<TabItem, NavigatorEventHandler> Events { get; set; }

        public Dictionary<TabItem, WpfValidator> Validators { get; set; }

        private void SetupButtons()
        {
            if (this.NavigationTabControl == null)
            {
                return;
            }

            // With a single tab, both the beginning and end flags are true: Start and Finish are
            // enabled, and Next is not.
            bool isAtBeginning = this.navigationTabControl.SelectedIndex == 0;
            bool isAtEnd = this.navigationTabControl.SelectedIndex == this.navigationTabControl.Items.Count - 1;
            bool isMiddle = !isAtBeginning && !isAtEnd;

            this.btnStart.IsEnabled = isAtBeginning;
            this.btnBack.IsEnabled = !isAtBeginning;
            // Next is enabled only on middle tabs; the first tab moves on through Start instead.
            this.btnNext.IsEnabled = isMiddle;
            this.btnFinish.IsEnabled = isAtEnd;

            // The control on the left side might not be present (in dependablity) so check it
            if (this.TitleLabel != null)
            {
                TabItem ti = (TabItem)this.navigationTabControl.Items[this.navigationTabControl.SelectedIndex];
                this.TitleLabel.Content = ti.Header;
            }
        }

        private void Start(object sender, RoutedEventArgs e)
        {
            if (this.NavigationTabControl == null)
            {
                return;
            }

            // Start behaves exactly like Next, including the handler and validation of the first
            // tab.
            this.Next(sender, e);
        }

        /// <summary>
        /// Calls the matching event handler for the current TabItem if registered.
        /// </summary>
        /// <param name="eventToSend">The event type to send.</param>
        /// <returns>True if the navigation can proceed.</returns>
        private bool CallEvent(NavigatorEventType eventToSend)
        {
            TabItem selectedItem = (TabItem)this.NavigationTabControl.SelectedValue;

            // Tabs without a registered handler always allow navigation; Events must be assigned
            // before any navigation.
            if (!this.Events.ContainsKey(selectedItem))
            {
                return true;
            }

            return this.Events[selectedItem].Invoke(this, eventToSend);
        }  

        private void Next(object sender, RoutedEventArgs e)
        {
            if (this.NavigationTabControl == null)
            {
                return;
            }

            // First check to make sure we should move forward...
            if (!this.CallEvent(NavigatorEventType.Next))
            {
                return;
            }

            // Base on the current tab, check validation
            TabItem ti = (TabItem)this.NavigationTabControl.SelectedValue;
            // Validation runs only after the Next handler has approved, so the handler's side
            // effects happen even when validation then fails.
            if (this.Validators.ContainsKey(ti) && !this.Validators[ti].Run())
            {
                MessageBox.Show
                (
                    string.Format(CultureInfo.InvariantCulture, 
                    "One or more fields have invalid values:{0}{1}", Environment.NewLine, this.Validators[ti].ErrorsToString())
                );

                return;
            }

            // Move to next tab
            this.MoveTab(1);

            // Run the Enter event
            this.CallEvent(NavigatorEventType.Enter);
            // Buttons are refreshed after the Enter handler has run, so they match the tab
            // actually selected.
            this.SetupButtons();
        }

        /// <summary>
        /// Moves to the next or the previous tab, skip tabs tagged with 'Hidden' visibility
        /// </summary>
        /// <param name="i">The value to change the selected tab index by.</param>
        private void MoveTab(int i)
        {
            // Only tabs whose Grid content is Hidden are skipped; Collapsed tabs are still shown.
            // Every tab's content must be a Grid, or the cast throws. For example, moving forward
            // from index 1 with tab 2 hidden lands on index 3.
            do
            {
                this.NavigationTabControl.SelectedIndex += i;
            }
            while (((Grid)((TabItem)this.NavigationTabControl.SelectedValue).Content).Visibility == Visibility.Hidden);
        }

        private void Back(object sender, RoutedEventArgs e)
        {
            if (this.NavigationTabControl == null)
            {
                return;
            }

            // Move to previous tab
            this.MoveTab(-1);
            this.SetupButtons();
        }

        private void Finish(object sender, RoutedEventArgs e)
        {
            if (this.NavigationTabControl == null)
            {
                return;
            }

            this.OnFinish(this, null);

            // The user should not have any option now...
            this.btnBack.IsEnabled = false;
            // Finish is only reachable on the last tab, where Next is already disabled, so this
            // leaves no way to step back or finish again.
            this.btnFinish.IsEnabled = false;
        }
    }
}
