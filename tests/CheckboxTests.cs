/*
 * Both checkboxes as a form uses them: each sits on a shown white form, its own OnClick,
 * OnMouseEnter and OnMouseLeave are raised, Application.DoEvents runs its Windows Forms timers,
 * and DrawToBitmap reads back what OnPaint drew.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApp1;
using Xunit;

public class CheckboxTests : IDisposable
{
    // Placed at the screen's corner, away from the pointer, so that only the tests raise mouse events.
    private readonly Form form = new Form
    {
        BackColor = Color.White,
        StartPosition = FormStartPosition.Manual,
        Location = Point.Empty,
        ClientSize = new Size(160, 40),
    };

    /// <summary>
    /// Disposing the form also disposes the checkbox added to it, because a form disposes its child
    /// controls.
    /// </summary>
    public void Dispose() => form.Dispose();

    private Control Show(Control box)
    {
        // The box is added before the form is shown, so it is created and laid out before a test
        // paints it or raises events on it.
        form.Controls.Add(box);
        form.Show();
        return box;
    }

    private Control Show(Type type) => Show((Control)Activator.CreateInstance(type));

    /// <summary>
    /// OnClick, OnMouseEnter and OnMouseLeave are protected, so they are reached by reflection; the
    /// method is looked up on Control, but Invoke dispatches virtually and runs the checkbox's
    /// override.
    /// </summary>
    private static void Raise(Control box, string method) =>
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(box, new object[] { EventArgs.Empty });

    // Runs the message loop, and with it the controls' timers, until the condition holds or 5 s pass.
    private static bool Eventually(Func<bool> condition)
    {
        // Checking the condition once more after the loop makes a timeout return false instead of
        // throwing, and a state reached on the last DoEvents pass still counts.
        DateTime deadline = DateTime.Now.AddSeconds(5);
        while (!condition() && DateTime.Now < deadline)
        {
            Application.DoEvents();
            // The short sleep keeps the wait from spinning the CPU between message-loop passes.
            Thread.Sleep(5);
        }
        return condition();
    }

    private static Color[,] Paint(Control box)
    {
        // DrawToBitmap sends the control through its own paint path into an off-screen bitmap, so
        // windows covering the form cannot change the result.
        using (var bitmap = new Bitmap(box.Width, box.Height))
        {
            box.DrawToBitmap(bitmap, new Rectangle(Point.Empty, box.Size));
            var pixels = new Color[box.Width, box.Height];
            for (int x = 0; x < box.Width; x++)
                for (int y = 0; y < box.Height; y++)
                    pixels[x, y] = bitmap.GetPixel(x, y);
            return pixels;
        }
    }

    // Left edge of the 20 px box: 5 px from the left, or 5 px from the right edge for CustomCheckbox1.
    private static int BoxX(Control box) => box is CustomCheckbox ? 5 : box.Width - 25;

    /// <summary>
    /// Gray ink has equal red, green and blue, so it cannot have blue above 200 and green below 60
    /// at once; only the fill colour matches.
    /// </summary>
    private static bool IsFill(Color c) => c.B > 200 && c.R > 90 && c.G < 60;
    /// <summary>
    /// Pure red (255, 0, 0) gives a difference of 255, while white and any gray give 0.
    /// </summary>
    private static bool IsRed(Color c) => c.R - c.G > 80;
    /// <summary>
    /// White has a brightness of 1.0, so the form's background never counts as ink.
    /// </summary>
    private static bool IsInk(Color c) => c.GetBrightness() < 0.8;

    /// <summary>
    /// Row 15 and 10 px in from the box's left edge is its centre; FullyFilled instead samples 3 px
    /// in, near the border, so it holds only once the fill has spread that far.
    /// </summary>
    private static bool CentreFilled(Control box) => IsFill(Paint(box)[BoxX(box) + 10, 15]);
    private static bool FullyFilled(Control box) => IsFill(Paint(box)[BoxX(box) + 3, 15]);

    // The label's columns: every one outside the box and its border.
    private static bool InLabel(Control box, int x) => x < BoxX(box) - 2 || x > BoxX(box) + 22;

    private static Color[] Label(Control box)
    {
        Color[,] pixels = Paint(box);
        // Every label pixel is flattened into one array, so a single red pixel anywhere in the
        // text is enough for labelRed.
        return Enumerable.Range(0, box.Width).Where(x => InLabel(box, x))
            .SelectMany(x => Enumerable.Range(0, box.Height).Select(y => pixels[x, y])).ToArray();
    }

    [Theory]
    [InlineData(typeof(CustomCheckbox), 35, 149)]   // label 10 px right of the box at 5..25
    [InlineData(typeof(CustomCheckbox1), 0, 95)]    // label ends TextSpacing 30 px left of the box at 125..145
    public void Paints_box_and_label_in_place(Type type, int labelFrom, int labelTo)
    {
        Control box = Show(type);
        if (box is CustomCheckbox1 right) right.TextSpacing = 30;
        Color[,] pixels = Paint(box);
        int boxX = BoxX(box);

        Assert.True(IsInk(pixels[boxX, 15]) && IsInk(pixels[boxX + 20, 15]) && IsInk(pixels[boxX + 10, 5]));
        Assert.False(IsInk(pixels[boxX + 10, 15]));

        int[] inkColumns = Enumerable.Range(0, box.Width)
            .Where(x => InLabel(box, x))
            .Where(x => Enumerable.Range(0, box.Height).Any(y => IsInk(pixels[x, y]))).ToArray();
        Assert.NotEmpty(inkColumns);
        Assert.All(inkColumns, x => Assert.InRange(x, labelFrom, labelTo));
        // This is the gap between the expected label edge on the box's side and the nearest ink
        // column; for example, first ink at column 37 against labelFrom 35 gives 2, inside the
        // allowed 0 to 5.
        int sideOfBox = type == typeof(CustomCheckbox) ? inkColumns.Min() - labelFrom : labelTo - inkColumns.Max();
        Assert.InRange(sideOfBox, 0, 5);
    }

    [Theory]
    [InlineData(typeof(CustomCheckbox))]
    [InlineData(typeof(CustomCheckbox1))]
    public void Click_toggles_and_animates_the_fill(Type type)
    {
        Control box = Show(type);

        Raise(box, "OnClick");
        Assert.True(((dynamic)box).Checked);
        // Sampling straight after the click, with no DoEvents in between, shows that the fill
        // starts empty and grows over time.
        Assert.False(CentreFilled(box));
        Assert.True(Eventually(() => FullyFilled(box)));

        Raise(box, "OnClick");
        Assert.False(((dynamic)box).Checked);
        Assert.True(Eventually(() => !CentreFilled(box)));
    }

    [Theory]
    [InlineData(typeof(CustomCheckbox))]
    [InlineData(typeof(CustomCheckbox1))]
    public void Click_without_animation_fills_and_empties_at_once(Type type)
    {
        Control box = Show(type);
        ((dynamic)box).Animated = false;

        Raise(box, "OnClick");
        Assert.True(((dynamic)box).Checked);
        // With animation off, no message loop runs between the click and the paint, so the fill
        // must already be complete.
        Assert.True(FullyFilled(box));

        Raise(box, "OnClick");
        Assert.False(((dynamic)box).Checked);
        Assert.False(CentreFilled(box));
    }

    [Theory]
    [InlineData(typeof(CustomCheckbox))]
    [InlineData(typeof(CustomCheckbox1))]
    public void Checked_set_from_code_animates_the_fill(Type type)
    {
        dynamic box = Activator.CreateInstance(type);
        // Checked is set before the box is on a shown form, and the fill is still expected to
        // finish once it is shown.
        box.Checked = true;
        Control control = Show((Control)box);
        Assert.True(Eventually(() => FullyFilled(control)));

        box.Checked = false;
        Assert.True(Eventually(() => !CentreFilled(control)));
    }

    [Theory]
    [InlineData(typeof(CustomCheckbox))]
    [InlineData(typeof(CustomCheckbox1))]
    public void Hover_fades_border_and_label_and_back(Type type)
    {
        Control box = Show(type);
        ((dynamic)box).HoverBorderColor = Color.Red;
        ((dynamic)box).HoverForeColor = Color.Red;
        Func<bool> borderRed = () => IsRed(Paint(box)[BoxX(box), 15]);
        Func<bool> labelRed = () => Label(box).Any(IsRed);

        Raise(box, "OnMouseEnter");
        // Neither part is red straight after OnMouseEnter, so the change to the hover colours must
        // happen over time.
        Assert.False(borderRed() || labelRed());
        Assert.True(Eventually(() => borderRed() && labelRed()));

        Raise(box, "OnMouseLeave");
        Assert.True(Eventually(() => !borderRed() && !labelRed()));
    }
}
