using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MobileUI
{
    /// <summary>
    /// A set of radio buttons of which at most one is checked. Value is the checked button's Value.
    /// </summary>
    public class FluidRadioGroup
    {
        private readonly List<FluidRadioButton> buttons = new List<FluidRadioButton>();
        private object value;

        public List<FluidRadioButton> Buttons { get { return buttons; } }

        /// <summary>
        /// Setting it checks the button whose Value equals it and unchecks the rest; null checks none.
        /// </summary>
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                foreach (FluidRadioButton button in buttons)
                    button.IsChecked = value != null && value.Equals(button.Value);
            }
        }
    }

    /// <summary>
    /// A touch radio button. In a Group a tap selects its Value in the group; without a group it
    /// toggles like a check box (drawn with a square mark). IsChecked and the group's Value are
    /// updated before Click is raised.
    /// </summary>
    public class FluidRadioButton : FluidButton
    {
        private FluidRadioGroup group;
        private bool isChecked;

        public object Value { get; set; }

        public bool IsChecked { get { return isChecked; } set { isChecked = value; Invalidate(); } }

        /// <summary>Setting it adds this button to the group's Buttons when it is not there yet.</summary>
        public FluidRadioGroup Group
        {
            get { return group; }
            set
            {
                group = value;
                if (group != null && !group.Buttons.Contains(this))
                    group.Buttons.Add(this);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!Enabled) return;
            if (group != null)
            {
                group.Value = Value;
                IsChecked = true;
            }
            else
                IsChecked = !isChecked;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Resources.FillRound(g, new Rectangle(1, 1, Width - 3, Height - 3), 6,
                State == 1 ? Resources.PaleBlue : isChecked && State == 0 ? Color.FromArgb(240, 245, 252) : BackColor, Color.Silver, 1);
            int d = Math.Min(Height - 10, 26), y = (Height - d) / 2;
            Color mark = State == 2 ? Color.Gray : Resources.Blue;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(mark, 2))
            using (Brush brush = new SolidBrush(mark))
            {
                if (group != null)
                {
                    g.FillEllipse(Brushes.White, 6, y, d, d);
                    g.DrawEllipse(pen, 6, y, d, d);
                    if (isChecked) g.FillEllipse(brush, 6 + d / 4, y + d / 4, d - d / 2, d - d / 2);
                }
                else
                {
                    g.FillRectangle(Brushes.White, 6, y, d, d);
                    g.DrawRectangle(pen, 6, y, d, d);
                    if (isChecked)
                        using (Pen tick = new Pen(mark, 3))
                            g.DrawLines(tick, new Point[] { new Point(6 + d / 5, y + d / 2), new Point(6 + d * 2 / 5, y + d * 3 / 4), new Point(6 + d * 4 / 5, y + d / 4) });
                }
            }
            g.SmoothingMode = SmoothingMode.Default;
            using (StringFormat format = new StringFormat())
            using (Brush text = new SolidBrush(State == 2 ? Color.Gray : ForeColor))
            {
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(Text, Font, text, new RectangleF(12 + d, 0, Width - 14 - d, Height), format);
            }
        }
    }
}
