/*
 * Static helpers for Windows Forms controls: reading window metrics from User32, capturing
 * controls or the primary screen into bitmaps, painting frames and fills straight onto a control's
 * client area, measuring sizes across sets of controls, reading the handlers attached to an event
 * by reflection, and inserting a child at a chosen position. The painting methods share one
 * pattern. Each draws into a buffer from the current BufferedGraphicsContext and then renders it
 * onto a Graphics made by CreateGraphics. No state is kept between calls.
 */
namespace Velvotec.Libraries.UI
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Reflection;
    using System.Windows.Forms;

	using Velvotec.Libraries.Collections;
	using Velvotec.Libraries.UI.Devices;
	using Velvotec.Libraries.UI.Drawing;

    using Velvotec.Assertions;

    using global::Windows.APIs.User32;

	public static class ControlUtility
	{
        #region メンバ静的プロパティ

        /// <summary>
        /// Height in pixels of a window caption bar, read from the system on each access.
        /// </summary>
        public static int CaptionBarHeight
        {
			get
			{
				return User32Api.GetSystemMetrics(SystemMetricsType.SM_CYCAPTION);
			}
        }

        /// <summary>
        /// Vertical thickness in pixels of a sizable window's frame, read anew on each access.
        /// </summary>
        public static int DraggableWindowFrameYWidth
        {
			get
			{
                return User32Api.GetSystemMetrics(SystemMetricsType.SM_CYFRAME);
			}
        }

        /// <summary>
        /// Horizontal thickness in pixels of a sizable window's frame, read anew on each access.
        /// </summary>
        public static int DraggableWindowFrameXWidth
        {
			get
			{
                return User32Api.GetSystemMetrics(SystemMetricsType.SM_CXFRAME);
			}
        }

        #endregion

        #region メンバ静的メソッド

		public static Bitmap CreatePrimaryScreenBitmap()
		{
            // Hands the primary screen's bounds to BitmapUtility, which builds the bitmap.
            return BitmapUtility.CreatePrimaryScreenBitmap(Devices.Screen.PrimaryScreen.Bounds);
		}

		public static Bitmap CreateBitmap(Control aControl)
		{
            // Uses the control's full size placed at the origin, so the bitmap is exactly as large
            // as the control.
            return CreateBitmap(aControl, new Rectangle(Point.Empty, aControl.Size));
		}

		public static Bitmap CreateBitmap(Control aControl, Rectangle aRectangle)
		{
            Expects.ForArgument.That(aControl, "aControl").IsNotNull();
			// The rectangle sets the bitmap's size, and its location is where DrawToBitmap places
			// the control inside it. For example, (10, 10, 100, 50) gives a 100 by 50 bitmap with
			// the control drawn from (10, 10), so the control's right and bottom edges are cut
			// off.
			Bitmap retVal = new Bitmap(aRectangle.Width, aRectangle.Height);

			aControl.DrawToBitmap(retVal, aRectangle);

			return retVal;
		}

        [Obsolete("このメンバは動作が保証されていません。", true)]
        public static bool CanSee(Control aControl)
        {
            // A null, hidden or not yet created control counts as not visible.
            if ((aControl == null) || (!aControl.Visible) || (!aControl.Created))
            {
                return false;
            }

            // A top-level control counts as visible when its bounds touch any screen. A child is
            // tested only against its parent's client area, not against the screens or any further
            // ancestors.
            if (aControl.Parent == null)
            {
                foreach (System.Windows.Forms.Screen screen in Devices.Screen.Screens)
                {
                    if (screen.Bounds.IntersectsWith(aControl.Bounds))
                    {
                        return true;
                    }
                }
            }
            else
            {
                Control parentControl = aControl.Parent;
                Rectangle parentRect = parentControl.ClientRectangle;
                if (!parentRect.IntersectsWith(aControl.Bounds))
                {
                    return false;
                }
            }
            return true;
        }

        public static void DrawFrame(Control aTargetControl, Color aColor)
		{
            // Wraps the color in a one-pixel pen.
            DrawFrame(aTargetControl, new Pen(aColor, 1.0f));
		}

        public static void DrawFrame(Control aTargetControl, Pen aPen)
        {
            Asserts.ForArgument.That(aTargetControl, "aTargetControl").InstanceIsCreated();
            Asserts.ForArgument.That(aPen, "aPen").InstanceIsCreated();

			// The frame is drawn into an off-screen buffer sized to the client rectangle and is
			// copied to the control only by Render; without that call nothing appears.
			BufferedGraphicsContext context = BufferedGraphicsManager.Current;
			// Drawing happens outside the control's Paint handling, so a later repaint of the
			// control can cover it.
			using (Graphics graphics = aTargetControl.CreateGraphics())
			using (BufferedGraphics buffer = context.Allocate(graphics, aTargetControl.ClientRectangle))
			{
                GraphicsUtility.DrawFrame(buffer.Graphics, aTargetControl.ClientSize, aPen);

				buffer.Render();
			}
        }

        public static void DrawRoundedFrame(Control aTargetControl, Pen aPen, int aRoundRadius)
        {
            DrawRoundedFrame(aTargetControl, aPen, aRoundRadius, CornerLocationFlags.All);
        }

        public static void DrawRoundedFrame(Control aTargetControl, Pen aPen, int aRoundRadius, CornerLocationFlags anCornerLocationFlags)
        {
            Asserts.ForArgument.That(aTargetControl, "aTargetControl").InstanceIsCreated();
            Asserts.ForArgument.That(aPen, "aPen").InstanceIsCreated();
            Asserts.ForArgument.That(aRoundRadius, "aRoundRadius").IsGreaterThanMinus();
            // With no corner selected, nothing is drawn and no graphics are allocated.
            if (anCornerLocationFlags == CornerLocationFlags.None)
            {
                return;
            }

			BufferedGraphicsContext context = BufferedGraphicsManager.Current;
			using (Graphics graphics = aTargetControl.CreateGraphics())
			using (BufferedGraphics buffer = context.Allocate(graphics, aTargetControl.ClientRectangle))
			{
				// The path follows the client size and rounds only the flagged corners with the
				// given radius.
				GraphicsPath rectanglePath = GraphicsPathUtility.CreateRoundedRectanglePath(aTargetControl.ClientSize, aRoundRadius, anCornerLocationFlags);
                buffer.Graphics.DrawPath(aPen, rectanglePath);

				buffer.Render();
			}
        }

		public static Rectangle GetScreenRectangle(Control aControl)
		{
			Expects.ForArgument.That(aControl, "aControl").IsNotNull();

			// Only a control hosted on a form is converted to screen coordinates, through its parent
			// (Bounds is in the parent's coordinates); otherwise Bounds is returned unchanged.
			if (aControl.FindForm() != null && aControl.Parent != null)
			{
				return aControl.Parent.RectangleToScreen(aControl.Bounds);
			}
			return aControl.Bounds;
		}

        /// <summary>
        /// Returns 0 for an empty sequence. Otherwise the first control seeds the minimum, so
        /// heights 30, 20 and 25 give 20.
        /// </summary>
        public static int GetShortestHeight(IEnumerable<Control> someControls)
        {
            if (someControls == null)
            {
                throw new ArgumentNullException("someControls");
            }

            int shortestHeight = 0;
            bool firstCheck = true;
            foreach (Control control in someControls)
            {
                if (firstCheck)
                {
                    shortestHeight = control.Height;
                    firstCheck = false;
                }
                else
                {
                    if (control.Height < shortestHeight)
                    {
                        shortestHeight = control.Height;
                    }
                }
            }
            return shortestHeight;
        }

        /// <summary>
        /// Same scheme as GetShortestHeight, applied to Width.
        /// </summary>
        public static int GetShortestWidth(IEnumerable<Control> someControls)
        {
            if (someControls == null)
            {
                throw new ArgumentNullException("someControls");
            }

            int shortestWidth = 0;
            bool firstCheck = true;
            foreach (Control control in someControls)
            {
                if (firstCheck)
                {
                    shortestWidth = control.Width;
                    firstCheck = false;
                }
                else
                {
                    if (control.Width < shortestWidth)
                    {
                        shortestWidth = control.Width;
                    }
                }
            }
            return shortestWidth;
        }

        /// <summary>
        /// Starts at 0, so an empty sequence gives 0. Widths 40, 90 and 60 give 90.
        /// </summary>
        public static int GetLongestWidth(IEnumerable<Control> someControls)
        {
            if (someControls == null)
            {
                throw new ArgumentNullException("someControls");
            }

            int longestWidth = 0;
            foreach (Control control in someControls)
            {
                if (longestWidth < control.Width)
                {
                    longestWidth = control.Width;
                }
            }
            return longestWidth;
        }

        /// <summary>
        /// Same scheme as GetLongestWidth, applied to Height.
        /// </summary>
        public static int GetLongestHeight(IEnumerable<Control> someControls)
        {
            if (someControls == null)
            {
                throw new ArgumentNullException("someControls");
            }

            int longestHeight = 0;
            foreach (Control control in someControls)
            {
                if (longestHeight < control.Height)
                {
                    longestHeight = control.Height;
                }
            }
            return longestHeight;
        }

        /// <summary>
        /// Looks only at the direct children in Controls, not their descendants. A container with
        /// no children gives 0.
        /// </summary>
        public static int GetChildControlsLongestWidth(Control aContainerControl)
        {
            if (aContainerControl == null)
            {
                throw new ArgumentNullException("aContainerControl");
            }

            int longestWidth = 0;
            foreach (Control control in aContainerControl.Controls)
            {
                if (longestWidth < control.Width)
                {
                    longestWidth = control.Width;
                }
            }
            return longestWidth;
        }

        /// <summary>
        /// Same as GetChildControlsLongestWidth, applied to Height.
        /// </summary>
        public static int GetChildControlsLongestHeight(Control aContainerControl)
        {
            if (aContainerControl == null)
            {
                throw new ArgumentNullException("aContainerControl");
            }

            int longestHeight = 0;
            foreach (Control control in aContainerControl.Controls)
            {
                if (longestHeight < control.Height)
                {
                    longestHeight = control.Height;
                }
            }
            return longestHeight;
        }

        /// <summary>
        /// Finds an event's handlers by reflection. It scans non-public fields from the object's
        /// own type up through each base type and returns a list built from the first non-null
        /// delegate's invocation list. It returns an empty list when no field matches.
        /// </summary>
        public static Velvotec.Libraries.Collections.List<Delegate> GetRegistedDelegates(object aTargetObject, string anEventName)
        {
            if (aTargetObject == null)
            {
                throw new ArgumentNullException("aTargetObject");
            }
            if (anEventName == null)
            {
                throw new ArgumentNullException("anEventName");
            }
            // A blank or whitespace-only event name yields an empty list rather than an exception.
            if (anEventName.Trim().Length == 0)
            {
                return new Velvotec.Libraries.Collections.List<Delegate>();
            }
            Type type = aTargetObject.GetType();
            do
            {
                foreach (FieldInfo fieldInfo in type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static))
                {
                    // Names are compared in lower case. For "Click", the fields click, _click and
                    // _clickevent hold the delegate directly, while eventclick is used as a key
                    // into the Events list.
                    string str = fieldInfo.Name.ToLower();
                    Delegate @delegate = null;
                    if ((str == anEventName.ToLower()) || (str == ("_" + anEventName.ToLower())) || (str == ("_" + anEventName.ToLower() + "event")))
                    {
                        @delegate = fieldInfo.GetValue(aTargetObject) as Delegate;
                    }
                    else if (str == ("event" + anEventName.ToLower()))
                    {
                        // The Events property is looked up on the object's actual type, not on the
                        // type currently being scanned.
                        System.ComponentModel.EventHandlerList eventHandlerList = (System.ComponentModel.EventHandlerList)aTargetObject.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy).GetValue(aTargetObject, null);
                        @delegate = eventHandlerList[fieldInfo.GetValue(aTargetObject)];
                    }
                    // A matching field that holds null does not stop the search; scanning
                    // continues with later fields and base types.
                    if (@delegate != null)
                    {
                        return new Velvotec.Libraries.Collections.List<Delegate>(@delegate.GetInvocationList());
                    }
                }
                type = type.BaseType;
            }
            while (type != null);
            return new Velvotec.Libraries.Collections.List<Delegate>();
        }

        public static void Fill(Control aTargetControl, Color aColor)
        {
            if (aTargetControl == null)
            {
                throw new ArgumentNullException("aTargetControl");
            }

			// Uses the same buffered pattern as DrawFrame, filling the client area with the color.
			BufferedGraphicsContext context = BufferedGraphicsManager.Current;
			using (Graphics graphics = aTargetControl.CreateGraphics())
			using (BufferedGraphics buffer = context.Allocate(graphics, aTargetControl.ClientRectangle))
			{
                GraphicsUtility.Fill(buffer.Graphics, aTargetControl.ClientSize, aColor);

				buffer.Render();
			}
        }

        public static void Insert(Control aTargetControl, Control aNewControl, int anIndex)
        {
            if (aTargetControl == null)
            {
                throw new ArgumentNullException("aTargetControl");
            }
            if (aNewControl == null)
            {
                throw new ArgumentNullException("aNewControl");
            }
            // Only negative indexes are rejected here.
            if (anIndex <= -1)
            {
                throw new ArgumentOutOfRangeException("anIndex", "-1 以下です");
            }
            // Add puts the control at the end of the collection first. SetChildIndex then moves it
            // to the requested position, which also sets its z-order.
            aTargetControl.Controls.Add(aNewControl);
            aTargetControl.Controls.SetChildIndex(aNewControl, anIndex);
        }

        #endregion
    }
}
