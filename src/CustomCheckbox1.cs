/*
 * Draws a rounded checkbox against the control's right edge, with its label measured and drawn to
 * the left of it. Two 15 ms timers run separate animations. A click toggles Checked and starts the
 * fill timer, which moves fillProgress 2 pixels per tick. Mouse enter and leave start the hover
 * timer, which moves hoverAnimationProgress 5 per tick toward 100 or 0. Every tick invalidates the
 * control, and OnPaint reads both values to size the gradient fill and blend the border and text
 * colours.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WindowsFormsApp1
{
    public class CustomCheckbox1 : UserControl
    {
        /// <summary>
        /// Checked state, read by the fill timer and by OnPaint to pick which colour pair to use.
        /// </summary>
        private bool isChecked = false;
        private bool isHovering = false;
        /// <summary>
        /// Side length in pixels of the gradient square, from 0 to CheckboxSize; at 0 no fill is
        /// drawn.
        /// </summary>
        private int fillProgress = 0;
        /// <summary>
        /// Hover blend in percent, 0 to 100; OnPaint divides it by 100f to get an interpolation
        /// amount.
        /// </summary>
        private int hoverAnimationProgress = 0;
        private Timer animationTimer;
        private Timer hoverAnimationTimer;
        /// <summary>
        /// Colour of the label brush; OnPaint recomputes it from the hover progress on every paint.
        /// </summary>
        private Color currentForeColor;

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;

                if (!Animated)
                {

                    // Without animation the fill jumps straight to its end size, for example 20
                    // with the default CheckboxSize, so the next paint shows a full or empty box
                    // at once.
                    fillProgress = isChecked ? CheckboxSize : 0;
                    currentForeColor = isChecked ? CheckedForeColor : ForeColor;
                }
                else
                {
                    // With animation on, the fill timer moves fillProgress from where it is.
                    animationTimer.Start();
                }

                Invalidate();

            }
        }

        public bool Animated { get; set; } = true;
        public string CheckboxText { get; set; } = "Remember me";
        public Font CheckboxFont { get; set; } = new Font("Segoe UI", 9);
        public int CheckboxRadius { get; set; } = 10;
        public int CheckboxSize { get; set; } = 20;
        public int TextSpacing { get; set; } = 10;

        public Color ForeColor { get; set; } = Color.FromArgb(80, 80, 80);
        public Color HoverForeColor { get; set; } = Color.FromArgb(120, 120, 120);
        public Color CheckedForeColor { get; set; } = Color.FromArgb(150, 150, 150);
        public Color CheckedHoverForeColor { get; set; } = Color.FromArgb(200, 200, 200);

        public Color CheckedFillColorStart { get; set; } = Color.FromArgb(159, 0, 255);
        public Color CheckedFillColorEnd { get; set; } = Color.FromArgb(111, 0, 255);

        public Color HoverFillColor { get; set; } = Color.FromArgb(15, 15, 15);
        public Color FillColor { get; set; } = Color.FromArgb(20, 20, 20);
        public Color BorderColor { get; set; } = Color.FromArgb(51, 51, 51);

        public Color HoverBorderColor { get; set; } = Color.FromArgb(120, 120, 120);

        public Color CheckedBorderColor { get; set; } = Color.FromArgb(51, 51, 51);
        public Color CheckedHoverBorderColor { get; set; } = Color.FromArgb(120, 0, 255);

        public CustomCheckbox1()
        {
            InitializeComponent();

            this.Size = new Size(150, 30);
            // Double buffering keeps the repaint that follows every 15 ms tick from flickering.
            this.DoubleBuffered = true;
            this.BackColor = Color.Transparent;

            currentForeColor = ForeColor;

            // At 2 pixels per tick, a default 20 pixel box fills in 10 ticks, about 150 ms.
            animationTimer = new Timer { Interval = 15 };
            animationTimer.Tick += AnimationTimer_Tick;

            // At 5 per tick, hover progress goes from 0 to 100 in 20 ticks, about 300 ms.
            hoverAnimationTimer = new Timer { Interval = 15 };
            hoverAnimationTimer.Tick += HoverAnimationTimer_Tick;

            this.Click += RoundedCheckbox_Click;
            this.MouseEnter += CustomCheckbox1_MouseEnter;
            this.MouseLeave += CustomCheckbox1_MouseLeave;
            this.Cursor = Cursors.Default;
        }

        private void RoundedCheckbox_Click(object sender, EventArgs e)
        {
            // With Animated on, the setter leaves fillProgress where it is, so a click during an
            // animation reverses it from its current size.
            Checked = !Checked;
        }

        private void CustomCheckbox1_MouseEnter(object sender, EventArgs e)
        {
            isHovering = true;
            // Enter and leave share one timer; each tick reads isHovering to choose the direction,
            // and calling Start on a running timer keeps it running.
            hoverAnimationTimer.Start();
        }

        private void CustomCheckbox1_MouseLeave(object sender, EventArgs e)
        {
            isHovering = false;
            hoverAnimationTimer.Start();
        }

        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            int size = CheckboxSize;

            if (isChecked)
            {
                // The clamp makes the fill end exactly at size; with an odd size such as 21, the
                // last step goes from 20 to 21.
                fillProgress = Math.Min(fillProgress + 2, size);
                // Each tick moves the colour 10 percent of the remaining distance, so it eases in
                // and never fully arrives.
                currentForeColor = InterpolateColor(currentForeColor, CheckedForeColor, 0.1f);
            }
            else
            {
                fillProgress = Math.Max(fillProgress - 2, 0);
                currentForeColor = InterpolateColor(currentForeColor, ForeColor, 0.1f);
            }

            // Because both clamps land exactly on the bounds, this equality test always ends the
            // animation.
            if ((isChecked && fillProgress == size) || (!isChecked && fillProgress == 0))
            {
                animationTimer.Stop();
            }

            Invalidate();
        }

        private void HoverAnimationTimer_Tick(object sender, EventArgs e)
        {
            if (isHovering)
            {
                // Clamped at 100, so the stop test below is always met after 20 steps.
                hoverAnimationProgress = Math.Min(hoverAnimationProgress + 5, 100);
            }
            else
            {
                hoverAnimationProgress = Math.Max(hoverAnimationProgress - 5, 0);
            }

            if ((isHovering && hoverAnimationProgress == 100) || (!isHovering && hoverAnimationProgress == 0))
            {
                hoverAnimationTimer.Stop();
            }

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // With the default 150 by 30 control and a 20 pixel box, x is 125 and y is 5.
            int x = this.Width - CheckboxSize - 5;  // Move to far right
            int y = (this.Height - CheckboxSize) / 2;

            Color currentBorderColor = isChecked ? CheckedBorderColor : BorderColor;
            Color targetBorderColor = isChecked ? CheckedHoverBorderColor : HoverBorderColor;
            // Blends from the resting border colour to the hover colour; at progress 50, each
            // channel sits halfway between the two.
            Color borderColor = InterpolateColor(currentBorderColor, targetBorderColor, hoverAnimationProgress / 100f);

            using (GraphicsPath path = RoundedPath(x, y, CheckboxSize, CheckboxRadius))
            using (Pen pen = new Pen(borderColor, 1.5f))
            {
                g.DrawPath(pen, path);
            }
            if (fillProgress > 0)
            {
                // The gradient spans the full box rectangle, so the colours stay in place while
                // the smaller fill square grows inside it.
                using (LinearGradientBrush fillBrush = new LinearGradientBrush(
                    new Rectangle(x, y, CheckboxSize, CheckboxSize),
                    CheckedFillColorStart,
                    CheckedFillColorEnd,
                    LinearGradientMode.Vertical))
                {
                    int fillSize = fillProgress;
                    // Centres the fill in the box: with size 20 and fillProgress 10, the offset is
                    // 5. Integer division rounds an odd difference down.
                    int fillX = x + (CheckboxSize - fillSize) / 2;
                    int fillY = y + (CheckboxSize - fillSize) / 2;

                    using (GraphicsPath fillPath = RoundedPath(fillX, fillY, fillSize, Math.Min(CheckboxRadius, fillSize)))
                    {
                        g.FillPath(fillBrush, fillPath);
                    }
                }
            }

            // Animate text color
            Color targetForeColor = isChecked ? CheckedForeColor : ForeColor;
            // Hover target for the label, again chosen by checked state.
            Color targetHoverForeColor = isChecked ? CheckedHoverForeColor : HoverForeColor;

            // Interpolate between ForeColor and HoverForeColor based on hoverAnimationProgress
            currentForeColor = InterpolateColor(targetForeColor, targetHoverForeColor, hoverAnimationProgress / 100f);

            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            using (Brush textBrush = new SolidBrush(currentForeColor))
            {
                // The measured width lets the text end exactly TextSpacing pixels before the box.
                SizeF textSize = g.MeasureString(CheckboxText, CheckboxFont);

                // Calculate the position for the text to the left of the checkbox
                float textX = x - textSize.Width - TextSpacing;  // Ensure there's space between the text and checkbox
                // Centres the text vertically using its measured height.
                float textY = (this.Height - textSize.Height) / 2;

                // Draw the text
                g.DrawString(CheckboxText, CheckboxFont, textBrush, textX, textY);
            }
        }

        /// <summary>
        /// Builds the outline clockwise from four quarter arcs, starting at the top-left corner.
        /// Radius is passed as the width and height of each arc's bounding box, so the corner
        /// curve's true radius is half of it, 5 pixels by default. Callers own and dispose the
        /// returned path.
        /// </summary>
        private GraphicsPath RoundedPath(int x, int y, int size, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(x, y, radius, radius, 180, 90);
            path.AddArc(x + size - radius, y, radius, radius, 270, 90);
            path.AddArc(x + size - radius, y + size - radius, radius, radius, 0, 90);
            path.AddArc(x, y + size - radius, radius, radius, 90, 90);
            path.CloseFigure();
            return path;
        }
        /// <summary>
        /// Linear interpolation per channel: an amount of 0 gives color1 and 1 gives color2, and
        /// the int cast truncates. For example, red 80 to 120 at amount 0.5 gives 100. Amounts
        /// between 0 and 1 keep every channel within 0 to 255.
        /// </summary>
        private Color InterpolateColor(Color color1, Color color2, float amount)
        {
            return Color.FromArgb(
                (int)(color1.A + (color2.A - color1.A) * amount),
                (int)(color1.R + (color2.R - color1.R) * amount),
                (int)(color1.G + (color2.G - color1.G) * amount),
                (int)(color1.B + (color2.B - color1.B) * amount)
            );
        }

        private void CustomCheckbox1_Load(object sender, EventArgs e)
        {

        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                animationTimer.Dispose();
                hoverAnimationTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomCheckbox1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CustomCheckbox1";
            this.Load += new System.EventHandler(this.CustomCheckbox1_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
