/*
 * A rounded, owner-drawn checkbox with a text label that toggles on click and animates both its
 * fill and its hover highlight. Two Windows Forms timers, each ticking every 15 ms, step the
 * shared fields fillProgress and hoverAnimationProgress toward their targets and then stop. Each
 * tick invalidates the control, and OnPaint draws everything from those fields. A click flips
 * Checked and starts the fill timer. Mouse enter and leave set isHovering and start the hover
 * timer, which runs in whichever direction isHovering currently points.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WindowsFormsApp1
{
    public class CustomCheckbox : UserControl
    {
        private bool isChecked;
        private bool isHovering;
        /// <summary>
        /// Side length in pixels of the gradient square drawn inside the box, from 0 (empty) to
        /// CheckboxSize (full).
        /// </summary>
        private int fillProgress;
        /// <summary>
        /// Hover blend as a percentage from 0 to 100; OnPaint divides it by 100 to mix normal and
        /// hover colours.
        /// </summary>
        private int hoverAnimationProgress;
        private Timer animationTimer;
        private Timer hoverAnimationTimer;
        private Color currentForeColor;
        private System.ComponentModel.IContainer components;

        public bool Checked
        {
            get => isChecked;
            set
            {
                // With animation off, the fill and label colour jump straight to their final
                // values; with it on, they are left for AnimationTimer_Tick, started here, to move.
                isChecked = value;
                if (!Animated)
                {
                    fillProgress = isChecked ? CheckboxSize : 0;
                    currentForeColor = isChecked ? CheckedForeColor : ForeColor;
                }
                else
                {
                    animationTimer.Start();
                }
                Invalidate();
            }
        }

        public bool Animated { get; set; } = true;
        public string CheckboxText { get; set; } = "Remember me";
        public Font CheckboxFont { get; set; } = new Font("Segoe UI", 9F);
        public int CheckboxRadius { get; set; } = 10;
        public int CheckboxSize { get; set; } = 20;

        /// <summary>
        /// Declared with new, so it hides Control.ForeColor; only this property sets the label
        /// colour, and code holding a plain Control reference reaches the base property instead.
        /// </summary>
        public new Color ForeColor { get; set; } = Color.FromArgb(80, 80, 80);
        public Color HoverForeColor { get; set; } = Color.FromArgb(120, 120, 120);
        public Color CheckedForeColor { get; set; } = Color.FromArgb(150, 150, 150);
        public Color CheckedHoverForeColor
        {
            get; set;
        } = Color.FromArgb(200, 200, 200);

        public Color CheckedFillColorStart
        {
            get; set;
        } = Color.FromArgb(159, 0, 255);

        public Color CheckedFillColorEnd { get; set; } = Color.FromArgb(111, 0, 255);
        public Color HoverFillColor { get; set; } = Color.FromArgb(15, 15, 15);
        public Color FillColor { get; set; } = Color.FromArgb(20, 20, 20);

        public Color BorderColor { get; set; } = Color.FromArgb(51, 51, 51);
        public Color HoverBorderColor { get; set; } = Color.FromArgb(120, 120, 120);
        public Color CheckedBorderColor { get; set; } = Color.FromArgb(51, 51, 51);
        public Color CheckedHoverBorderColor { get; set; } = Color.FromArgb(120, 0, 255);

        public CustomCheckbox()
        {
            InitializeComponent();
            Size = new Size(150, 30);
            DoubleBuffered = true;
            BackColor = Color.Transparent;
            currentForeColor = ForeColor;

            // Both timers are Windows Forms timers, so their ticks run on the UI thread and can
            // change painting state directly.
            animationTimer = new Timer { Interval = 15 };
            animationTimer.Tick += AnimationTimer_Tick;

            hoverAnimationTimer = new Timer { Interval = 15 };
            hoverAnimationTimer.Tick += HoverAnimationTimer_Tick;

            Click += RoundedCheckbox_Click;
            MouseEnter += CustomCheckbox_MouseEnter;
            MouseLeave += CustomCheckbox_MouseLeave;

            Cursor = Cursors.Default;
        }

        private void RoundedCheckbox_Click(object sender, EventArgs e)
        {
            // The Checked setter snaps or starts the fill and repaints.
            Checked = !Checked;
        }

        /// <summary>
        /// Enter and leave restart the same timer; because the tick reads isHovering, leaving
        /// halfway through reverses from the current progress instead of jumping.
        /// </summary>
        private void CustomCheckbox_MouseEnter(object sender, EventArgs e)
        {
            isHovering = true;
            hoverAnimationTimer.Start();
        }

        private void CustomCheckbox_MouseLeave(object sender, EventArgs e)
        {
            isHovering = false;
            hoverAnimationTimer.Start();
        }

        /// <summary>
        /// Moves the fill 2 px per tick, so the default 20 px box fills or empties in 10 ticks,
        /// about 150 ms.
        /// </summary>
        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            int targetSize = CheckboxSize;
            if (isChecked)
            {
                fillProgress = Math.Min(fillProgress + 2, targetSize);
                currentForeColor = InterpolateColor(currentForeColor, CheckedForeColor, 0.1f);
            }
            else
            {
                fillProgress = Math.Max(fillProgress - 2, 0);
                currentForeColor = InterpolateColor(currentForeColor, ForeColor, 0.1f);
            }

            // The timer stops only once the fill reaches the end that matches the current checked
            // state, so a second click mid-animation reverses it without restarting.
            if ((isChecked && fillProgress == targetSize) || (!isChecked && fillProgress == 0))
            {
                animationTimer.Stop();
            }

            Invalidate();
        }

        private void HoverAnimationTimer_Tick(object sender, EventArgs e)
        {
            if (isHovering)
            {
                // 5 points per tick gives 20 ticks, about 300 ms, for a full hover fade.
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

            int checkboxX = 5;
            // Centres the box vertically. With the default 30 px height and 20 px box, this gives
            // (30 - 20) / 2 = 5.
            int checkboxY = (Height - CheckboxSize) / 2;

            Color borderColor = isChecked ? CheckedBorderColor : BorderColor;
            Color hoverBorderColor = isChecked ? CheckedHoverBorderColor : HoverBorderColor;
            // The checked state picks the pair of border colours, and the hover percentage blends
            // between them.
            Color interpolatedBorderColor = InterpolateColor(borderColor, hoverBorderColor, hoverAnimationProgress / 100f);

            using (GraphicsPath path = RoundedPath(checkboxX, checkboxY, CheckboxSize, CheckboxRadius))
            using (Pen borderPen = new Pen(interpolatedBorderColor, 1.5f))
            {
                g.DrawPath(borderPen, path);
            }

            if (fillProgress > 0)
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(
                    new Rectangle(checkboxX, checkboxY, CheckboxSize, CheckboxSize),
                    CheckedFillColorStart,
                    CheckedFillColorEnd,
                    LinearGradientMode.Vertical))
                {
                    int progressSize = fillProgress;
                    // Keeps the growing fill centred in the box. With fillProgress 8, this gives 5
                    // + (20 - 8) / 2 = 11.
                    int progressX = checkboxX + (CheckboxSize - progressSize) / 2;
                    int progressY = checkboxY + (CheckboxSize - progressSize) / 2;

                    using (GraphicsPath path = RoundedPath(progressX, progressY, progressSize, Math.Min(CheckboxRadius, progressSize)))
                    {
                        g.FillPath(brush, path);
                    }
                }
            }

            Color foreColor = isChecked ? CheckedForeColor : ForeColor;
            Color hoverForeColor = isChecked ? CheckedHoverForeColor : HoverForeColor;
            // Recomputed on every paint from the hover blend, so the label colour always follows
            // the checked state and the hover progress.
            currentForeColor = InterpolateColor(foreColor, hoverForeColor, hoverAnimationProgress / 100f);

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            using (Brush textBrush = new SolidBrush(currentForeColor))
            {
                SizeF textSize = g.MeasureString(CheckboxText, CheckboxFont);
                // The label starts 10 px to the right of the box, at 5 + 20 + 10 = 35 with the
                // defaults.
                float textX = checkboxX + CheckboxSize + 10;
                float textY = (Height - textSize.Height) / 2;
                g.DrawString(CheckboxText, CheckboxFont, textBrush, textX, textY);
            }
        }

        /// <summary>
        /// Each corner arc sits in a radius-by-radius square, so the visible curve spans radius
        /// pixels per side. CloseFigure joins the four arcs with straight edges.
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
        /// Linear blend per channel: amount 0 returns color1 and amount 1 returns color2. For
        /// example, R 80 toward 150 at 0.1 gives 80 + 7 = 87. Amounts from 0 to 1 keep every
        /// channel within 0–255.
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

        private void CustomCheckbox_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container when present and both timers, then lets the base class
        /// release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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

        /// <summary>
        /// Designer setup: font-based autoscaling and the Load handler, wrapped in
        /// SuspendLayout/ResumeLayout so that layout runs once.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "CustomCheckbox";
            Load += CustomCheckbox_Load;
            ResumeLayout(false);
        }
    }
}
