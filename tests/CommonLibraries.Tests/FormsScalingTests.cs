/*
 * Checks that a form opted into default auto-scaling rescales a picture box's image and its own
 * minimum size, restores the border style and minimum size that opting in cleared, records the
 * absolute scale factor on the form and on a control nested in a panel, and raises the completion
 * callback once. ScalingForm passes each ScaleControl call to OnScaleControl before the base
 * scaling, the way the extensions' callers wire them in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Windows;
using Autodesk.Windows.Forms;
using Xunit;

namespace CommonLibraries.Tests
{
    public class FormsScalingTests
    {
        /// <summary>A form that hands WinForms' scaling to the extensions, as their callers do.</summary>
        private sealed class ScalingForm : Form
        {
            protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
            {
                // Called ahead of base.ScaleControl, so the extensions get the factor before
                // WinForms rescales the bounds.
                this.OnScaleControl(factor);
                base.ScaleControl(factor, specified);
            }
        }

        [Fact]
        public void FormScaleRescalesImagesAndRestoresInitialSizeWorkaround()
        {
            using (ScalingForm form = new ScalingForm { MinimumSize = new Size(300, 200), FormBorderStyle = FormBorderStyle.Sizable })
            {
                form.EnableDefaultAutoScale();
                Assert.Equal(FormBorderStyle.None, form.FormBorderStyle);
                Assert.Equal(Size.Empty, form.MinimumSize);

                Panel panel = new Panel();
                PictureBox picture = new PictureBox { Image = new Bitmap(16, 8) };
                panel.Controls.Add(picture);
                form.Controls.Add(panel);
                // The form is passed so the image can be tied to the form's scaling even though
                // the picture box sits inside a panel.
                picture.EnableAutoScaleImage(form);

                int completed = 0;
                form.AutoScaleCompletedRegister((s, e) => completed++);

                // With factor 1.5 the 16x8 image is expected to become 24x12 and the 300x200
                // minimum size 450x300.
                form.Scale(new SizeF(1.5f, 1.5f));
                form.PerformLayout(form, "Bounds");

                Assert.Equal(new Size(24, 12), picture.Image.Size);
                Assert.Equal(new Size(450, 300), form.MinimumSize);
                Assert.Equal(FormBorderStyle.Sizable, form.FormBorderStyle);
                Assert.Equal(new ScaleFactor2D(1.5), form.GetAbsoluteScaleFactor());
                Assert.Equal(new ScaleFactor2D(1.5), picture.FindContainerAbsoluteScaleFactor());
                // Exactly one completion call is expected for this single scale-and-layout pass.
                Assert.Equal(1, completed);
            }
        }
    }
}
