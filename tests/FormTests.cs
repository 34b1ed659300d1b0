/*
 * Drives Form1 as a user would and checks what it shows. Mouse events are raised on the
 * PictureBox1 pad through Control's protected handlers, so each MouseUp makes the handwriting
 * control recognize the ink and refill the ten candidate buttons. The tests then click those
 * buttons, tick the Associate and MutilWord boxes and read TextBox1 and the pad's pixels. Every
 * test opens its own form and disposes it when done.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class FormTests
    {
        /// <summary>
        /// Invokes the protected On handler by name, so the control raises its event exactly as a
        /// real left click at one click count and zero wheel delta would.
        /// </summary>
        private static void Mouse(Control control, string handler, int x, int y)
        {
            MethodInfo method = typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            method.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        /// <summary>
        /// A press, ten moves and a release. From (100,140) to (300,140) the moves land at x = 120,
        /// 140, ..., 300, because integer division runs after the multiply. Only the release
        /// triggers recognition.
        /// </summary>
        private static void Stroke(Form1 form, int x1, int y1, int x2, int y2)
        {
            Control pad = form.Controls["PictureBox1"];
            Mouse(pad, "OnMouseDown", x1, y1);
            for (int i = 1; i <= 10; i++)
                Mouse(pad, "OnMouseMove", x1 + (x2 - x1) * i / 10, y1 + (y2 - y1) * i / 10);
            Mouse(pad, "OnMouseUp", x2, y2);
        }

        /// <summary>
        /// A horizontal stroke and then a vertical one crossing it at (200,140). Recognition after
        /// the second stroke sees both strokes, so the best candidate is the two-stroke 十.
        /// </summary>
        private static void WriteTen(Form1 form)
        {
            Stroke(form, 100, 140, 300, 140);
            Stroke(form, 200, 40, 200, 250);
        }

        /// <summary>
        /// The candidates sit in Button1 through Button10, best first.
        /// </summary>
        private static string[] Candidates(Form1 form)
        {
            return Enumerable.Range(1, 10).Select(i => form.Controls["Button" + i].Text).ToArray();
        }

        private static void Click(Form1 form, string button)
        {
            ((Button)form.Controls[button]).PerformClick();
        }

        private static void Check(Form1 form, string box, bool on)
        {
            ((CheckBox)form.Controls[box]).Checked = on;
        }

        /// <summary>
        /// Show creates the window handles; the stub's InitHandWrite finds the pad by its handle.
        /// </summary>
        private static Form1 Open()
        {
            Form1 form = new Form1();
            form.Show();
            return form;
        }

        [Fact]
        public void WritingFillsTheCandidatesBestFirst()
        {
            using (Form1 form = Open())
            {
                WriteTen(form);
                Assert.Equal("十", Candidates(form)[0]);
                Assert.DoesNotContain("", Candidates(form));
            }
        }

        [Fact]
        public void PickingAppendsTheCandidateAndAssociatesOnlyWhenAssociateIsChecked()
        {
            using (Form1 form = Open())
            {
                WriteTen(form);
                Check(form, "Associate", true);
                Click(form, "Button1");
                Assert.Equal("十", form.Controls["TextBox1"].Text);
                // Association lists the endings of lexicon words that start with the picked text,
                // so 十年怕井绳 appears as 年怕井绳.
                Assert.Equal("年怕井绳", Candidates(form)[0]);
                Assert.Equal("一", Candidates(form)[1]);

                Check(form, "Associate", false);
                WriteTen(form);
                Click(form, "Button1");
                Assert.Equal("十十", form.Controls["TextBox1"].Text);
                // With Associate off, the buttons keep the recognition results after the pick.
                Assert.Equal("十", Candidates(form)[0]);
            }
        }

        [Fact]
        public void MutilWordSplitsStrokesIntoCharactersLeftToRight()
        {
            using (Form1 form = Open())
            {
                Check(form, "MutilWord", true);
                // The vertical stroke starts at x = 95, not right of 180, so it joins the first
                // character. The third stroke starts at 210, right of 180, so it begins a second
                // character.
                Stroke(form, 10, 140, 180, 140);
                Stroke(form, 95, 30, 95, 260);
                Stroke(form, 210, 140, 390, 140);
                Assert.Equal("十一", Candidates(form)[0]);
            }
        }

        [Fact]
        public void ClearEmptiesTheCandidatesAndTheText()
        {
            using (Form1 form = Open())
            {
                WriteTen(form);
                Click(form, "Button1");
                Click(form, "BtnClear");
                Assert.All(Candidates(form), text => Assert.Equal("", text));
                Assert.Equal("", form.Controls["TextBox1"].Text);
            }
        }

        [Fact]
        public void BlankCandidateAppendsNothingAndAsksForNoAssociation()
        {
            using (Form1 form = Open())
            {
                Check(form, "Associate", true);
                Click(form, "Button1");
                Assert.Equal("", form.Controls["TextBox1"].Text);
                Assert.All(Candidates(form), text => Assert.Equal("", text));
            }
        }

        /// <summary>
        /// Counts only strongly red pixels, so the test expects the form's ink to be red.
        /// </summary>
        private static int RedInk(Form1 form)
        {
            Control pad = form.Controls["PictureBox1"];
            using (Bitmap bitmap = new Bitmap(pad.Width, pad.Height))
            {
                pad.DrawToBitmap(bitmap, new Rectangle(Point.Empty, pad.Size));
                int red = 0;
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                    {
                        Color pixel = bitmap.GetPixel(x, y);
                        if (pixel.R > 200 && pixel.G < 80 && pixel.B < 80) red++;
                    }
                return red;
            }
        }

        [Fact]
        public void InkTakesThePenColourAndWidth()
        {
            using (Form1 form = Open())
            {
                WriteTen(form);
                int wide = RedInk(form);
                Assert.True(wide > 0);

                Click(form, "BtnClear");
                NumericUpDown width = (NumericUpDown)form.Controls["NumericUpDown1"];
                width.Value = 10;
                // Setting Value alone raises no Click, so the control's Click is raised here as a
                // user click would raise it.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(width, new object[] { System.EventArgs.Empty });
                WriteTen(form);
                int thin = RedInk(form);
                // Should the form pass 10 to the stub's PenWidth, the width becomes max(1, 10 × 96
                // / 2540 ≈ 0.38) = 1 pixel, which is thinner than the first ink.
                Assert.InRange(thin, 1, wide / 3);
            }
        }
    }
}
