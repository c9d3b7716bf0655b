/*
 * Base for services built around one ExtendableForm, which is created on demand and created again
 * once it is disposed. Show, Hide and Close each raise a cancellable Showing, Hiding or Closing
 * event first and stop if any handler sets Cancel. Otherwise they act on the form and then raise
 * Shown, Hidden or Closed. Handlers for all six events live in one EventHandlerList keyed by event
 * name. The constructor runs the derived Build and then Initialize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Services
{

	public abstract class ServiceBase
	{

		/// <summary>
		/// Created on first use by EventHandlers and shared by all six events.
		/// </summary>
		private EventHandlerList _eventHandlers;
		/// <summary>
		/// 大元のフォームです。
		/// </summary>
		private ExtendableForm _form;

		public ServiceBase()
		{
			// These abstract calls run the derived overrides before the derived constructor body,
			// so the overrides must not rely on state that body sets.
			this.Build();
			this.Initialize();
		}

		public Rectangle Bounds
		{
			get
			{
				return this.Form.Bounds;
			}
			set
			{
				this.Form.Bounds = value;
			}
		}

		public virtual bool IsVisible
		{
			get
			{
				return this.Form.Visible;
			}
		}

		protected ExtendableForm Form
		{
			get
			{
				// A null, disposing or disposed form is replaced by a new one, so Bounds,
				// IsVisible and Show keep working, but settings made on the old form do not carry
				// over.
				if (_form == null || _form.Disposing || _form.IsDisposed)
				{
					//次回用
					_form = new ExtendableForm();
				}
				return _form;
			}
		}

		protected EventHandlerList EventHandlers
		{
			get
			{
				if (_eventHandlers == null)
				{
					_eventHandlers = new EventHandlerList();
				}
				return _eventHandlers;
			}
		}

		public virtual void Close()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.OnClosing(e);
			if (e.Cancel)
			{
				return;
			}
			// Closed is raised only after the form has closed; a cancelled Closing skips both the
			// close and Closed.
			this.Form.Close();
			this.OnClosed(EventArgs.Empty);
		}
		public virtual void Show()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.OnShowing(e);
			if (e.Cancel)
			{
				return;
			}
			// ShowDialog blocks until the dialog is closed or hidden, so Shown is raised only
			// after that, not when the form first appears.
			this.Form.ShowDialog();
			this.OnShown(EventArgs.Empty);
		}
		public virtual void Hide()
		{
			CancelEventArgs e = new CancelEventArgs();
			this.OnHiding(e);
			if (e.Cancel)
			{
				return;
			}
			this.Form.Hide();
			this.OnHidden(EventArgs.Empty);
		}

		protected void OnShowing(CancelEventArgs anEventArgs)
		{
			// The as cast gives null when no one has subscribed, and then nothing is raised;
			// handlers run synchronously and can set Cancel on the args the caller checks
			// afterwards.
			EventHandler<CancelEventArgs> eventHandler = this.EventHandlers[nameof(Showing)] as EventHandler<CancelEventArgs>;
			if (eventHandler != null)
			{
				eventHandler(this, anEventArgs);
			}
		}
		protected void OnHiding(CancelEventArgs anEventArgs)
		{
			EventHandler<CancelEventArgs> eventHandler = this.EventHandlers[nameof(Hiding)] as EventHandler<CancelEventArgs>;
			if (eventHandler != null)
			{
				eventHandler(this, anEventArgs);
			}
		}
		protected void OnClosing(CancelEventArgs anEventArgs)
		{
			EventHandler<CancelEventArgs> eventHandler = this.EventHandlers[nameof(Closing)] as EventHandler<CancelEventArgs>;
			if (eventHandler != null)
			{
				eventHandler(this, anEventArgs);
			}
		}

		protected void OnClosed(EventArgs anEmptyArgs)
		{
			EventHandler eventHandler = this.EventHandlers[nameof(Closed)] as EventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, anEmptyArgs);
			}
		}
		protected void OnHidden(EventArgs anEmptyArgs)
		{
			EventHandler eventHandler = this.EventHandlers[nameof(Hidden)] as EventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, anEmptyArgs);
			}
		}
		protected void OnShown(EventArgs anEmptyArgs)
		{
			EventHandler eventHandler = this.EventHandlers[nameof(Shown)] as EventHandler;
			if (eventHandler != null)
			{
				eventHandler(this, anEmptyArgs);
			}
		}

		public event EventHandler<CancelEventArgs> Hiding
		{
			// Synchronized locks on this instance, so adds and removes from several threads cannot
			// interleave on the shared list; the key is the constant string from nameof, the same
			// one used when the event is raised.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				EventHandlers.AddHandler(nameof(Hiding), value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				EventHandlers.RemoveHandler(nameof(Hiding), value);
			}
		}
		public event EventHandler<CancelEventArgs> Showing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				EventHandlers.AddHandler(nameof(Showing), value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				EventHandlers.RemoveHandler(nameof(Showing), value);
			}
		}
		public event EventHandler<CancelEventArgs> Closing
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				EventHandlers.AddHandler(nameof(Closing), value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				EventHandlers.RemoveHandler(nameof(Closing), value);
			}
		}
		public event EventHandler Shown
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				EventHandlers.AddHandler(nameof(Shown), value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				EventHandlers.RemoveHandler(nameof(Shown), value);
			}
		}
		public event EventHandler Hidden
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				EventHandlers.AddHandler(nameof(Hidden), value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				EventHandlers.RemoveHandler(nameof(Hidden), value);
			}
		}
		public event EventHandler Closed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				EventHandlers.AddHandler(nameof(Closed), value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				EventHandlers.RemoveHandler(nameof(Closed), value);
			}
		}

		/// <summary>
		/// Called by the base constructor right after Build.
		/// </summary>
		public abstract void Initialize();
		protected abstract void Build();
	}
}
