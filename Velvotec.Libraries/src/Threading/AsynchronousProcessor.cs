/*
 * Runs an AsynchronousAction on a BackgroundWorker and reports the outcome through the Completed,
 * Canceled, ExceptionThrown and ProgressChanged events. Start resets the per-run state, wires
 * DoWork and a completion handler, then launches the worker. DoWork calls the action with a lazily
 * built AsynchronousActionArgument, and marshals that call onto ProcessingControl's thread when
 * that control is set and created. An exception from the action is stored and raised only when the
 * worker completes. Before the outcome event fires, the worker is disposed and cleared, so the
 * next Start builds a fresh one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Velvotec.Libraries.Threading
{
	public class AsynchronousProcessor
	{
        #region Members.

        private void StartControlProcessing()
        {
            var aCount = new object[] { ActionArgument };
            ProcessingControl.FindForm().Invoke(Action, aCount);
        }

        private void processingForControl()
        {
            Action.DynamicInvoke(ActionArgument);
        }

        /// <summary>
        /// When this is set and its handle is created, DoWork runs the whole action through this
        /// control's Invoke, so the action executes on the control's thread instead of the worker
        /// thread.
        /// </summary>
        public Control ProcessingControl
        {
            get
            {
                return _processingControl;
            }
            set
            {
                if (value == _processingControl)
                    return;

                _processingControl = value;
            }
        }

        private delegate void ProcessingHandler();

        private delegate void controlProcessingHandler();

        #endregion

        #region Fields.

        private AsynchronousAction _action;
		private AsynchronousActionArgument _actionArgument;
		private object _argumentObject;

		private EventHandler _canceled;
		
		private EventHandler _completed;

		private Exception _exception;
		private EventHandler<ExceptionEventArgs> _exceptionThrown;
		private bool _hasRequestCancelFromMaster;

		private EventHandler<ProgressingEventArgs> _progressChanged;

		private BackgroundWorker _worker;
		#endregion

		#region Property.

		/// <summary>
		/// Shared by all instances and created on the first read of Pool.
		/// </summary>
		private static AsynchronousProcessorPool _pool;
        private Control _processingControl;

        public static AsynchronousProcessorPool Pool
		{
			get
			{
				if ( _pool == null )
				{
					_pool = new AsynchronousProcessorPool();
				}
				return _pool;
			}
		}
		#endregion

		#region Constructors.

		public AsynchronousProcessor ( )
		{
		}

		public AsynchronousProcessor ( Object anArgumentObject )
			: this ( anArgumentObject, null )
		{
		}

		public AsynchronousProcessor ( Object anArgumentObject, AsynchronousAction anAction )
		{
			this._argumentObject = anArgumentObject;
			this._action = anAction;
		}
		#endregion

		#region Properties.

		/// <summary>
		/// Both accessors are Synchronized, so they lock on this instance, the same lock the event
		/// accessors take.
		/// </summary>
		public AsynchronousAction Action
		{
			[MethodImpl ( MethodImplOptions.Synchronized )]
			get
			{
				return this._action;
			}
			[MethodImpl ( MethodImplOptions.Synchronized )]
			set
			{
				this._action = value;
			}
		}

		/// <summary>
		/// Reading this after Start and before DoWork builds the new run's argument early through
		/// ActionArgument.
		/// </summary>
		public Object ResultObject
		{
			get
			{
				return this.ActionArgument.ResultObject;
			}
		}

		/// <summary>
		/// Setting both the live argument and _argumentObject lets the value survive the next
		/// Start(), which discards the argument and rebuilds it from _argumentObject.
		/// </summary>
		public Object ArgumentObject
		{
			get
			{
				return this.ActionArgument.ArgumentObject;
			}
			set
			{
				this.ActionArgument.ArgumentObject = value;
				this._argumentObject = value;
			}
		}

		public int CompletedPercentage
		{
			get
			{
				return this.ActionArgument.ProgressingPercentage;
			}
		}

		/// <summary>
		/// Worker creates an idle worker when none exists, so this returns false once a finished
		/// run has cleared _worker.
		/// </summary>
		public bool IsProcessing
		{
			get
			{
				return this.Worker.IsBusy;
			}
		}

		/// <summary>
		/// Built lazily from _argumentObject, and its ProgressChanged is forwarded to this
		/// processor's ProgressChanged. Start nulls the field, so each run gets a fresh argument
		/// and a previous cancel request does not carry over.
		/// </summary>
		private AsynchronousActionArgument ActionArgument
		{
			get
			{
				if ( this._actionArgument == null )
				{
					this._actionArgument = new AsynchronousActionArgument ( this._argumentObject );
					this._actionArgument.ProgressChanged += ( (sender,e) => OnProgressChangedEvent ( e ) );
				}
				return this._actionArgument;
			}
		}

		private BackgroundWorker Worker
		{
			get
			{
				if ( this._worker == null )
				{
					this._worker = new BackgroundWorker ( );
					this._worker.WorkerSupportsCancellation = true;
					// Progress reaches listeners through the action argument's ProgressChanged,
					// not through the worker's ReportProgress.
					this._worker.WorkerReportsProgress = false;
				}
				return this._worker;
			}
		}
		#endregion

		#region Operations.

		[STAThread]
		public void Start ( )
		{
			this.Start ( this._argumentObject );
		}

		[STAThread]
		public virtual void Start ( Object anArgumentObject )
		{
			// With no action, nothing starts and no event is raised.
			if ( this._action == null )
				return ;

			// A run that is still in progress keeps its worker, handlers and argument; the
			// caller is told through ExceptionThrown that this start did not happen.
			if ( this._worker != null && this._worker.IsBusy )
			{
				OnExceptionThrownEvent ( new ExceptionEventArgs ( new InvalidOperationException ( "The previous run is still in progress." ) ) );
				return ;
			}

			try
			{
				if ( this.Worker.CancellationPending )
				{
					this.Worker.CancelAsync ( );
				}
			}
			catch
			{
			}

			// These are cleared before the handlers are wired so that a previous run's exception
			// or argument cannot reach this run's completion handler.
			this._exception = null;
			this._actionArgument = null;
			this._argumentObject = anArgumentObject;

			// Removing before adding leaves exactly one DoWork subscription when the same worker
			// object is reused.
			this.Worker.DoWork -= this.OnWorkerOnDoWork;
			this.Worker.DoWork += this.OnWorkerOnDoWork;

			// Disposes and clears the worker first, then raises one of three events. A stored
			// exception wins over cancellation: if the action throws, DoWork sets both _exception
			// and Cancel, and only ExceptionThrown fires.
			this.Worker.RunWorkerCompleted += ( (sender,e)=>
                                          {
                                              if (this._worker != null)
                                              {
                                                  this._worker.Dispose();
                                              }
                                              this._worker = null;

                                              if (this._exception != null)
                                              {
                                                  OnExceptionThrownEvent(new ExceptionEventArgs(this._exception));
                                              }
                                              else if (e.Cancelled && !this._hasRequestCancelFromMaster)
                                              {
                                                  OnCanceledEvent(EventArgs.Empty);
                                              }
                                              else
                                              {
                                                  OnCompletedEvent(EventArgs.Empty);
                                              }
                                          });

			try
			{
				this.Worker.RunWorkerAsync ( );
			}
			catch
			{
				// If the launch throws, the worker is dropped so the next Start creates a new one;
				// no event reports this failure.
				this.Worker.CancelAsync ( );
				this.Worker.Dispose ( );
				this._worker = null;
			}
		}

		[STAThread]
		private void OnWorkerOnDoWork ( Object sender, DoWorkEventArgs doWorkEventArgs )
		{
			try
			{
			    if (ProcessingControl != null && ProcessingControl.IsCreated())
			    {
			        // Invoke blocks the worker thread until the delegate finishes on the control's
			        // thread, so the action and the cancel check both run there.
			        ProcessingControl.Invoke(new ProcessingHandler(delegate
			                       {
			                           Action(ActionArgument);
			                           if (ActionArgument.HasCancelRequest)
			                           {
			                               doWorkEventArgs.Cancel = true;
			                           }
			                       }));
			    }
			    else
			    {
			        this.Action ( this.ActionArgument );

			        if ( ActionArgument.HasCancelRequest )
			        {
			            doWorkEventArgs.Cancel = true;
			        }
			    }
			}
			catch ( Exception aException )
			{
				// The exception is stored rather than rethrown so the completion handler can raise
				// ExceptionThrown with it.
				this._exception = aException;
				doWorkEventArgs.Cancel = true;
			}
		}

	    [STAThread]
		public void Cancel ( )
		{
			// DoWork reads this flag after the action returns to mark the run as cancelled;
			// CancelAsync by itself does not interrupt the action.
			this.ActionArgument.HasCancelRequest = true;
			this.Worker.CancelAsync ( );
            Worker.Dispose();
		}
		#endregion

		#region Events.

		public event EventHandler Completed
		{
			// Like Action's accessors, these lock on the instance.
			[MethodImpl ( MethodImplOptions.Synchronized )]
			add
			{
				this._completed += value;
			}
			[MethodImpl ( MethodImplOptions.Synchronized )]
			remove
			{
				this._completed -= value;
			}
		}

		public event EventHandler<ExceptionEventArgs> ExceptionThrown
		{
			[MethodImpl ( MethodImplOptions.Synchronized )]
			add
			{
				this._exceptionThrown += value;
			}
			[MethodImpl ( MethodImplOptions.Synchronized )]
			remove
			{
				this._exceptionThrown -= value;
			}
		}

		public event EventHandler Canceled
		{
			[MethodImpl ( MethodImplOptions.Synchronized )]
			add
			{
				this._canceled += value;
			}
			[MethodImpl ( MethodImplOptions.Synchronized )]
			remove
			{
				this._canceled -= value;
			}
		}

		public event EventHandler<ProgressingEventArgs> ProgressChanged
		{
			[MethodImpl ( MethodImplOptions.Synchronized )]
			add
			{
				this._progressChanged += value;
			}
			[MethodImpl ( MethodImplOptions.Synchronized )]
			remove
			{
				this._progressChanged -= value;
			}
		}

		/// <summary>
		/// Runs on the caller's thread: the completion handler's thread for run outcomes, or
		/// Start's caller when a busy run refuses the start.
		/// </summary>
		private void OnExceptionThrownEvent ( ExceptionEventArgs anEventArgs )
		{
			if ( this._exceptionThrown != null )
			{
				this._exceptionThrown ( this, anEventArgs );
			}
		}

		private void OnCanceledEvent ( EventArgs anEmptyEventArgs )
		{
			if ( this._canceled != null )
			{
				this._canceled ( this, anEmptyEventArgs );
			}
		}

		private void OnCompletedEvent ( EventArgs anEmptyEventArgs )
		{
			if ( this._completed != null )
			{
				this._completed ( this, anEmptyEventArgs );
			}
		}

		/// <summary>
		/// Runs on whatever thread raises the argument's ProgressChanged; there is no marshalling
		/// here.
		/// </summary>
		private void OnProgressChangedEvent ( ProgressingEventArgs anEventArgs )
		{
			if ( this._progressChanged != null )
			{
				this._progressChanged ( this, anEventArgs );
			}
		}
	    #endregion
    }
}
