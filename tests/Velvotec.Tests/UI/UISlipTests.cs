/*
 * Checks Velvotec.Libraries.UI controls on real WinForms windows in a single-threaded apartment,
 * which WinForms needs. Drawing is verified by reading pixels back from bitmaps, and behaviour by
 * driving shown forms and list views, which are closed at the end.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Velvotec.Libraries.UI;
using Velvotec.Libraries.UI.Lists;

namespace Velvotec.Tests.UI
{
    /// <summary>
    /// The slips mended in 002 (the PopupForm countdown, HotKey's extra modifiers and the nested
    /// tree move are caught by UITests): each case failed before.
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class UISlipTests
    {
        [Test]
        public void RendererKeepsTheGradientModeAndRedrawsANewFrame()
        {
            var panel = new Panel { Size = new Size(100, 100) };
            // The gradient runs horizontally from white to black, so red falls from left to right
            // while pixels one above the other match.
            var renderer = new ControlRenderer(Color.White, Color.Black, LinearGradientMode.Horizontal, Color.Red);
            using (var bitmap = new Bitmap(100, 100))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    renderer.Render(panel, graphics, new Rectangle(0, 0, 100, 100));
                }
                Assert.Greater(bitmap.GetPixel(20, 50).R, bitmap.GetPixel(80, 50).R);
                Assert.AreEqual(bitmap.GetPixel(50, 20), bitmap.GetPixel(50, 80));
            }

            var form = new ExtendableForm { Renderer = new ControlRenderer(Color.White) };
            form.Show();
            UITests.Pump(() => false, 200);
            int invalidated = 0;
            form.Invalidated += (sender, e) => invalidated++;
            // Changing FramePen on a renderer the form already uses must invalidate the form, so
            // the new frame gets drawn.
            form.Renderer.FramePen = new Pen(Color.Red);
            Assert.Greater(invalidated, 0);
            form.Close();
        }

        [Test]
        public void ProgressKeepsTheMessageAndStopsItsTimerAtTheEnd()
        {
            var form = new ProgressForm();
            // There are 4 steps. The message set after showing must survive an increment, and the
            // fourth increment reaches 100 % and disposes the form.
            form.Initialize("コピー", 4);
            form.Show();
            form.Message = "a.jpg をコピーしています。";
            form.IncrementCounter();
            Assert.AreEqual("a.jpg をコピーしています。", form.Message);
            for (int i = 0; i < 3; i++) form.IncrementCounter();
            Assert.IsTrue(form.IsDisposed, "closed at 100 %");
            // The timer is private, so it is read by its field name through reflection, and
            // renaming the field breaks this lookup. It must be stopped once the form is gone.
            var timer = (Timer)typeof(ProgressForm).GetField("_timeCountTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.IsFalse(timer.Enabled);
        }

        [Test]
        public void ListViewClickTogglesOnlyWithCheckBoxes()
        {
            var owner = UITests.Show();
            var view = UITests.CreateListView(owner);
            Assert.DoesNotThrow(() => view.ClickAt(new Point(100, 140)));
            // With check boxes off, a click on the first item must leave every item unchecked.
            view.CheckBoxes = false;
            Rectangle cell = view.Items[0].GetBounds(ItemBoundsPortion.Entire);
            view.ClickAt(new Point(cell.X + 5, cell.Y + cell.Height / 2));
            Assert.IsFalse(view.Items.Cast<ListViewItem>().Any(anItem => anItem.Checked));
            owner.Close();
        }

        [Test]
        public void ListViewDrawsANameWithoutAFileAndAShortHeader()
        {
            var owner = UITests.Show();
            var view = UITests.CreateListView(owner);
            // A 5-pixel column is narrower than its header text abc, and drawing must not throw.
            view.Columns.Add("abc", 5);
            using (var bitmap = new Bitmap(200, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Assert.DoesNotThrow(() => view.DrawCell(graphics, 1));
                Assert.DoesNotThrow(() => view.DrawHeader(graphics, 2));
            }
            owner.Close();
        }

        /// <summary>
        /// OnDragDrop is protected, so this subclass exposes it. DragEventArgs takes screen
        /// coordinates, hence PointToScreen, and it carries the first item as its data.
        /// </summary>
        private class DroppableListView : ListView
        {
            public void DropAt(Point aPoint)
            {
                Point point = PointToScreen(aPoint);
                OnDragDrop(new DragEventArgs(new DataObject(Items[0]), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
            }
        }

        [Test]
        public void DropWorksWithoutTheSortComparer()
        {
            var view = new DroppableListView { View = View.Details, Size = new Size(200, 150) };
            view.Columns.Add("名前", 100);
            view.Items.Add("a");
            var owner = UITests.Show(view);
            // No ListViewItemSorter is set, so the drop must work without one.
            new ListViewDragDropSupporter(view).Support();
            Rectangle bounds = view.Items[0].Bounds;
            Assert.DoesNotThrow(() => view.DropAt(new Point(bounds.X + 5, bounds.Y + bounds.Height / 2)));
            owner.Close();
        }

        [Test]
        public void ControlUtilityTakesTheControlsOwnArea()
        {
            var box = new TextBox { Location = new Point(80, 40) };
            var panel = new Panel { Location = new Point(50, 50), Size = new Size(40, 30), BackColor = Color.Red };
            var owner = UITests.Show(box, panel);
            // box.Bounds is relative to the owner, so its screen rectangle is the owner's
            // conversion of those bounds.
            Assert.AreEqual(owner.RectangleToScreen(box.Bounds), ControlUtility.GetScreenRectangle(box));
            // (20, 15) is the middle of the 40 by 30 panel, so red there shows the bitmap starts
            // at the panel's own origin.
            using (Bitmap bitmap = ControlUtility.CreateBitmap(panel))
                Assert.AreEqual(Color.Red.ToArgb(), bitmap.GetPixel(20, 15).ToArgb());
            owner.Close();
        }

        [Test]
        public void DrawingKeepsTheBaseOriginAndTheLastPixel()
        {
            // Centring 20 by 10 in (40, 20, 60, 50) gives x = 40 + (60 - 20) / 2 = 60 and y = 20 +
            // (50 - 10) / 2 = 40. A negative width must throw.
            Assert.AreEqual(new Rectangle(60, 40, 20, 10), Velvotec.Libraries.UI.Drawing.LocationUtility.GetAlignedRectangle(new Rectangle(40, 20, 60, 50), new Size(20, 10), ContentAlignment.MiddleCenter));
            Assert.Throws<System.ArgumentOutOfRangeException>(() => Velvotec.Libraries.UI.Drawing.LocationUtility.GetAlignedRectangle(new Rectangle(40, 20, 60, 50), new Size(-1, 10), ContentAlignment.MiddleCenter));
            using (var bitmap = new Bitmap(8, 6))
            {
                // (7, 5) is the last pixel of an 8 by 6 bitmap, so the fill must reach the right
                // and bottom edges.
                Velvotec.Libraries.UI.Drawing.BitmapUtility.Fill(bitmap, Color.Blue);
                Assert.AreEqual(Color.Blue.ToArgb(), bitmap.GetPixel(7, 5).ToArgb());
            }
        }

        [Test]
        public void ListViewComparerSortsAscendingByDefault()
        {
            var view = new ListView { View = View.Details };
            view.Columns.Add("name");
            view.Items.Add("b");
            view.Items.Add("a");
            var owner = UITests.Show(view);
            // Column 0 with no order given must sort ascending, putting a before b.
            view.ListViewItemSorter = new Velvotec.Libraries.UI.Table.ListViewComparer(0);
            view.Sort();
            CollectionAssert.AreEqual(new[] { "a", "b" }, view.Items.Cast<ListViewItem>().Select(anItem => anItem.Text));
            owner.Close();
        }
    }
}
