/*
 * Judges a single object value: each check returns true or false and, on failure, records a
 * message in a JudgementFailedInfo and raises FailedInfoChanged. Member properties such as
 * Strings, HashCode and Type build a new child judge for a derived value and bind it through
 * BindFailedInfoChangedEvent. A child's failure is then applied to this judge's FailedInfo and
 * raised again here, climbing to the outermost judge with a path of member names.
 * AllowFailedInfoChangedEvent switches the reporting side off for a judge and every child it
 * binds, leaving only the boolean results. Subclasses reuse TargetObject, TargetName and
 * OnFailedInfoChanged for their own checks.
 */
using System;
using Velvotec.Assertions.Core;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// オブジェクトを判定する参考クラスを提供。
    /// <para>v1.3.1.2 : 2014/08/07 </para>
    /// </summary>
    /// <history>
    /// [Version]　v1.3.1.2
    /// [Data]　2014/08/07
    /// [Note]　抽象メソッドであるとき、Is()を例外として取り扱うように修正。
    /// 
    /// [Version]　v1.3.1.1
    /// [Data]　　2014/08/04
    /// [Note]　ExpectedMessageの再設定を可能に修正。
    /// 
    /// [Version]　v1.3.1.0
    /// [Data]　　2014/07/23
    /// [Note]　新規。
    /// </history>
    public class ObjectJudge
    {
        /// <summary>
        /// Created once in the constructor and kept for the judge's whole life; failures from this
        /// judge and from its bound children are applied to this one object.
        /// </summary>
        private readonly JudgementFailedInfo _failedInfo;
        private readonly object _targetObject;
        private readonly string _targetName = string.Empty;
        /// <summary>
        /// Starts true. BindFailedInfoChangedEvent copies the parent's value into each child, so
        /// turning it off at the root silences the whole chain below it.
        /// </summary>
        private bool _allowFailedInfoChangedEvent = true;
        /// <summary>
        /// Backing delegate for FailedInfoChanged. It is null until a handler is added, which the
        /// private OnFailedInfoChanged checks before invoking.
        /// </summary>
        private EventHandler<JudgementFailedEventArgs> _failedInfoChanged;
        /// <summary>
        /// This judge's own detail path. FailedInfo.DetailNames can hold a child's longer path after
        /// a child report (IsNull reports for every non-null child), so children and this judge's
        /// own failures start from this list instead.
        /// </summary>
        private readonly List<string> _detailNames = new List<string>();

        /// <summary>
        /// 判定するオブジェクトを指定して初期化する。
        /// </summary>
        /// <param name="aTargetObject">判定するオブジェクトを指定します。</param>
        public ObjectJudge(object aTargetObject)
            : this(aTargetObject, string.Empty)
        {
        }

        /// <summary>
        /// 判定するオブジェクトを指定して初期化する。
        /// </summary>
        /// <param name="aTargetObject">判定するオブジェクトを指定します。</param>
        /// <param name="aTargetName">判定する対象オブジェクトの名前を指定します。</param>
        public ObjectJudge(object aTargetObject, string aTargetName)
        {
            _targetObject = aTargetObject;
            _targetName = aTargetName;
            // Runs after both fields are set, because TargetName and TargetObject read them; the
            // info therefore starts out tied to this judge's own name and target.
            _failedInfo = new JudgementFailedInfo(this.TargetName, this.TargetObject);
        }

        /// <summary>
        /// 判定に失敗したときの情報を取得します。
        /// </summary>
        public virtual JudgementFailedInfo FailedInfo
        {
            get { return _failedInfo; }
        }

        /// <summary>
        /// オブジェクトの「<see cref="string"/>」表現形を判定する、参考クラスを取得する。
        /// </summary>
        public virtual StringJudge Strings
        {
            get
            {
                StringJudge result = null;
                // A null target gives a StringJudge over null rather than throwing. Otherwise the
                // judged text is the object's ToString result, so string checks depend on that
                // override.
                if (this.TargetObject == null)
                {
                    result = new StringJudge(null, this.TargetName);
                }
                else
                {
                    result = new StringJudge(this.TargetObject.ToString(), this.TargetName);
                }

                // Each read of the property builds and binds a new child, so two reads give two
                // independent judges, each adding its own handler to the child.
                BindFailedInfoChangedEvent(result, "Strings");

                return result;
            }
        }

        /// <summary>
        /// オブジェクトのハッシュ値を判定する、参考クラスを取得する。
        /// </summary>
        public virtual NumberJudge HashCode
        {
            get
            {
                NumberJudge result = null;
                if (this.TargetObject == null)
                {
                    result = new NumberJudge(this.TargetName);
                }
                else
                {
                    // A null target gets a NumberJudge built from the name only; otherwise the
                    // judged value is GetHashCode taken at the moment the property is read.
                    result = new NumberJudge(this.TargetObject.GetHashCode(), this.TargetName);
                }

                BindFailedInfoChangedEvent(result, "HashCode");

                return result;
            }
        }

        /// <summary>
        /// オブジェクトの型を判定する、参考クラスを取得する。
        /// </summary>
        public virtual TypeJudge Type
        {
            get
            {
                TypeJudge result = null;
                if (this.TargetObject == null)
                {
                    result = new TypeJudge(this.TargetName);
                }
                else
                {
                    // The runtime type from GetType is judged, not the declared one; for example,
                    // a List<int> held in an object variable is judged as List<int>.
                    result = new TypeJudge(this.TargetObject.GetType(), this.TargetName);
                }

                BindFailedInfoChangedEvent(result, "Type");

                return result;
            }
        }

        /// <summary>
        /// オブジェクトは、「<see langword="null"/>」であるか判定する、参考クラスを取得する。
        /// </summary>
        public virtual bool IsNull
        {
            get
            {
                // A non-null target fails with the message "null", and the event fires even when a
                // caller uses IsNull only as a test.
                if (this.TargetObject != null)
                {
                    this.OnFailedInfoChanged("null");

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// オブジェクトが、「<see langword="null"/>」以外であるか判定する参考クラスを取得する。
        /// </summary>
        public virtual bool IsNotNull
        {
            get
            {
                if (this.TargetObject == null)
                {
                    this.OnFailedInfoChanged("not null");

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// オブジェクトは、「作成されている」ことを判定する参考クラスを取得する。
        /// </summary>
        public virtual bool IsCreated
        {
            get
            {
                if (this.TargetObject == null)
                {
                    this.OnFailedInfoChanged("is created");

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// インスタンスが、作成されていることを判定する参考クラスを取得する。
        /// </summary>
        public virtual bool InstanceIsCreated
        {
            get
            {
                // Goes through IsNotNull, which reports its own "not null" failure first. A null
                // target therefore raises two failure events, and the second leaves "instance is
                // created" as the message.
                if (this.IsNotNull == false)
                {
                    this.OnFailedInfoChanged("instance is created");

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Internal switch read by CreateExpectedMessage, OnFailedInfoChanged and
        /// BindFailedInfoChangedEvent. When false, failed checks still return false, but no message
        /// is built and no event is raised.
        /// </summary>
        internal bool AllowFailedInfoChangedEvent
        {
            get { return _allowFailedInfoChangedEvent; }
            set { _allowFailedInfoChangedEvent = value; }
        }

        // 補助メソッド ----------------------------------------
        // ここから --------------------------

        /// <summary>
        /// 判定するオブジェクトを取得します。
        /// </summary>
        protected object TargetObject
        {
            get { return _targetObject; }
        }

        /// <summary>
        /// 判定する対象オブジェクトの名前を取得します。
        /// </summary>
        protected string TargetName
        {
            get { return _targetName; }
        }

        /// <summary>
        /// オブジェクトが、期待値と一致するかどうか判定する。
        /// </summary>
        /// <param name="anExpectedObject">オブジェクトを指定します。</param>
        /// <returns>一致するならtrue、そうでなければfalseを返します。</returns>
        public virtual bool Is(object anExpectedObject)
        {
            // object.Equals treats two nulls as equal and otherwise calls the target's own Equals.
            // For example, a boxed 3 equals another boxed 3 but not a boxed 3L, since Int32.Equals
            // rejects an Int64.
            if (object.Equals(this.TargetObject, anExpectedObject) == false)
            {
                this.OnFailedInfoChanged(CreateExpectedMessage(anExpectedObject));

                return false;
            }

            return true;
        }

        /// <summary>
        /// オブジェクトが、期待値と一致しないかどうか判定する。
        /// </summary>
        /// <param name="aProhibitedObject">オブジェクトを指定します。</param>
        /// <returns>一致しなければtrue、そうでなければfalseを返します。</returns>
        public virtual bool IsNot(object aProhibitedObject)
        {
            if (object.Equals(this.TargetObject, aProhibitedObject))
            {
                this.OnFailedInfoChanged(CreateExpectedMessage("not", aProhibitedObject));

                return false;
            }

            return true;
        }

        /// <summary>
        /// オブジェクト参照が、<para /> 期待値と一致するかどうか判定する。
        /// </summary>
        /// <param name="anExpectedObject">オブジェクトを指定します。</param>
        /// <returns>一致するならtrue、そうでなければfalseを返します。</returns>
        public virtual bool ReferenceIs(object anExpectedObject)
        {
            // ReferenceEquals compares identity only, so a boxed value-type target never matches
            // another boxed value, even one with the same contents. Two nulls pass.
            if (object.ReferenceEquals(this.TargetObject, anExpectedObject) == false)
            {
                this.OnFailedInfoChanged(CreateExpectedMessage("reference is", anExpectedObject));

                return false;
            }

            return true;
        }

        /// <summary>
        /// オブジェクト参照が、期待値と一致しないかどうか判定する。
        /// </summary>
        /// <param name="aProhibitedObject">オブジェクトを指定します。</param>
        /// <returns>一致しなければtrue、そうでなければfalseを返します。</returns>
        public virtual bool ReferenceIsNot(object aProhibitedObject)
        {
            if (object.ReferenceEquals(this.TargetObject, aProhibitedObject))
            {
                this.OnFailedInfoChanged(CreateExpectedMessage("reference is not", aProhibitedObject));

                return false;
            }

            return true;
        }

        /// <summary>
        /// 詳細メッセージを作成して返す。
        /// </summary>
        /// <param name="anExpectedObject">期待するオブジェクトを指定します。</param>
        /// <returns>詳細メッセージを返します。</returns>
        protected string CreateExpectedMessage(object anExpectedObject)
        {
            return CreateExpectedMessage(string.Empty, anExpectedObject);
        }

        /// <summary>
        /// 詳細メッセージを作成して返す。
        /// </summary>
        /// <param name="aMessagePrefix">詳細メッセージの接頭語を指定します。</param>
        /// <param name="anExpectedObject">期待するオブジェクトを指定します。</param>
        /// <returns>詳細メッセージを返します。</returns>
        protected string CreateExpectedMessage(string aMessagePrefix, object anExpectedObject)
        {
            // With reporting off, no message is built at all, so the expected value is never
            // formatted.
            if (AllowFailedInfoChangedEvent == false)
            {
                return string.Empty;
            }

            return JudgementFailedInfo.CreateExpectedMessage(aMessagePrefix, anExpectedObject);
        }

        // ここまで --------------------------
        // 補助メソッド ----------------------------------------

        // FailedInfoChanged ----------------------------------
        // ここから ------------------

        /// <summary>
        /// 不合格になったときのイベントを、外側だけにバインドする。
        /// </summary>
        /// <param name="aMemberJudge">判定対象オブジェクトの参考クラスを指定します。</param>
        /// <param name="aMemberName">判定対象メソッドの名前を指定します。</param>
        protected void BindFailedInfoChangedEvent(ObjectJudge aMemberJudge, string aMemberName)
        {
            // The flag is copied before the early return, so a child of a silenced judge is
            // silenced too and never gets a path or a handler.
            aMemberJudge.AllowFailedInfoChangedEvent = AllowFailedInfoChangedEvent;

            if (AllowFailedInfoChangedEvent == false)
            {
                return;
            }

            // The child's path is this judge's own path plus the member name. For example, a root
            // judge with an empty path gives a Bounds child ["Bounds"], and a child that judge
            // binds under "Width" gets ["Bounds", "Width"].
            aMemberJudge._detailNames.AddRange(this._detailNames);
            aMemberJudge._detailNames.Add(aMemberName);
            // The path is also written into the child's own FailedInfo, so failures reported at
            // the child carry it before they reach this judge.
            aMemberJudge.FailedInfo.DetailNames.AddRange(aMemberJudge._detailNames);

            // The handler first passes the child's info to this judge's FailedInfo through Apply,
            // then raises this judge's own event, so a failure climbs one level per bound parent
            // up to the root. The handler keeps this judge referenced for as long as the child is
            // alive.
            aMemberJudge.FailedInfoChanged += (sender, e) =>
            {
                this.FailedInfo.Apply(e.FailedInfo);
                this.OnFailedInfoChanged(e);
            };
        }

        /// <summary>
        /// 不合格になったときのメッセージを、期待値とともに外側へ伝える。
        /// </summary>
        /// <param name="aMessage">伝えるメッセージを指定します。</param>
        protected void OnFailedInfoChanged(string aMessage)
        {
            if (AllowFailedInfoChangedEvent == false)
            {
                return;
            }

            // ExpectedMessage is overwritten by each failure, so only the most recent failure's
            // message remains; target and path are this judge's own again, whatever a child left.
            var ownInfo = new JudgementFailedInfo(this.TargetName, this.TargetObject, aMessage);
            ownInfo.DetailNames.AddRange(_detailNames);
            this.FailedInfo.Apply(ownInfo);
            // The event carries this judge's FailedInfo object itself, so handlers see it after
            // Apply has run.
            this.OnFailedInfoChanged(new JudgementFailedEventArgs(this.FailedInfo));

            return;
        }

        /// <summary>
        /// 不合格になったときのメッセージを、期待値とともに外側へ伝えるイベントを発生させます。
        /// </summary>
        /// <param name="anEventArgs">不合格になったときのイベント情報を指定します。</param>
        private void OnFailedInfoChanged(JudgementFailedEventArgs anEventArgs)
        {
            // With no handler attached, as for a root judge that nobody subscribed to, a failure
            // only updates FailedInfo.
            if (_failedInfoChanged != null)
            {
                _failedInfoChanged(this, anEventArgs);
            }
        }

        /// <summary>
        /// 不合格になったときのイベント。
        /// </summary>
        internal event EventHandler<JudgementFailedEventArgs> FailedInfoChanged
        {
            // Synchronized makes add and remove lock on this judge instance, so concurrent
            // subscriptions do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _failedInfoChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _failedInfoChanged -= value; }
        }
        // ここまで ------------------
        // FailedInfoChanged ----------------------------------
    }
}
