/*
 * Drives KListControl with Finger on a 240 by 120 list of one-column, 40-pixel rows, and reads the
 * scroll position back by tapping near the top and checking which item is selected.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Scroller;
using Xunit;

namespace ScrollLauncher.Tests
{
    public class KListControlTests
    {
        // Three 40-pixel rows are in view.
        static KListControl List(int count)
        {
            KListControl list = new KListControl { Width = 240, Height = 120, ItemWidth = 240, ItemHeight = 40, MaxVelocity = 100 };
            for (int i = 0; i < count; i++)
            {
                list.AddItem(i.ToString(), i);
            }
            return list;
        }

        [Fact]
        public void DragScrollsAndClampsAtBothEnds()
        {
            KListControl list = List(10);
            // An 80-pixel drag up sets offset 80, so a tap at Y 5 lands in row (5 + 80) / 40 = 2.
            Finger.Drag(list, 100, 20);
            Finger.Tap(list, 5);
            Assert.Equal("2", list.SelectedItem.Text);

            // The drag clamps at 10 * 40 - 120 = 280, putting row 7 at the top; the next press
            // stops the glide started on release.
            Finger.Drag(list, 110, -1000);
            Finger.Tap(list, 5);
            Assert.Equal("7", list.SelectedItem.Text);

            Finger.Drag(list, 10, 1000);
            Finger.Tap(list, 5);
            Assert.Equal("0", list.SelectedItem.Text);
        }

        [Fact]
        public void DragAndTapBelowTheLastItemRaiseNothing()
        {
            KListControl list = List(2);
            int clicks = 0;
            list.SelectedItemClicked += delegate { clicks++; };
            // Both rows fit in view, so this drag moves nothing yet still selects nothing; Y 100
            // lies in row 2, past the last item.
            Finger.Drag(list, 20, 70);
            Finger.Tap(list, 100);
            Assert.Equal(0, clicks);
            Assert.Null(list.SelectedItem);

            Finger.Tap(list, 50);
            Assert.Equal(1, clicks);
            Assert.Equal("1", list.SelectedItem.Text);
        }

        [Fact]
        public void FlickGlidesOnAndStopsAtTheLastRow()
        {
            KListControl list = List(20);
            // The 50-pixel flick glides 50, 49, 48 and so on per pumped tick and reaches the
            // 680-pixel end in about fifteen ticks, leaving rows 17 to 19 in view.
            Finger.Drag(list, 110, 60);
            for (DateTime end = DateTime.Now.AddSeconds(2); DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
            }
            Finger.Tap(list, 5);
            Assert.Equal("17", list.SelectedItem.Text);
            Finger.Tap(list, 115);
            Assert.Equal("19", list.SelectedItem.Text);
        }
    }
}
