/*
 * Carries an argument, a result and progress counters between a background task and its observers.
 * The argument, the result and the cancel flag are read and written under the instance lock, and
 * only code in the same assembly can set the argument or the cancel flag. Setting either progress
 * count recomputes a percentage from the target and current counts through
 * MathUtility.GetPercentage. ProgressChanged is raised only when that percentage differs from the
 * last one stored, so many count changes can yield few events.
 */
using System;
using System.Runtime.CompilerServices;
using Velvotec.Libraries.Mathematics;

namespace Velvotec.Libraries.Threading
{
    /// <summary>
    /// 非同期処理に渡される引数を提供します。
    /// </summary>
    public class AsynchronousActionArgument
    {
        private object _argumentObject;
        private bool _hasCancelRequest;
        private int _progressCurrentCount;
        /// <summary>
        /// -1 means no percentage has been computed yet, and it lets the first computed percentage
        /// count as a change.
        /// </summary>
        private int _progressingPercentage = -1;
        private int _progressTargetCount;
        private object _resultObject;

        /// <summary>
        /// 引数に渡すオブジェクトを与えて始動します。
        /// </summary>
        /// <param name="anArgumentObject">渡す引数のためのオブジェクト。</param>
        public AsynchronousActionArgument(object anArgumentObject)
        {
            // The argument is stored as given, including null.
            _argumentObject = anArgumentObject;
        }

        /// <summary>
        /// 結果を入れるためのオブジェクトを取得します。
        /// </summary>
        public object ResultObject
        {
            // Synchronized accessors lock on this instance, so a result written by the worker is
            // read under the same monitor by the caller.
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _resultObject; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _resultObject = value; }
        }

        /// <summary>
        /// 引数に渡すオブジェクトを取得します。もしくは、設定します。
        /// </summary>
        public object ArgumentObject
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _argumentObject; }

            [MethodImpl(MethodImplOptions.Synchronized)]
            internal set { _argumentObject = value; }
        }

        /// <summary>
        /// キャンセル要求があったかどうかを取得します。
        /// </summary>
        public bool HasCancelRequest
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get { return _hasCancelRequest; }

            // A worker learns of a cancel request only by reading this flag; nothing in this class
            // stops the work itself.
            [MethodImpl(MethodImplOptions.Synchronized)]
            internal set { _hasCancelRequest = value; }
        }

        /// <summary>
        /// 推移中の値を、進捗推移の目標値を超えない範囲で設定し、現在の処理進捗率を決定します。
        /// </summary>
        public int ProgressCurrentCount
        {
            get { return _progressCurrentCount; }
            set
            {
                // An equal value returns at once, so assigning the same count again neither
                // recomputes nor notifies.
                if (value != _progressCurrentCount)
                {
                    _progressCurrentCount = value;

                    // 進捗率
                    int progressingPercentage = MathUtility.GetPercentage(_progressTargetCount, _progressCurrentCount, true);

                    // 現在の進捗率と異なれば
                    if (progressingPercentage != _progressingPercentage)
                    {
                        // The stored percentage is updated before the event, so handlers that read
                        // ProgressingPercentage see the new value.
                        _progressingPercentage = progressingPercentage;

                        // 進捗率変更イベント始動
                        OnProgressChangedEvent(new ProgressingEventArgs(_progressTargetCount, _progressCurrentCount));
                    }
                }
            }
        }

        /// <summary>
        /// 進捗推移の目標値を設定し、現在の処理進捗率を決定します。
        /// </summary>
        public int ProgressTargetCount
        {
            get { return _progressTargetCount; }
            set
            {
                // 値が異なっていて
                if (value != _progressTargetCount)
                {
                    // Same flow as ProgressCurrentCount, so changing only the target while the
                    // current count stays fixed can also raise the event.
                    _progressTargetCount = value;

                    // 進捗率
                    int progressingPercentage = MathUtility.GetPercentage(_progressTargetCount, _progressCurrentCount, true);

                    // 現在の進捗率と異なれば
                    if (progressingPercentage != _progressingPercentage)
                    {
                        _progressingPercentage = progressingPercentage;

                        // 進捗率変更イベント始動
                        OnProgressChangedEvent(new ProgressingEventArgs(_progressTargetCount, _progressCurrentCount));
                    }
                }
            }
        }

        /// <summary>
        /// 現在の処理進捗率を取得します。与えられていなかった場合、-1 です。
        /// </summary>
        public int ProgressingPercentage
        {
            get { return _progressingPercentage; }
        }

        /// <summary>
        /// <see cref="ProgressChanged"/> イベントを呼び出します。
        /// </summary>
        /// <param name="anEventArgs">イベントを処理するデータを格納した <see cref="ProgressingEventArgs"/>。</param>
        protected void OnProgressChangedEvent(ProgressingEventArgs anEventArgs)
        {
            // Handlers run synchronously on the thread that set the count, inside that setter.
            if (_progressChanged != null)
                _progressChanged(this, anEventArgs);
        }

        private EventHandler<ProgressingEventArgs> _progressChanged;
        /// <summary>
        /// 進捗値の変更が検出されると、呼び出されます。
        /// </summary>
        public event EventHandler<ProgressingEventArgs> ProgressChanged
        {
            // Subscribing and unsubscribing take the instance lock, the same monitor the
            // synchronized properties use.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _progressChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _progressChanged -= value; }
        }
    }
}
