/*
 * Keeps a list of text items in fixed-size cells laid out in rows, and paints the part that the
 * vertical scroll offset brings into view. Mouse down, move and up drive the scrolling: each move
 * shifts the offset by how far the pointer went, and a release after a drag hands the last step to
 * a 20 ms timer that keeps scrolling while slowing down. A release without a drag is a tap, which
 * is mapped from point to cell index to select an item and raise SelectedItemClicked. ScrollBy
 * clamps every change of offset to between zero and the height of the rows beyond the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Scroller
{
    /// <summary>
    /// A list of items in cells that is scrolled by dragging it with a finger, glides on after a
    /// flick, and raises SelectedItemClicked when an item is tapped.
    /// </summary>
    public class KListControl : Control
    {
        public enum KListLayout
        {
            HORIZONTAL
        }

        /// <summary>
        /// One entry of the list, as AddItem was given it.
        /// </summary>
        public class KListItem
        {
            public string Text;
            public object Value;
            public StringAlignment Alignment;
            public StringAlignment LineAlignment;
            public Font Font;
        }

        // A press and release that moved no more than this many pixels is a tap.
        private const int TapDistance = 5;

        private readonly List<KListItem> items = new List<KListItem>();
        /// <summary>
        /// Runs only while a flick glides on; a new press or reaching an end stops it.
        /// </summary>
        private readonly Timer timer = new Timer();
        private bool updating;
        private bool pressed;
        private bool dragged;
        /// <summary>
        /// pressY is where the press began and decides tap or drag; lastY is the previous position,
        /// from which each step is taken.
        /// </summary>
        private int pressY;
        private int lastY;
        /// <summary>
        /// Pixels of the last move, positive when the pointer went up, which scrolls toward the end
        /// of the list.
        /// </summary>
        private int velocity;
        /// <summary>
        /// Pixels of content scrolled off the top; painting subtracts it from each row's Y and tap
        /// hit-testing adds it to the pointer's Y.
        /// </summary>
        private int offset;

        public KListControl()
        {
            // The control paints every pixel itself into a back buffer, and repaints fully on
            // resize since the cell layout depends on the width.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            timer.Interval = 20;
            timer.Tick += new EventHandler(Timer_Tick);
        }

        public int ItemHeight { get; set; }

        public int ItemWidth { get; set; }

        /// <summary>
        /// Left at zero, it clamps every flick to zero, so the list never glides.
        /// </summary>
        public int MaxVelocity { get; set; }

        public new KListLayout Layout { get; set; }

        public KListItem SelectedItem { get; private set; }

        public event EventHandler SelectedItemClicked;

        public void BeginUpdate()
        {
            updating = true;
        }

        /// <summary>
        /// Clears the flag without counting calls, so one EndUpdate ends any number of BeginUpdate
        /// calls and repaints once for all items added meanwhile.
        /// </summary>
        public void EndUpdate()
        {
            updating = false;
            Invalidate();
        }

        public void AddItem(string text, object value, StringAlignment alignment, StringAlignment lineAlignment, Font font)
        {
            items.Add(new KListItem { Text = text, Value = value, Alignment = alignment, LineAlignment = lineAlignment, Font = font });
            if (!updating)
            {
                Invalidate();
            }
        }

        public void AddItem(string text, object value)
        {
            // Centres the text both ways and uses the control's Font as it is at this call.
            AddItem(text, value, StringAlignment.Center, StringAlignment.Center, Font);
        }

        // Cells fill a row from left to right, as many as the width holds, then the next row.
        private int Columns
        {
            // An ItemWidth of zero or less counts as one pixel, and at least one column is kept;
            // Width 240 and ItemWidth 100 give two columns.
            get { return Math.Max(1, Width / Math.Max(1, ItemWidth)); }
        }

        private int MaxOffset
        {
            get
            {
                // Rows round up, so 10 items in one column make 10 rows; at ItemHeight 40 and
                // Height 120 the list scrolls at most 400 - 120 = 280 pixels, and a list shorter
                // than the view cannot scroll.
                int rows = (items.Count + Columns - 1) / Columns;
                return Math.Max(0, rows * ItemHeight - Height);
            }
        }

        // Moves the list by delta pixels and tells whether it hit either end.
        private bool ScrollBy(int delta)
        {
            int wanted = offset + delta;
            offset = Math.Max(0, Math.Min(MaxOffset, wanted));
            Invalidate();
            // True when clamping cut the step short, which Timer_Tick takes as having hit an end.
            return offset != wanted;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            for (int i = 0; i < items.Count; i++)
            {
                KListItem item = items[i];
                // Item i sits in row i / Columns and column i % Columns.
                Rectangle cell = new Rectangle(i % Columns * ItemWidth, i / Columns * ItemHeight - offset, ItemWidth, ItemHeight);
                // Only cells that meet the area being repainted are drawn.
                if (!cell.IntersectsWith(e.ClipRectangle))
                {
                    continue;
                }
                Color fore = ForeColor;
                // The selected cell is drawn with foreground and background swapped.
                if (item == SelectedItem)
                {
                    fore = BackColor;
                    using (SolidBrush back = new SolidBrush(ForeColor))
                    {
                        e.Graphics.FillRectangle(back, cell);
                    }
                }
                using (SolidBrush brush = new SolidBrush(fore))
                using (StringFormat format = new StringFormat { Alignment = item.Alignment, LineAlignment = item.LineAlignment })
                {
                    e.Graphics.DrawString(item.Text, item.Font, brush, cell, format);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press during a glide stops it at once, so the finger catches the list.
            timer.Stop();
            pressed = true;
            dragged = false;
            pressY = lastY = e.Y;
            velocity = 0;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!pressed || e.Y == lastY)
            {
                return;
            }
            // Once the pointer has been more than TapDistance from the press point, the release
            // can no longer be a tap, even if the pointer comes back.
            dragged |= Math.Abs(e.Y - pressY) > TapDistance;
            velocity = lastY - e.Y;
            lastY = e.Y;
            ScrollBy(velocity);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            pressed = false;
            if (dragged)
            {
                // Only the last move's step carries into the glide, limited to MaxVelocity either
                // way.
                velocity = Math.Max(-MaxVelocity, Math.Min(MaxVelocity, velocity));
                if (velocity != 0)
                {
                    timer.Start();
                }
                return;
            }
            int column = e.X / Math.Max(1, ItemWidth);
            // With ItemHeight 40, one column and offset 80, a tap at Y 5 gives (5 + 80) / 40 = 2,
            // the third item.
            int index = (e.Y + offset) / Math.Max(1, ItemHeight) * Columns + column;
            // Integer division rounds toward zero, so a point above the first row needs its own
            // check; the column check rejects the strip right of the last whole cell, and the
            // index check rejects cells past the last item, leaving selection and event untouched.
            if (e.X < 0 || e.Y + offset < 0 || column >= Columns || index >= items.Count)
            {
                return;
            }
            SelectedItem = items[index];
            Invalidate();
            if (SelectedItemClicked != null)
            {
                SelectedItemClicked(this, EventArgs.Empty);
            }
        }

        // Each tick moves the list on at the glide speed, which drops by one pixel until it stops.
        private void Timer_Tick(object sender, EventArgs e)
        {
            // A glide of 3 moves 3, 2 and 1 pixels on three ticks and stops on the fourth.
            if (ScrollBy(velocity) || velocity == 0)
            {
                timer.Stop();
                return;
            }
            velocity -= Math.Sign(velocity);
        }
    }
}
