/*
 * Example host: one plain form with a CustomCheckbox and a CustomCheckbox1 on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsFormsApp1;

namespace Example
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "Custom checkboxes", ClientSize = new Size(200, 100) };
            form.Controls.Add(new CustomCheckbox { Location = new Point(20, 15) });
            form.Controls.Add(new CustomCheckbox1 { Location = new Point(20, 55) });
            Application.Run(form);
        }
    }
}
