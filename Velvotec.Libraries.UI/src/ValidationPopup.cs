/*
 * A borderless, info-coloured popup checks a control against a set of rules, each a predicate
 * paired with a message, and shows the messages of the rules that fail. SetTargetControl attaches
 * the popup beneath a target and checks again on every TextChanged. When first validation is on,
 * it also checks right away and on VisibleChanged. Each check goes through ValidateCallback to
 * Validate, which collects the failing messages and sets the error flag. The callback then stores
 * the message and shows the popup, or clears the message and hides it. While an error remains, the
 * target takes focus back whenever it loses it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI {
    /// <summary>
    /// コントロールの入力検証ポップアップです。
    /// </summary>
    public class ValidationPopup : ExtendableForm {

        /// <summary>
        /// 失敗の象徴として描画される画像です。
        /// </summary>
        private readonly Image _symbolImage;


        /// <summary>
        /// Rule table: a predicate returns true when the control passes, and its paired message is
        /// shown when it returns false.
        /// </summary>
        private readonly Dictionary<Predicate<Control>, string> _validateMessgeDictionary = new Dictionary<Predicate<Control>, string>();

        /// <summary>
        /// エラー検証の解析結果です。
        /// </summary>
        private Boolean _hasErrorVariable;

        /// <summary>
        /// フレームの線色です。
        /// </summary>
        private Color _frameColor = Color.Black;

        /// <summary>
        /// 初回フォーカス時のエラー検証をするかのフラグです。
        /// </summary>
        private Boolean _isEnabledFirstValidation;

        /// <summary>
        /// ポップアップするかのフラグです。
        /// </summary>
        private Boolean _isPopup = true;

        /// <summary>
        /// メッセージする言葉です。
        /// </summary>
        private string _message = "";

        /// <summary>
        /// ラベルです。
        /// </summary>
        private ExtendableLabel _label;

        /// <summary>
        /// 象徴の画像を描画するフレームです。
        /// </summary>
        private PictureBox _symbolPictureBox;

        /// <summary>
        /// ターゲットのコントロールです。
        /// </summary>
        private Control _targetControl;


        #region コンストラクタ

        /// <summary>
        /// The private constructor runs first and builds the layout, and the single rule is then
        /// added to the empty table.
        /// </summary>
        public ValidationPopup(Predicate<Control> aVerifingPredicate, string aMessage)
            : this() {
            //引数チェック
            Velvotec.Assertions.Asserts.ForArgument.That(aVerifingPredicate, "aVerifingPredicate").InstanceIsCreated();
            Velvotec.Assertions.Asserts.ForArgument.That(aMessage, "aMessage").HasCharacterByTrimmed();

            this._validateMessgeDictionary[aVerifingPredicate] = aMessage;
        }

        /// <summary>
        /// 指定 検証方法と文字列辞書からValidationTargetControlクラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="aVerifierMessageDictionary">検証方法と文字列の辞書</param>
        public ValidationPopup(Dictionary<Predicate<Control>, string> aVerifierMessageDictionary)
            : this() {
            //引数チェック
            Velvotec.Assertions.Asserts.ForArgument.That(aVerifierMessageDictionary, "aVerifierMessageDictionary").InstanceIsCreated();

            // Each key and message is asserted before the caller's table is taken over.
            foreach (KeyValuePair<Predicate<Control>, string> pair in aVerifierMessageDictionary) {
                Velvotec.Assertions.Asserts.That((object)pair.Key, "pair.Key").InstanceIsCreated();
                Velvotec.Assertions.Asserts.That(pair.Value, "pair.Value").HasCharacterByTrimmed();
            }
            // The caller's dictionary becomes the rule table itself, not a copy, so later changes
            // to it change what Validate checks.
            this._validateMessgeDictionary = aVerifierMessageDictionary;
        }

        /// <summary>
        /// インスタンスを構築させます。
        /// </summary>
        private ValidationPopup() {
            this.FormBorderStyle = FormBorderStyle.None;
            this.Padding = new Padding(8, 8, 8, 8);


            this.BackColor = SystemColors.Info;//値検証の背景色

            // Reading SymbolPictureBox before Label creates and adds the picture box first, then
            // the label with Fill; the zero margin here replaces the 4-pixel right margin the
            // picture box got when it was created.
            this.SymbolPictureBox.Margin = new Padding(0);
            this.Label.Margin = new Padding(0);
        }

        #endregion コンストラクタ

        public Dictionary<Predicate<Control>, string> ValidateMessgeDictionary {
            get { return this._validateMessgeDictionary; }
        }



        /// <summary>
        /// ポップアップするかを取得または設定します。
        /// </summary>
        public Boolean IsPopup {
            get { return this._isPopup; }
            set { this._isPopup = value; }
        }


        /// <summary>
        /// 初回フォーカス時のエラー検証をするかのフラグを取得または設定します。
        /// </summary>
        public Boolean IsEnabledFirstValidation {
            // Read only inside SetTargetControl, so it must be set before that call to have any
            // effect.
            get { return this._isEnabledFirstValidation; }
            set { this._isEnabledFirstValidation = value; }
        }

        public Image SymbolImage {
            get { return this._symbolImage; }
        }

        /// <summary>
        /// メッセージの取得します。
        /// </summary>
        public String Message {
            get { return this._message; }
        }

        public Color FrameColor {
            get { return this._frameColor; }
            set { this._frameColor = value; }
        }
       

        /// <summary>
        /// エラー検証の解析結果を返します。
        /// <example>TrueかFalseの値。</example>
        /// </summary>
        public Boolean HasErrorVariable {
            get { return this._hasErrorVariable; }
        }



        /// <summary>
        /// ラベルを取得します。
        /// </summary>
        private ExtendableLabel Label {
            get {
                if (this._label == null) {
                    this._label = new ExtendableLabel();
                    this._label.TextAlign = ContentAlignment.MiddleLeft;
                    this.Add(this._label, Layouts.LinearLayoutControlKind.Fill);
                }
                // Each read of Label copies the popup's colours and the current Message onto it,
                // so the label follows later changes.
                this._label.BackColor = this.BackColor;
                this._label.ForeColor = this.ForeColor;
                this._label.Text = this.Message;
                return this._label;
            }
        }

        private PictureBox SymbolPictureBox {
            get {
                if (this._symbolPictureBox == null) {
                    this._symbolPictureBox = new PictureBox();
                    // A fixed 24×24 box; Show uses this size to work out the popup's size.
                    this._symbolPictureBox.Size = new Size(24, 24);
                    this._symbolPictureBox.Image = this.SymbolImage;
                    this._symbolPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                    this._symbolPictureBox.Margin = new Padding(0, 0, 4, 0);
                    this.Add(this._symbolPictureBox);
                }
                this._symbolPictureBox.BackColor = this.BackColor;
                return this._symbolPictureBox;
            }
        }

        #region 関数

        /// <summary>
        /// バリデーション機能を指定のコントロールに追加します。
        /// </summary>
        /// <param name="aTargetControl">バリデーション機能を追加するターゲットのコントロール</param>
        public void SetTargetControl(Control aTargetControl) {
            //引数チェック
            if (null == aTargetControl)
                throw new ArgumentNullException("aTargetControl");

            // The locater is used only to bind this popup to the target's bottom edge and is not
            // kept.
            new Handling.ControlSnappingLocater(aTargetControl, Handling.SnappingLocationKind.Bottom) {
                CanFocusSnappingFormByShow = false,
            }.Bind(this);

            //ロストフォーカス
            aTargetControl.LostFocus += new EventHandler((_, __) => {
                //エラーがあるのなら
                if (this.HasErrorVariable)
                    aTargetControl.Focus();
            });

            //初回時の解析をするか
            if (this.IsEnabledFirstValidation) {
                //初回の解析
                this.ValidateCallback(aTargetControl, EventArgs.Empty);
                // ValidateCallback skips invisible controls, so this handler makes the check run
                // again once the control becomes visible.
                aTargetControl.VisibleChanged += this.ValidateCallback;
            }
            //4.入力時の検証
            aTargetControl.TextChanged += this.ValidateCallback;

            //5.ターゲットのコントロールの登録
            this._targetControl = aTargetControl;
        }

        /// <summary>
        /// 指定したコントロールの値検証をします。
        /// </summary>
        /// <param name="aTargetControl">値検証をするコントロール</param>
        public ValidationResult Validate(Control aTargetControl) {
            //引数チェック
            if (null == aTargetControl)
                throw new ArgumentNullException("aTargetControl");

            //文章の作成
            var stirngBuilder = new System.Text.StringBuilder();


            // Every rule is tried, and each failure sets the error flag and adds its message: with
            // failing rules A and B the text becomes A, a line break, B and a trailing line break.
            foreach (KeyValuePair<Predicate<Control>, string> pair in this.ValidateMessgeDictionary) {
                if (!pair.Key.Invoke(aTargetControl)) {
                    this._hasErrorVariable = true;

                    if (0 < stirngBuilder.Length) {
                        stirngBuilder.AppendLine();
                        stirngBuilder.AppendLine(pair.Value);
                    }
                    else {
                        stirngBuilder.Append(pair.Value);
                    }
                }
            }

            //結果1
            if (0 < stirngBuilder.Length) {
                return new ValidationResult(stirngBuilder.ToString());
            }

            //結果2
            this._hasErrorVariable = false;
            // Only a check with no failing rule reaches this point, after the error flag has been
            // cleared.
            return new ValidationResult();
        }

        /// <summary>
        /// 検証メッセージを表示し、ターゲットのコントロールにフォーカスを戻します。
        /// </summary>
        public void Show() {
            this.Label.Text = this.Message;
            // As large as its padding, symbol box and message, as a tooltip is.
            Size aTextSize = this.MeasureTextSize(this.Message);
            // Example: padding of 8 on every side, the 24×24 symbol and text measured at 120×15
            // give a client size of (16 + 24 + 120, 16 + max(24, 15)) = 160×40.
            this.ClientSize = new Size(this.Padding.Horizontal + this.SymbolPictureBox.Width + aTextSize.Width, this.Padding.Vertical + Math.Max(this.SymbolPictureBox.Height, aTextSize.Height));
            base.Show();
            // Focus returns to the target after the popup is shown; this is skipped when no target
            // has been set.
            if (this._targetControl != null)
                this._targetControl.Focus();
        }

        #endregion 関数

        #region コールバックメソッド

        /// <summary>
        /// Handlers are attached only to the target control, and the direct first call passes it
        /// too, so sender is always that Control.
        /// </summary>
        private void ValidateCallback(Object sender, EventArgs e) {
            //表示してないのなら
            Control control = (Control)sender;
            if (!control.Visible)
                return;

            //バリデーション
            ValidationResult validatonResult = this.Validate(control);

            //もしエラーがあったのなら
            if (validatonResult.HasError) {
                // The combined message is stored before Show, which reads it to fill the label and
                // size the popup.
                this._message = validatonResult.Message;
                //最前面に出して
                this.Show();
            }
            else {
                //メッセージも消して
                this._message = "";
                //後ろへ送って消す
                this.Hide();
            }
        }
        #endregion コールバックメソッド

    }

}
