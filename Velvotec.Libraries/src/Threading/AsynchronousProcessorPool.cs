/*
 * Runs AsynchronousProcessor instances and keeps at most ProcessMax of them active at once. Queue
 * adds a processor to a waiting list, whose insertion handler raises ProcessQueued and, if the
 * pool is below capacity, moves the item returned by Dequeue into the working list and starts it.
 * When a processor completes, is canceled or throws, its handler removes it from the working list.
 * That removal handler counts it as completed, raises ProcessCompleted and starts waiting
 * processors until capacity is reached or the queue is empty. Each count-changing event is
 * followed by a PropertyChanged naming the matching count.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Velvotec.Libraries.Collections;

namespace Velvotec.Libraries.Threading
{
    /// <summary>
    /// <see cref="AsynchronousProcessor"/> の作業プールを提供します。
    /// <list type="bullet">
    ///    <listheader>プロパティ</listheader>
    ///    <item><see cref="CompletedProcessCount"/></item>
    ///    <item><see cref="ProcessMax"/></item>
    ///    <item><see cref="ProcessorQueue"/></item>
    ///    <item><see cref="WaitingProcessCount"/></item>
    ///    <item><see cref="WorkingProcessCount"/></item>
    ///    <listheader>メソッド</listheader>
    ///    <item><see cref="Queue"/></item>
    ///    <item><see cref="CancelAll"/></item>
    ///    <listheader>イベント</listheader>
    ///    <item><see cref="ExceptionThrown"/></item>
    ///    <item><see cref="ProcessCompleted"/></item>
    ///    <item><see cref="ProcessStarted"/></item>
    ///    <item><see cref="ProcessQueued"/></item>
    ///    <item><see cref="PropertyChanged"/></item>
    /// </list>
    /// </summary>
    public class AsynchronousProcessorPool
    {
        /// <summary>
        /// Static, so every pool instance shares this one lock around its queue and working-list
        /// handlers, in addition to its own instance monitor.
        /// </summary>
        private static readonly object _lockObject = new object();

        /// <summary>
        /// このクラスを初期化します。
        /// </summary>
        public AsynchronousProcessorPool()
        {
        }

        /// <summary>
        /// 並列処理の最大数を指定して初期化します。
        /// </summary>
        /// <param name="aProcessMax">処理最大数。</param>
        public AsynchronousProcessorPool(int aProcessMax)
        {
            // Goes through the validating setter, so a value outside 1 to 25 throws here; the
            // parameterless constructor keeps the default of 7.
            ProcessMax = aProcessMax;
        }

        /// <summary>
        /// 作業プールで許容する処理最大数。
        /// </summary>
        public int ProcessMax
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _processMax;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The accepted range is 1 through 25, so both 0 and 26 throw
                // ArgumentOutOfRangeException.
                if (value <= 0)
                    throw new ArgumentOutOfRangeException("value", "0 以下です。");

                if (26 <= value)
                    throw new ArgumentOutOfRangeException("value", "26 以上です。");

                // An unchanged value returns before the notification, so PropertyChanged fires
                // only on a real change.
                if (value == _processMax)
                    return;

                // Raising the limit from 2 to 4 with 2 running and 5 waiting starts 2 more below.
                // Lowering it stops nothing: running processors are simply not replaced until the
                // working count falls under the new limit.
                _processMax = value;

                this.OnPropertyChangedEvent(new PropertyChangedEventArgs("ProcessMax"));

                // 処理数が足りなかったら足してゆく。
                while (this.WorkingProcessCount < this.ProcessMax)
                {
                    // 待ち行列にアイテムが無かったら、以下略。
                    if (false == this.ProcessorQueue.HasItem)
                        break;

                    // ここに来たら、待ち行列の先頭にあるものを開始し、作業プールに加える。
                    this.StartProcess(this.ProcessorQueue.Dequeue());
                }
            }
        }

        /// <summary>
        /// 作業プールで実行中にある処理数。
        /// </summary>
        public int WorkingProcessCount
        {
            // Counts processors that were started and not yet removed by a completion, cancel or
            // exception.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return this.WorkingProcessors.Count; }
        }

        /// <summary>
        /// この作業プールで完了した処理数。
        /// </summary>
        public int CompletedProcessCount
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _completedProcessCount; }

            // Private setter; only the working list's removal handler increments it, so canceled
            // and failed processors are counted too.
            [MethodImpl(MethodImplOptions.Synchronized)]
            private set { _completedProcessCount = value; }
        }

        /// <summary>
        /// 待ち行列にある処理数。
        /// </summary>
        public int WaitingProcessCount
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return this.ProcessorQueue.Count; }
        }

        /// <summary>
        /// 並列待ち行列のリストを取得します。
        /// </summary>
        public List<AsynchronousProcessor> ProcessorQueue
        {
            // Creates the queue lazily on first access and attaches its insertion handler once, so
            // every path that reads this property shares one queue and one handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_processorQueue == null)
                {
                    _processorQueue = new List<AsynchronousProcessor>();

                    // Starts at most one processor per insertion, unlike the refill loops in
                    // ProcessMax and in the removal handler.
                    _processorQueue.ItemInserted +=
                        delegate(object sender, ListEventArgs<AsynchronousProcessor> e)
                        {
                            // ProcessQueued is raised before the dequeue, so its waiting count
                            // still includes the new item; when capacity is free, that item then
                            // leaves the queue at once.
                            lock (_lockObject)
                            {
                                // アイテムが追加された事を通知する。
                                this.OnProcessQueuedEvent(new ProcessingCountChangedEventArgs(e.Item, this.WaitingProcessCount, this.WorkingProcessCount, this.CompletedProcessCount));

                                // 処理数が足りなかったら足してゆく。
                                if (this.WorkingProcessCount < this.ProcessMax)
                                {
                                    // ここに来たら、待ち行列の先頭にあるものを開始し、作業プールに加える。
                                    this.StartProcess(this.ProcessorQueue.Dequeue());
                                }
                            }
                        };
                }

                return _processorQueue;
            }
        }

        /// <summary>
        /// 作業プールのリストを取得します。
        /// </summary>
        private List<AsynchronousProcessor> WorkingProcessors
        {
            // Private, so processors enter only through StartProcess and leave only through their
            // own completion, cancel or exception handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                if (_workingProcessors == null)
                {
                    _workingProcessors = new List<AsynchronousProcessor>();

                    // Every removal is treated as a finished process: the count is incremented,
                    // ProcessCompleted is raised with the updated counts, and then queued
                    // processors are started until the limit is reached or the queue is empty.
                    _workingProcessors.ItemRemoved +=
                        delegate(object sender, ListEventArgs<AsynchronousProcessor> e)
                        {
                            // Takes the instance monitor first and the static lock second, the
                            // same order as the synchronized Queue followed by the insertion
                            // handler.
                            lock (this)
                            lock (_lockObject)
                            {
                                // 処理数をインクリメントして、
                                this.CompletedProcessCount++;

                                // アイテムが処理完了したことを通知する。
                                this.OnProcessCompletedEvent(new ProcessingCountChangedEventArgs(e.Item, this.WaitingProcessCount, this.WorkingProcessCount, this.CompletedProcessCount));

                                // 処理数が足りなかったら足してゆく。
                                while (this.WorkingProcessCount < this.ProcessMax)
                                {
                                    // 待ち行列にアイテムが無かったら、以下略。
                                    if (false == this.ProcessorQueue.HasItem)
                                        break;

                                    // ここに来たら、待ち行列の先頭にあるものを開始し、作業プールに加える。
                                    this.StartProcess(this.ProcessorQueue.Dequeue());
                                }
                            }
                        };
                }

                return _workingProcessors;
            }
        }

        /// <summary>
        /// 処理を待ち行列に堕とします。
        /// </summary>
        /// <param name="aProcessor">堕とす対象の <see cref="AsynchronousProcessor"/>。</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void Queue(AsynchronousProcessor aProcessor)
        {
            // Enqueue raises ItemInserted, so when capacity is free the processor may already be
            // started and out of the queue by the time this returns.
            this.ProcessorQueue.Enqueue(aProcessor);
        }

        /// <summary>
        /// すべての処理を取り消します。
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void CancelAll()
        {
            // The queue is emptied first because each Cancel below removes a processor from the
            // working list, and the removal handler would otherwise start a waiting processor in
            // its place.
            this.ProcessorQueue.Clear();

            this.WorkingProcessors.ForEach(delegate(AsynchronousProcessor obj)
            {
                // Leaving the working list depends on the processor raising Canceled; this method
                // does not remove it directly.
                obj.Cancel();
            });
        }

        /// <summary>
        /// <see cref="ExceptionThrown"/> イベントを呼び出します。
        /// </summary>
        /// <param name="anEventArgs">イベントを処理するデータを格納した <see cref="InternalExceptionEventArgs"/>。</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void OnExceptionThrownEvent(InternalExceptionEventArgs anEventArgs)
        {
            // The arguments carry the failing processor and its exception; this is raised before
            // that processor is removed from the working list.
            if (_exceptionThrown != null)
                _exceptionThrown(this, anEventArgs);
        }

        /// <summary>
        /// <see cref="ProcessCompleted"/> イベントを呼び出します。
        /// </summary>
        /// <param name="anEventArgs">イベントを処理するデータを格納した <see cref="ProcessingCountChangedEventArgs"/>。</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void OnProcessCompletedEvent(ProcessingCountChangedEventArgs anEventArgs)
        {
            if (_processCompleted != null)
                _processCompleted(this, anEventArgs);

            // Followed by a PropertyChanged naming CompletedProcessCount, so property listeners
            // see each completion.
            this.OnPropertyChangedEvent(new PropertyChangedEventArgs("CompletedProcessCount"));
        }

        /// <summary>
        /// <see cref="ProcessStarted"/> イベントを呼び出します。
        /// </summary>
        /// <param name="anEventArgs">イベントを処理するデータを格納した <see cref="ProcessingCountChangedEventArgs"/>。</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void OnProcessStartedEvent(ProcessingCountChangedEventArgs anEventArgs)
        {
            if (_processStarted != null)
                _processStarted(this, anEventArgs);

            // Names WorkingProcessCount, because a start changes the number of running processors.
            this.OnPropertyChangedEvent(new PropertyChangedEventArgs("WorkingProcessCount"));
        }

        /// <summary>
        /// <see cref="ProcessQueued"/> イベントを呼び出します。
        /// </summary>
        /// <param name="anEventArgs">イベントを処理するデータを格納した <see cref="ProcessingCountChangedEventArgs"/>。</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected void OnProcessQueuedEvent(ProcessingCountChangedEventArgs anEventArgs)
        {
            if (_processQueued != null)
                _processQueued(this, anEventArgs);

            // Names WaitingProcessCount, raised while the new item is still in the queue.
            this.OnPropertyChangedEvent(new PropertyChangedEventArgs("WaitingProcessCount"));
        }

        /// <summary>
        /// <see cref="PropertyChanged"/> イベントを呼び出します。
        /// </summary>
        /// <param name="anEventArgs">イベントを処理するデータを格納した <see cref="PropertyChangedEventArgs"/>。</param>
         [MethodImpl(MethodImplOptions.Synchronized)]
        protected void OnPropertyChangedEvent(PropertyChangedEventArgs anEventArgs)
        {
            // Runs synchronously on the calling thread, which for completions is the thread that
            // raised the processor's event.
            if (_propertyChanged != null)
                _propertyChanged(this, anEventArgs);
        }

        /// <summary>
        /// 作業プールに追加し、処理の開始を行います。
        /// </summary>
        /// <param name="aProcessor">作業プールに追加し、処理の開始を行う <see cref="AsynchronousProcessor"/>。</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void StartProcess(AsynchronousProcessor aProcessor)
        {
            // 作業プールに加えて、
            this.WorkingProcessors.Add(aProcessor);

            // イベント登録し、
            aProcessor.Completed +=
                delegate(object sender, EventArgs e)
                {
                    // 処理が完了したら、作業プールから削除する。
                    this.WorkingProcessors.Remove((AsynchronousProcessor)sender);
                };

            // These handlers are attached before Start so that a processor which finishes
            // immediately is still removed. The processor is also added to the working list before
            // it starts, so WorkingProcessCount already includes it.
            aProcessor.Canceled +=
                delegate(object sender, EventArgs e)
                {
                    // 処理が取り消されたら、作業プールから削除する。
                    this.WorkingProcessors.Remove((AsynchronousProcessor)sender);
                };

            // The exception is reported to pool subscribers first, and then the processor is
            // removed, which also counts it as completed and may start the next waiting one.
            aProcessor.ExceptionThrown +=
                delegate(object sender, ExceptionEventArgs e)
                {
                    this.OnExceptionThrownEvent(new InternalExceptionEventArgs(sender, e.Exception));

                    // 例外が発生したら、作業プールから削除する。
                    this.WorkingProcessors.Remove((AsynchronousProcessor)sender);
                };

            // 処理を開始する。
            aProcessor.Start();

            // 処理を開始したことを通知する。
            this.OnProcessStartedEvent(new ProcessingCountChangedEventArgs(aProcessor, this.WaitingProcessCount, this.WorkingProcessCount, this.CompletedProcessCount));
        }

        /// <summary>
        /// Incremented only by the removal handler, so it includes completed, canceled and failed
        /// processors.
        /// </summary>
        private int _completedProcessCount;
        /// <summary>
        /// The default limit used by the parameterless constructor; it must stay within 1 to 25 to
        /// match the setter.
        /// </summary>
        private int _processMax = 7;
        /// <summary>
        /// Created on first use by ProcessorQueue; read it through that property so the insertion
        /// handler is attached.
        /// </summary>
        private List<AsynchronousProcessor> _processorQueue;
        /// <summary>
        /// Follows the same lazy pattern as the queue; its removal handler drives completion
        /// counting and refilling.
        /// </summary>
        private List<AsynchronousProcessor> _workingProcessors;

        /// <summary>
        /// Backing delegate for ExceptionThrown; the add and remove accessors below lock on the
        /// instance.
        /// </summary>
        private EventHandler<InternalExceptionEventArgs> _exceptionThrown;
        /// <summary>
        /// 処理中に例外が発生すると呼び出されます。
        /// </summary>
        public event EventHandler<InternalExceptionEventArgs> ExceptionThrown
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _exceptionThrown += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _exceptionThrown -= value; }
        }

        /// <summary>
        /// Backing delegate for ProcessCompleted, raised for every removal from the working list.
        /// </summary>
        private EventHandler<ProcessingCountChangedEventArgs> _processCompleted;
        /// <summary>
        /// 待ち行列から作業プールに加えられた処理が完了すると呼び出されます。
        /// </summary>
        public event EventHandler<ProcessingCountChangedEventArgs> ProcessCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _processCompleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _processCompleted -= value; }
        }

        /// <summary>
        /// Backing delegate for ProcessStarted, raised after Start returns.
        /// </summary>
        private EventHandler<ProcessingCountChangedEventArgs> _processStarted;
        /// <summary>
        /// 順番が回ってきて処理が開始されると呼び出されます。
        /// </summary>
        public event EventHandler<ProcessingCountChangedEventArgs> ProcessStarted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _processStarted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _processStarted -= value; }
        }

        /// <summary>
        /// Backing delegate for ProcessQueued, raised from the queue's insertion handler.
        /// </summary>
        private EventHandler<ProcessingCountChangedEventArgs> _processQueued;
        /// <summary>
        /// 待ち行列に堕とされると呼び出されます。
        /// </summary>
        public event EventHandler<ProcessingCountChangedEventArgs> ProcessQueued
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _processQueued += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _processQueued -= value; }
        }

        /// <summary>
        /// Backing delegate for PropertyChanged; it receives ProcessMax and the three count names.
        /// </summary>
        private PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// アイテムのプロパティが変更されると呼び出されます。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _propertyChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _propertyChanged -= value; }
        }
    }
}
