using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;

namespace Microsoft.MediaPlatform.ContentManager.LiveDashboard.TimelineControls
{
    /// <summary>
    /// Represents a collection of <see cref="TimelineItem" />s to be displayed on a single timeline.
    /// </summary>
    [TemplatePart(Name = CanvasPartName, Type = typeof(Canvas))]
    public class TimelineItemGroup : Control
    {
        private const string CanvasPartName = "PART_Canvas";
        private bool areControlPartsPresent = false;

        private Canvas canvas;

        #region Identifier

        /// <summary>
        /// Gets or sets the identifier for this collection of timeline items.
        /// </summary>
        public string GroupId
        {
            get { return (string)GetValue(GroupIdProperty); }
            set { SetValue(GroupIdProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="GroupId" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupIdProperty =
            DependencyProperty.Register("GroupId", typeof(string),
            typeof(TimelineItemGroup), new PropertyMetadata(null));

        #endregion

        #region Timeline.Items

        /// <summary>
        /// Gets or sets the <see cref="TimelineItem" />s to be displayed on the timeline.
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<TimelineItem> TimelineItems
        {
            get { return (ObservableCollection<TimelineItem>)GetValue(TimelineItemsProperty); }
            // Only the control replaces its collection; callers edit the one returned by the
            // getter, and those edits arrive through CollectionChanged.
            private set { SetValue(TimelineItemsProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="TimelineItems" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty TimelineItemsProperty =
            DependencyProperty.Register("TimelineItems", typeof(ObservableCollection<TimelineItem>),
            typeof(TimelineItemGroup), new PropertyMetadata(null,
                (d, e) => ((TimelineItemGroup)d).OnTimelineItemsChanged((ObservableCollection<TimelineItem>)e.OldValue, (ObservableCollection<TimelineItem>)e.NewValue)));

        /// <summary>
        /// TimelineItemsProperty property changed handler.
        /// </summary>
        /// <param name="oldValue">The previous item collection.</param>
        /// <param name="newValue">The new item collection.</param>
        private void OnTimelineItemsChanged(ObservableCollection<TimelineItem> oldValue, ObservableCollection<TimelineItem> newValue)
        {
            if (oldValue != null)
            {
                // Detaching from the replaced collection stops it from still adding or removing
                // children here.
                oldValue.CollectionChanged -= new NotifyCollectionChangedEventHandler(TimelineItems_CollectionChanged);
            }
            if (newValue != null)
            {
                newValue.CollectionChanged += new NotifyCollectionChangedEventHandler(TimelineItems_CollectionChanged);
            }

            // Does nothing until the template supplies the canvas.
            LoadTimeline();
        }

        #endregion

        #region DisplayDate

        /// <summary>
        /// Gets or sets the currently rendered date.
        /// </summary>
        [Browsable(false)]
        public DateTime DisplayDate
            {
            get { return (DateTime)GetValue(DisplayDateProperty); }
            set { SetValue(DisplayDateProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="DisplayDate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayDateProperty =
            DependencyProperty.Register("DisplayDate", typeof(DateTime),
            typeof(TimelineItemGroup), new PropertyMetadata(DateTime.Now.Date,
                (d, e) => ((TimelineItemGroup)d).OnDisplayDateChanged((DateTime)e.OldValue, (DateTime)e.NewValue)));

        /// <summary>
        /// DisplayDateProperty property changed handler.
        /// </summary>
        /// <param name="oldValue">The previous display date.</param>
        /// <param name="newValue">The new display date.</param>
        private void OnDisplayDateChanged(DateTime oldValue, DateTime newValue)
        {
            // The date only affects margins and widths, so items are re-positioned in place rather
            // than re-added.
            ArrangeTimeline();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the TimelineItemGroup class.
        /// </summary>
        public TimelineItemGroup()
        {
            this.DefaultStyleKey = typeof(TimelineItemGroup);
            // The property default is null, so every instance gets its own collection; this
            // assignment also subscribes to it.
            this.TimelineItems = new ObservableCollection<TimelineItem>();
        }

        /// <summary>
        /// Called after the System.Windows.Controls.Control.Template for this instance
        /// has been applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.canvas = this.GetTemplateChild(CanvasPartName) as Canvas;

            // Without the canvas every layout method returns early and the control stays empty.
            areControlPartsPresent = (this.canvas != null);
            if (!areControlPartsPresent)
            {
                Debug.WriteLine("Required control template parts are not present.");
            }

            // Items added before the template was applied are not on a canvas yet; this adds them
            // all.
            LoadTimeline();
        }

        /// <summary>
        /// Called to remeasure a control.
        /// </summary>
        /// <param name="finalSize">The maximum size that the method can return.</param>
        /// <returns>The actual size that is used after the element is arranged in layout.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Size size = base.ArrangeOverride(finalSize);

            // Items are positioned before the height is read, so widths follow the current canvas
            // width.
            ArrangeTimeline();

            if (!areControlPartsPresent)
            {
                // Without the canvas the base size is returned unchanged.
                return size;
            }

            // Height is the tallest item's, or zero for an empty collection, since Max throws on
            // an empty sequence.
            this.canvas.Height = this.TimelineItems.Count == 0 ? 0 : this.TimelineItems.Max(x => x.ActualHeight);

            // Width comes from the base arrangement; height is taken from the canvas just set.
            return new Size(size.Width, this.canvas.Height);
        }

        /// <summary>
        /// Loads the timeline with the time items.
        /// </summary>
        private void LoadTimeline()
        {
            if (!areControlPartsPresent)
            {
                return;
            }
            // Clearing before re-adding keeps each item on the canvas once.
            this.canvas.Children.Clear();

            foreach (TimelineItem child in this.TimelineItems)
            {
                this.canvas.Children.Add(child);
            }

            // Requests a layout pass so the new children get positioned and the height recomputed.
            this.InvalidateArrange();
        }

        /// <summary>
        /// Arranges the timeline.
        /// </summary>
        private void ArrangeTimeline()
        {
            if (!areControlPartsPresent)
            {
                return;
            }
            foreach (TimelineItem child in this.TimelineItems)
            {
                ArrangeTimelineItem(child);
            }
        }

        /// <summary>
        /// Places an item within the DisplayDate day by its start and end times. Seconds are
        /// ignored.
        /// </summary>
        private void ArrangeTimelineItem(TimelineItem timelineItem)
        {
            if (!areControlPartsPresent)
            {
                return;
            }

            // The canvas width spans 24 hours; a canvas width of 960 gives 40 per hour.
            double hourWidth = this.canvas.ActualWidth / 24;
            double leftMargin = 0;

            // Starting on any other date puts the item at the left edge.
            if (timelineItem.StartDateTime.Date == this.DisplayDate.Date)
            {
                // Example: a 09:30 start at 40 per hour gives 360 + 20 = 380.
                leftMargin = hourWidth * timelineItem.StartDateTime.Hour + hourWidth * (timelineItem.StartDateTime.Minute / 60.0);
            }

            timelineItem.Margin = new Thickness(leftMargin, 0, 0, 0);

            double width = 0;

            if (timelineItem.EndDateTime.Date == this.DisplayDate.Date)
            {
                TimeSpan totalTime = timelineItem.EndDateTime - timelineItem.StartDateTime;

                // An end at or before the start leaves width zero, which becomes the minimum
                // below.
                if (totalTime > TimeSpan.Zero)
                {
                    // Example: an 11:15 end gives 440 + 10 - 380 = 70.
                    width = (hourWidth * timelineItem.EndDateTime.Hour) + (hourWidth * (timelineItem.EndDateTime.Minute / 60.0)) - leftMargin;
                }
            }
            else
            {
                // An end on another date stretches the item to the right edge; if the start is on
                // another date too, it spans the whole width.
                width = this.canvas.ActualWidth - leftMargin;
            }

            // Keeps zero or negative widths visible one unit wide.
            timelineItem.Width = Math.Max(1, width);
        }

        /// <summary>
        /// TimelineItems.CollectionChanged event handler.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        void TimelineItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Changes made before the template is applied are picked up by LoadTimeline in
            // OnApplyTemplate.
            if (!areControlPartsPresent)
            {
                return;
            }
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                    // Add fills only NewItems, Remove only OldItems and Replace both, so one
                    // branch serves all three.
                    if (e.OldItems != null)
                    {
                        foreach (TimelineItem child in e.OldItems)
                        {
                            this.canvas.Children.Remove(child);
                        }
                    }
                    if (e.NewItems != null)
                    {
                        foreach (TimelineItem child in e.NewItems)
                        {
                            this.canvas.Children.Add(child);
                            // New items are placed at once so they show in position before the
                            // next arrange pass.
                            ArrangeTimelineItem(child);
                        }
                    }
                    this.InvalidateArrange();
                    break;
                // Reset carries no item lists, so the canvas is rebuilt from the whole collection.
                case NotifyCollectionChangedAction.Reset:
                    LoadTimeline();
                    break;
                // Move changes no times, and placement comes only from times, so nothing is
                // redone.
                default:
                    break;
            }
        }

        #endregion
    }
}
