/*
 * Drives the Velvotec UI library's controls on a live X display and checks their text, geometry,
 * events and screen pixels. Each test builds its controls, shows them through Show or its own
 * form, and lets the message loop run via Pump before asserting. Pump is the one shared wait: it
 * polls a condition between DoEvents calls, or passes a fixed time when the condition is always
 * false. Test subclasses call the protected handlers of list views and drag-drop helpers directly
 * instead of producing real mouse input. The nested X11 class calls libX11 for the window
 * manager's part: keyboard focus and the opacity property.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NUnit.Framework;
using Velvotec.Libraries.Tree;
using Velvotec.Libraries.UI;
using Velvotec.Libraries.UI.Devices;
using Velvotec.Libraries.UI.Layouts;
using Velvotec.Libraries.UI.Lists;
using Velvotec.Libraries.UI.Resources;
using Velvotec.Libraries.UI.Services.Setting;
using Velvotec.Libraries.UI.Tree;
using Velvotec.Libraries.UI.Windows;

namespace Velvotec.Tests.UI
{
    /// <summary>
    /// One test a job of Velvotec.Libraries.UI, through its controls on the display (Xvfb).
    /// </summary>
    [TestFixture, Apartment(System.Threading.ApartmentState.STA)]
    public class UITests
    {
        /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
        internal static bool Pump(Func<bool> aCondition, int aMilliseconds = 3000)
        {
            // The loop body runs at least once, so even a condition that already holds gets one
            // DoEvents pass; each round sleeps 10 ms, so a 3000 ms limit allows about 300 polls.
            var watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (!aCondition() && watch.ElapsedMilliseconds < aMilliseconds);
            // The condition is checked again after the loop so that the result reflects the final
            // state when the time ran out, not only the last check inside the loop.
            return aCondition();
        }

        internal static Form Show(params Control[] someControls)
        {
            // The form sits at the screen origin with a fixed 300 x 200 client area, so the screen
            // coordinates the tests compute from control positions are predictable.
            var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(300, 200) };
            form.Controls.AddRange(someControls);
            form.Show();
            // A condition that is always false turns Pump into a fixed wait of about 200 ms,
            // giving handles, layout and painting time to settle before the test reads them.
            Pump(() => false, 200);
            return form;
        }

        [Test]
        public void HotKeyFormatsAndMatches()
        {
            var hotKey = new HotKey(Keys.A, ToggleKeyFlags.Control | ToggleKeyFlags.Shift);
            Assert.AreEqual("Control + Shift + A", hotKey.ToString());
            Assert.AreEqual("Alt + F5", new HotKey(new KeyEventArgs(Keys.F5 | Keys.Alt)).ToString());
            // Alt is pressed here but is not part of the hot key, and the match still holds, so
            // extra modifiers are accepted; a missing Shift or a different key is not.
            Assert.IsTrue(hotKey.IsMatch(new KeyEventArgs(Keys.A | Keys.Control | Keys.Shift | Keys.Alt)));
            Assert.IsFalse(hotKey.IsMatch(new KeyEventArgs(Keys.A | Keys.Control)));
            Assert.IsFalse(hotKey.IsMatch(new KeyEventArgs(Keys.B | Keys.Control | Keys.Shift)));

            var owner = Show(new TextBox());
            // The display has no window manager to give the new form focus, so the focus is set
            // directly; otherwise the keys sent below would go nowhere.
            X11.Focus(owner.Handle);
            Pump(() => Form.ActiveForm == owner);
            int called = 0;
            hotKey.Callied += (sender, e) => called++;
            hotKey.Regist();
            // In SendKeys syntax "^+a" is Control + Shift + A; it is sent once while registered
            // and once after Unregist, so exactly one call is expected.
            SendKeys.SendWait("^+a");
            hotKey.Unregist();
            SendKeys.SendWait("^+a");
            Pump(() => false, 200);
            Assert.AreEqual(1, called);
            owner.Close();
        }

        [Test]
        public void PopupFormClosesAfterItsCountdown()
        {
            var popup = new PopupForm { AutoCloseMillisecond = 1000 };
            popup.Initialze(null, "Camport", "取り込みが終わりました。");
            popup.Show();
            // The wait allows up to six times the 1000 ms countdown before the popup counts as not
            // disposed.
            Assert.IsTrue(Pump(() => popup.IsDisposed, 6000));
        }

        [Test]
        public void ProgressFormShowsProgressAndCancels()
        {
            var form = new ProgressForm();
            form.Initialize("コピー", 4);
            int canceled = 0;
            form.Canceled += (sender, e) => canceled++;
            form.Show();
            form.IncrementCounter();
            // With a total of 4, one increment gives 1 / 4 = 25 %, and that text is looked for
            // among the children of the form's first control.
            Assert.IsTrue(form.Controls[0].Controls.Cast<Control>().Any(aControl => aControl.Text == "25 %"));
            form.CancelButton.PerformClick();
            Assert.AreEqual(1, canceled);
            // After Cancel the event must fire once and the form must dispose itself, which is
            // awaited through the message loop.
            Assert.IsTrue(Pump(() => form.IsDisposed));
        }

        [Test]
        public void ValidationPopupShowsTheMessageBelowTheControl()
        {
            var box = new TextBox { Location = new Point(20, 20) };
            var owner = Show(box);
            var popup = new ValidationPopup(aControl => aControl.Text.Length != 0, "入力してください。");
            popup.SetTargetControl(box);
            // The box starts empty, so "a" is set first; only then is the following empty
            // assignment an actual change of the text.
            box.Text = "a";
            box.Text = "";
            Pump(() => false, 200);

            Assert.IsTrue(popup.Visible && popup.HasErrorVariable);
            var label = popup.Controls.OfType<ExtendableLabel>().Single();
            Assert.AreEqual("入力してください。", label.Text);
            // The linear layout: the 24 px icon at the padding, the label filling the rest.
            Assert.AreEqual(new Rectangle(32, 8, popup.ClientSize.Width - 40, popup.ClientSize.Height - 16), label.Bounds);
            // The popup's top-left corner is at the box's bottom-left corner in screen
            // coordinates.
            Assert.AreEqual(box.PointToScreen(new Point(0, box.ClientSize.Height)), popup.Location);
            // As large as its padding, symbol box and one line of message.
            Size text = TextRenderer.MeasureText(label.Text, popup.Font);
            Assert.AreEqual(new Size(16 + 24 + text.Width, 16 + System.Math.Max(24, text.Height)), popup.ClientSize);

            // Once the text is non-empty again the check passes and the popup hides, which the
            // test reads at once without pumping.
            box.Text = "b";
            Assert.IsFalse(popup.Visible);
            owner.Close();
        }

        internal class TestListView : EnhancedListView
        {
            /// <summary>
            /// These wrappers call the protected handlers directly, so clicks and column clicks can
            /// be tested without real mouse input.
            /// </summary>
            public void ClickAt(Point aPoint) => OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, aPoint.X, aPoint.Y, 0));

            public void ClickColumn(int anIndex) => OnColumnClick(new ColumnClickEventArgs(anIndex));

            public void DrawCell(Graphics aGraphics, int aColumnIndex)
            {
                ListViewItem.ListViewSubItem subItem = Items[0].SubItems[aColumnIndex];
                OnDrawSubItem(new DrawListViewSubItemEventArgs(aGraphics, subItem.Bounds, Items[0], subItem, 0, aColumnIndex, Columns[aColumnIndex], 0));
            }

            public void DrawHeader(Graphics aGraphics, int aColumnIndex) => OnDrawColumnHeader(new DrawListViewColumnHeaderEventArgs(aGraphics, new Rectangle(0, 0, Columns[aColumnIndex].Width, 20), aColumnIndex, Columns[aColumnIndex], 0, ForeColor, BackColor, Font));
        }

        internal static TestListView CreateListView(Form anOwner)
        {
            // Column 0 is a narrow 24 px check column and column 1 holds names; rows are added as
            // "b" then "a", so a string sort visibly reorders them.
            var view = new TestListView { CheckBoxes = true, Size = new Size(200, 150) };
            view.Columns.Add("", 24);
            view.Columns.Add("名前", 100);
            view.Items.Add(new ListViewItem(new[] { "", "b" }));
            view.Items.Add(new ListViewItem(new[] { "", "a" }));
            // One sort kind per column: column 0 sorts by check state, column 1 by text.
            view.SortKinds = new[] { SortKind.Check, SortKind.String };
            anOwner.Controls.Add(view);
            Pump(() => false, 200);
            return view;
        }

        [Test]
        public void EnhancedListViewChecksAndSorts()
        {
            var owner = Show();
            var view = CreateListView(owner);
            ListViewItem first = view.Items[0];
            Rectangle cell = first.GetBounds(ItemBoundsPortion.Entire);
            // The click lands 5 px into the row, inside the 24 px check column, which is expected
            // to toggle the check box of the first row ("b").
            view.ClickAt(new Point(cell.X + 5, cell.Y + cell.Height / 2));
            Assert.IsTrue(first.Checked);

            view.ClickColumn(1);
            Assert.AreEqual("a", view.Items[0].SubItems[1].Text);
            // Sorting by check state puts the checked "b" row back on top, even though the string
            // sort just put "a" first.
            view.ClickColumn(0);
            Assert.AreEqual("b", view.Items[0].SubItems[1].Text, "checked rows first");
            owner.Close();
        }

        internal class TestDragDropSuppoter : DragDropSuppoter<string>
        {
            public TestDragDropSuppoter(EnhancedTreeView<string> aView) : base(aView) { }

            public void Drop(TreeNode aNode, TreeNode aTargetNode)
            {
                Rectangle bounds = aTargetNode.Bounds;
                // The target is the centre of the target node, turned into screen coordinates
                // because DragEventArgs carries screen positions.
                Point point = View.PointToScreen(new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
                // The data object wraps the dragged TreeNode itself, and Move is both the allowed
                // and the chosen effect.
                OnDragDrop(View, new DragEventArgs(new DataObject(aNode), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.Move));
            }
        }

        private static TreeNode Node(string aName, TreeElementKind aKind, params TreeNode[] someChildren)
        {
            // The Tag holds a TreeElement with the node's name and kind, so the helper can tell
            // folders from files.
            return new TreeNode(aName, someChildren) { Tag = new TreeElement<string>(aName, aKind) };
        }

        [Test]
        public void DragDropSuppoterMovesANestedNode()
        {
            var view = new EnhancedTreeView<string> { Size = new Size(200, 150) };
            TreeNode file = Node("f", TreeElementKind.File);
            TreeNode target = Node("C", TreeElementKind.Folder);
            // The file sits two levels deep (A, then B), so the move has to detach it from a
            // nested parent, not only from the root level.
            view.Nodes.Add(Node("A", TreeElementKind.Folder, Node("B", TreeElementKind.Folder, file)));
            view.Nodes.Add(target);
            view.ExpandAll();
            var owner = Show(view);

            new TestDragDropSuppoter(view).Drop(file, target);
            Assert.AreEqual("f", target.Nodes.Cast<TreeNode>().Single().Text);
            Assert.AreEqual(0, view.Nodes[0].Nodes[0].Nodes.Count, "moved, not copied");
            owner.Close();
        }

        [Test]
        public void BorderLayoutEnginePlacesControls()
        {
            // Worked layout with client 400 x 300 and padding 5: north at x 5 + 2 = 7, width 400 -
            // 10 - 4 = 386; south at y 300 - 5 - 3 - 40 = 252, x 8, width 384.
            var form = new ExtendableForm { LayoutEngine = new BorderLayoutEngine(), ClientSize = new Size(400, 300), Padding = new Padding(5) };
            var north = new Panel { Height = 40, Margin = new Padding(2) };
            var south = new Panel { Height = 40, Margin = new Padding(3) };
            var west = new Panel { Width = 80, Margin = new Padding(0) };
            var center = new Panel { Margin = new Padding(0) };
            form.Add(north, BorderLayoutControlKind.North);
            form.Add(south, BorderLayoutControlKind.South);
            form.Add(west, BorderLayoutControlKind.West);
            form.Add(center);
            form.Show();
            Pump(() => false, 200);

            Assert.AreEqual(new Rectangle(7, 7, 386, 40), north.Bounds);
            Assert.AreEqual(new Rectangle(8, 252, 384, 40), south.Bounds);
            // West starts below north's bottom margin (5 + 2 + 40 + 2 = 49) and ends above south's
            // top margin (252 - 3 = 249), which gives height 200.
            Assert.AreEqual(new Rectangle(5, 49, 80, 200), west.Bounds);
            // Center takes what is left to the right of west: x 5 + 80 = 85, width 395 - 85 = 310,
            // with the same height as west.
            Assert.AreEqual(new Rectangle(85, 49, 310, 200), center.Bounds);
            form.Close();
        }

        [Test]
        public void MagnifierBoxScalesTheScreenUnderTheCursor()
        {
            // A red bar 2 px wide on white, with the cursor on it.
            var bar = new Panel { BackColor = Color.Red, Bounds = new Rectangle(100, 50, 2, 100) };
            var owner = Show(bar);
            owner.BackColor = Color.White;
            var magnifier = new MagnifierBox(new Size(230, 130), 10) { IsVisibleCursorLocation = false };
            var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(500, 300), ClientSize = magnifier.Size, FormBorderStyle = FormBorderStyle.None };
            form.Controls.Add(magnifier);
            form.Show();
            Pump(() => false, 300);
            // The cursor is put on the middle of the bar, so the bar should appear at the centre
            // of the magnified image, around x 115.
            Cursor.Position = bar.PointToScreen(new Point(1, 50));
            magnifier.Refresh();
            Pump(() => false, 300);

            using (var screen = new Bitmap(230, 130))
            {
                using (Graphics graphics = Graphics.FromImage(screen))
                {
                    // The magnifier's on-screen pixels are read back, so the check covers what was
                    // actually drawn, not the control's state.
                    graphics.CopyFromScreen(magnifier.PointToScreen(Point.Empty), Point.Empty, screen.Size);
                }
                // 26 x 16 screen pixels fill 230 x 130: the bar is drawn about 18 px wide in the
                // middle (libgdiplus smooths its edges).
                int red = Enumerable.Range(0, 230).Count(x => screen.GetPixel(x, 65).R > 200 && screen.GetPixel(x, 65).G < 128);
                Assert.That(red, Is.InRange(15, 21));
                // The centre pixel of the 230 x 130 view must be fully red, because that is where
                // the cursor and the bar are.
                Assert.AreEqual(Color.Red.ToArgb(), screen.GetPixel(115, 65).ToArgb());
            }
            form.Close();
            owner.Close();
        }

        [Test]
        public void FormExtenderMakesTheFormTransparent()
        {
            var owner = Show();
            owner.SetTransparent(0.5);
            Assert.IsTrue(owner.AllowTransparency);
            // The expected value is compared as it is stored on the form's top-level X window,
            // which ReadOpacity looks up.
            Assert.AreEqual(0x7F7F7F7FL, X11.ReadOpacity(owner.Handle));
            owner.Close();
        }

        [Test]
        public void ErrorNoticePopupShowsBesideTheControl()
        {
            var box = new TextBox { Location = new Point(20, 20) };
            var owner = Show(box);
            var popup = new ErrorNoticePopup();
            popup.Show(box, "エラー", "数値を入力してください。");
            Assert.AreEqual("数値を入力してください。", popup.Message);
            // The popup opens 8 px to the right of the box's right edge and 8 px above its top
            // edge, in screen coordinates.
            Assert.AreEqual(box.PointToScreen(new Point(box.Width + 8, -8)), popup.Location);
            popup.Close();
            Assert.IsFalse(popup.Visible);
            owner.Close();
        }

        [Test]
        public void ResourceProviderLoadsTheImages()
        {
            // Each bitmap must load with the size its name gives, which shows the resource was
            // found and decoded.
            Assert.AreEqual(new Size(16, 16), ResourceProvider.Alert16x16Bitmap.Size);
            Assert.AreEqual(new Size(50, 50), ResourceProvider.WaitAnimation50x50SizeImage.Size);
        }

        /// <summary>The X server, where the test needs what a window manager would do or see.</summary>
        private static class X11
        {
            [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr aName);
            [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr aDisplay);
            [DllImport("libX11.so.6")] private static extern IntPtr XInternAtom(IntPtr aDisplay, string aName, bool onlyIfExists);
            [DllImport("libX11.so.6")] private static extern int XQueryTree(IntPtr aDisplay, IntPtr aWindow, out IntPtr aRoot, out IntPtr aParent, out IntPtr someChildren, out int aCount);
            [DllImport("libX11.so.6")] private static extern int XSetInputFocus(IntPtr aDisplay, IntPtr aWindow, int aRevertTo, IntPtr aTime);
            [DllImport("libX11.so.6")] private static extern int XGetWindowProperty(IntPtr aDisplay, IntPtr aWindow, IntPtr anAtom, IntPtr anOffset, IntPtr aLength, bool isDelete, IntPtr aType, out IntPtr anActualType, out int aFormat, out IntPtr anItemCount, out IntPtr aRest, out IntPtr aProperty);

            /// <summary>Gives the window the keyboard focus, as a window manager would on a click.</summary>
            public static void Focus(IntPtr aWindow)
            {
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                // In Xlib a revert-to value of 2 is RevertToParent and a zero time is CurrentTime;
                // the display connection is opened and closed around this one request.
                XSetInputFocus(display, aWindow, 2, IntPtr.Zero);
                XCloseDisplay(display);
            }

            public static long ReadOpacity(IntPtr aWindow)
            {
                IntPtr display = XOpenDisplay(IntPtr.Zero);
                try
                {
                    // The form's handle may lie below another window, so the loop climbs parents
                    // until the one whose parent is the root, and the property is read there.
                    XQueryTree(display, aWindow, out IntPtr root, out IntPtr parent, out _, out _);
                    while (parent != root)
                    {
                        aWindow = parent;
                        XQueryTree(display, aWindow, out root, out parent, out _, out _);
                    }
                    // One 32-bit item is requested from offset 0, of any type; a count of zero
                    // means the property is not set, and -1 is returned.
                    XGetWindowProperty(display, aWindow, XInternAtom(display, "_NET_WM_WINDOW_OPACITY", false), IntPtr.Zero, (IntPtr)1, false, IntPtr.Zero, out _, out _, out IntPtr count, out _, out IntPtr property);
                    // Xlib returns format-32 items as C longs, which take 8 bytes on a 64-bit
                    // system, so the value is read as an Int64.
                    return count == IntPtr.Zero ? -1 : Marshal.ReadInt64(property);
                }
                finally
                {
                    XCloseDisplay(display);
                }
            }
        }
    }
}
