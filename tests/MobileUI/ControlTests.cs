/*
 * Tests the MobileUI Fluid controls by tapping them at chosen points through Touch.Tap and
 * checking the items, values, check states and events that result. Each control gets its bounds in
 * code, so every tap coordinate lands on a known part of it: a cell, a paging strip, a tab, a
 * spinner arrow or a key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MobileUI;
using Xunit;

namespace Tests.MobileUI
{
    public class ControlTests
    {
        [Fact]
        public void PagedListPagesOnItsOwnAndTapsGiveTheItemOfThatPage()
        {
            FluidPagedList list = new FluidPagedList();
            list.Bounds = new Rectangle(0, 0, 400, 200);
            // On 400x200 bounds a 2x1 grid shows two items per page, so the five items make three
            // pages: a b, c d and e.
            list.GridSize = new Size(2, 1);
            list.Items.AddRange(new object[] { "a", "b", "c", "d", "e" });
            list.UpdateItems();
            List<object> clicked = new List<object>();
            list.ItemClicked += delegate(object sender, ItemClickArgs e) { clicked.Add(e.Data); };

            Touch.Tap(list, 300, 50);       // second cell of page 1
            Touch.Tap(list, 390, 190);      // next page (bottom strip, right)
            Touch.Tap(list, 390, 190);
            Touch.Tap(list, 390, 190);      // already on the last page
            Touch.Tap(list, 100, 50);       // page 3 holds only "e"
            Touch.Tap(list, 300, 50);       // empty cell
            Touch.Tap(list, 10, 190);       // previous page
            Touch.Tap(list, 300, 50);

            // Trace: the first tap gives b. Three next-page taps reach page 3 and stop there, e is
            // clicked, and the empty cell adds nothing. The previous-page tap returns to page 2,
            // whose second cell gives d.
            Assert.Equal(new object[] { "b", "e", "d" }, clicked);
        }

        [Fact]
        public void RadioGroupValueAndCheckStateAreSetBeforeClick()
        {
            FluidRadioGroup group = new FluidRadioGroup();
            FluidRadioButton on = new FluidRadioButton(), off = new FluidRadioButton(), box = new FluidRadioButton();
            // Equal bounds let the same tap point hit each button.
            on.Bounds = off.Bounds = box.Bounds = new Rectangle(0, 0, 80, 30);
            on.Value = "open";
            off.Value = "closed";
            group.Buttons.Add(on);
            on.Group = group;
            off.Group = group;

            // Only on is in group.Buttons, yet setting the value still checks off, which has only
            // its Group set.
            group.Value = "closed";
            Assert.True(off.IsChecked);
            Assert.False(on.IsChecked);

            string seen = null;
            // The handler records the state at click time: the group value and both check states
            // are already updated when Click fires.
            on.Click += delegate { seen = group.Value + " " + on.IsChecked + " " + off.IsChecked; };
            Touch.Tap(on, 10, 10);
            Assert.Equal("open True False", seen);

            // A null value leaves every button unchecked.
            group.Value = null;
            Assert.False(on.IsChecked || off.IsChecked);

            bool checkedAtClick = false;
            // box has no group, so a tap checks it before its Click handler runs and a second tap
            // unchecks it.
            box.Click += delegate { checkedAtClick = box.IsChecked; };
            Touch.Tap(box, 10, 10);
            Assert.True(checkedAtClick);
            Touch.Tap(box, 10, 10);
            Assert.False(box.IsChecked);
        }

        [Fact]
        public void TabSelectorRaisesItsEventOnlyWhenTheSelectionChanges()
        {
            FluidTabSelector tabs = new FluidTabSelector();
            tabs.Bounds = new Rectangle(0, 0, 640, 70);
            tabs.TabShift = 10;
            tabs.Items.Add(new FluidTabItem { Name = "Update", Width = 280 });
            tabs.Items.Add(new FluidTabItem { Name = "Utility", Width = 280 });
            tabs.SelectedItem = tabs.Items[0];
            int raised = 0;
            // As the screens do: the handler selects the same item again.
            tabs.SelectedItemChanged += delegate { raised++; tabs.SelectedItem = tabs.Items[tabs.Items.IndexOf(tabs.SelectedItem)]; };

            Touch.Tap(tabs, 100, 30);       // the selected tab
            Touch.Tap(tabs, 5, 30);         // left of every tab
            // Neither tapping the selected tab nor tapping outside the tabs raises the event.
            Assert.Equal(0, raised);
            Touch.Tap(tabs, 400, 30);
            Assert.Same(tabs.Items[1], tabs.SelectedItem);
            // The handler's reselection of the same item raises nothing more, so one real change
            // counts once.
            Assert.Equal(1, raised);
        }

        [Fact]
        public void SpinnerWrapsRoundWhenCycleIsSetAndStopsOtherwise()
        {
            FluidUpDownSpinner month = new FluidUpDownSpinner();
            // On 81x95 bounds the top strip steps up, the bottom strip steps down and the middle
            // shows the value, as the taps at y 10, 90 and 47 show.
            month.Bounds = new Rectangle(0, 0, 81, 95);
            month.Maximum = 12;
            month.Minimum = 1;
            month.Cycle = true;
            month.Value = 12;
            int changes = 0;
            month.ValueChanged += delegate { changes++; };

            Touch.Tap(month, 40, 10);       // up
            // With Cycle set, up from Maximum 12 wraps to Minimum 1 and down from 1 wraps back to
            // 12. Each wrap raises ValueChanged once, and tapping the value raises nothing.
            Assert.Equal(1, month.Value);
            Touch.Tap(month, 40, 90);       // down
            Assert.Equal(12, month.Value);
            Touch.Tap(month, 40, 47);       // the value itself
            Assert.Equal(2, changes);

            month.Cycle = false;
            // Without Cycle, up at 12 stays at 12 and raises no event.
            Touch.Tap(month, 40, 10);
            Assert.Equal(12, month.Value);
            Assert.Equal(2, changes);
            // The converter maps 3 to "PM", compared without regard to case.
            Assert.Equal("PM", new IntegerToAMPMConverter().Convert(3), StringComparer.OrdinalIgnoreCase);
        }

        [Fact]
        public void EveryTapOfAKeyClicksEvenWhenTwoComeAsADoubleClickAndNoneWhileDisabled()
        {
            FluidSingleKey key = new FluidSingleKey();
            int clicks = 0;
            key.Click += delegate { clicks++; };
            Touch.Tap(key, 5, 5);
            // OnDoubleClick is protected on Control, so reflection calls it; a second tap that
            // Windows Forms reports as a double-click still counts as a click.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(key, new object[] { EventArgs.Empty });
            Assert.Equal(2, clicks);
            key.Enabled = false;
            // A disabled key ignores taps.
            Touch.Tap(key, 5, 5);
            Assert.Equal(2, clicks);
        }
    }
}
