/*
 * Shows a borderless, topmost popup beside a target control with a title and a message, sizing
 * itself to the measured message text. Show sets the labels, resizes the form and message label,
 * places the form next to the target in screen coordinates, applies the panel colour, then
 * displays it without blocking. Clicks on the form, panel, icon or either label all lead to Close,
 * which only hides the form, so one instance can be shown again. Title and Message read back
 * whatever the labels currently hold.
 */
using static Velvotec.Assertions.Expects;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Velvotec.Libraries.UI.Services.Setting {
  /// <summary>
  /// エラー通知用ポップアップ画面クラスです。
  /// </summary>
  public class ErrorNoticePopup : ExtendableForm {
    #region 【フィールド】

    /// <summary>
    /// 画面のコンポーネントエレメントです。
    /// </summary>
    private readonly Container _components = null;

    private Label myMessageLabel;
    private Panel myPanel;
    private PictureBox myPictureBox;
    private Label myTitleLabel;

    #endregion

    #region 【コンストラクタ】

    /// <summary>
    /// エラー通知ポップアップのインスタンスを生成します。
    /// </summary>
    public ErrorNoticePopup() {
      InitializeComponent();
    }

    #endregion

    #region 【プロパティ】

    /// <summary>
    /// ポップアップ上に表示されているタイトルを取得します。
    /// </summary>
    public string Title {
      get {
        return myTitleLabel.Text;
      }
    }

    /// <summary>
    /// ポップアップ上に表示されているメッセージを取得します。
    /// </summary>
    public string Message {
      get {
        return myMessageLabel.Text;
      }
    }

    #endregion

    #region 【パブリックメソッド】

    /// <summary>
    /// ポップアップを表示します。
    /// </summary>
    /// <param name="aTargetControl">対象コントロール</param>
    /// <param name="aTitle">タイトル</param>
    /// <param name="aMessage">メッセージ</param>
    public void Show(Control aTargetControl, String aTitle, String aMessage) {
      ForArgument.That(aTargetControl, "aTargetControl").InstanceIsCreated();
      ForArgument.That(aTitle, "aTitle").HasCharacterByTrimmed();
      ForArgument.That(aMessage, "aMessage").HasCharacterByTrimmed();

      // タイトルの作成
      myTitleLabel.Text = aTitle;

      // メッセージの作成
      Size textSize = this.MeasureTextSize(aMessage);
      // The 24 and 48 pixels add room around the measured text; a 100 x 20 message gives a 124 x
      // 68 form.
      this.Size = new Size(24 + textSize.Width, 48 + textSize.Height);
      // With the same 100 x 20 message the label becomes 108 x 20; starting at x 16 it ends at
      // 124, the form's right edge.
      myMessageLabel.Size = textSize + new Size(8, 0);
      myMessageLabel.Text = aMessage;

      // ターゲットのコントロール上に相対位置で表示する
      Point transform = new Point(aTargetControl.Size.Width + 8, -8);
      // The offset point is in the target's client coordinates, 8 pixels past its width and 8
      // above its top; a 120-wide target gives (128, -8) before conversion to screen coordinates,
      // which Location needs because the popup is a top-level form.
      transform = aTargetControl.PointToScreen(transform);
      this.Location =
        new Point(transform.X, transform.Y);
      this.DrawForm();

      // This calls the parameterless Form.Show, so the popup is modeless and the caller continues
      // at once.
      this.Show();
    }

    /// <summary>
    /// ポップアップを閉じます。
    /// </summary>
    public new void Close() {
      // Hiding keeps the form and its labels alive, so Show can reuse the instance and Title and
      // Message stay readable afterwards.
      this.Visible = false;
    }

    #endregion

    #region 【オーバーライドメソッド】

    protected override void Dispose(bool isDisposing) {
      if (isDisposing
          && this._components != null) {
        this._components.Dispose();
      }
      base.Dispose(isDisposing);
    }

    #endregion

    #region 【プライベートメソッド】

    /// <summary>
    /// ポップアップのデザインを定義します。
    /// </summary>
    private void DrawForm() {
      Graphics graphics = this.CreateGraphics();
      this.myPanel.BackColor = SystemColors.Info;
    }

    /// <summary>
    /// 画面のコンポーネントを初期化します。
    /// </summary>
    private void InitializeComponent() {
      ResourceManager resources = new ResourceManager(typeof(ErrorNoticePopup));
      this.myTitleLabel = new Label();
      this.myMessageLabel = new Label();
      this.myPictureBox = new PictureBox();
      this.myPanel = new Panel();
      this.myPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // myTitleLabel
      //
      this.myTitleLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.myTitleLabel.BackColor = Color.Transparent;
      this.myTitleLabel.Font = new Font("MS UI Gothic", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
      this.myTitleLabel.Location = new Point(28, 11);
      this.myTitleLabel.Name = "myTitleLabel";
      this.myTitleLabel.Size = new Size(156, 16);
      this.myTitleLabel.TabIndex = 0;
      this.myTitleLabel.Text = "�^�C�g����E";
      this.myTitleLabel.TextAlign = ContentAlignment.BottomLeft;
      this.myTitleLabel.Click += new EventHandler(this.myTitleLabel_Click);
      //
      // myMessageLabel
      //
      this.myMessageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.myMessageLabel.BackColor = Color.Transparent;
      this.myMessageLabel.Location = new Point(16, 32);
      this.myMessageLabel.Name = "myMessageLabel";
      this.myMessageLabel.Size = new Size(168, 16);
      this.myMessageLabel.TabIndex = 1;
      this.myMessageLabel.Text = "?E?EE";
      this.myMessageLabel.Click += new EventHandler(this.myInfomationLabel_Click);
      //
      // myPictureBox
      //
      this.myPictureBox.Image = ((Image)(resources.GetObject("myPictureBox.Image")));
      this.myPictureBox.Location = new Point(8, 8);
      this.myPictureBox.Name = "myPictureBox";
      this.myPictureBox.Size = new Size(16, 16);
      this.myPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
      this.myPictureBox.TabIndex = 2;
      this.myPictureBox.TabStop = false;
      this.myPictureBox.Click += new EventHandler(this.myPictureBox_Click);
      //
      // myPanel
      //
      this.myPanel.BorderStyle = BorderStyle.FixedSingle;
      this.myPanel.Controls.Add(this.myMessageLabel);
      this.myPanel.Controls.Add(this.myPictureBox);
      this.myPanel.Controls.Add(this.myTitleLabel);
      this.myPanel.Dock = DockStyle.Fill;
      this.myPanel.Location = new Point(0, 0);
      this.myPanel.Name = "myPanel";
      this.myPanel.Size = new Size(192, 60);
      this.myPanel.TabIndex = 3;
      this.myPanel.Click += new EventHandler(this.myPanel_Click);
      this.myPanel.Paint += new PaintEventHandler(this.myPanel_Paint);
      //
      // ErrorNoticePopup
      //
      this.AutoScaleBaseSize = new Size(5, 12);
      this.ClientSize = new Size(192, 60);
      this.Controls.Add(this.myPanel);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = "ErrorNoticePopup";
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.Manual;
      this.Text = "ErrorNoticePopup";
      this.TopMost = true;
      this.Click += new EventHandler(this.ErrorNoticePopup_Click);
      this.Paint += new PaintEventHandler(this.ErrorNoticePopup_Paint);
      this.myPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    #region 【イベントメソッド】

    /// <summary>
    /// ポップアップの画面描画時の処理を定義します。
    /// </summary>
    private void ErrorNoticePopup_Paint(object sender, PaintEventArgs e) {
      // Both Paint handlers run DrawForm, so the panel background is set again on each repaint.
      this.DrawForm();
    }

    /// <summary>
    /// パネルオブジェクト描画時の処理を定義します。
    /// </summary>
    private void myPanel_Paint(object sender, PaintEventArgs e) {
      this.DrawForm();
    }

    /// <summary>
    /// ポップアップを開いている時にクリックした時の処理を定義します。
    /// </summary>
    private void ErrorNoticePopup_Click(object sender, EventArgs e) {
      // This resolves to the hiding Close above rather than Form.Close, so a click only hides the
      // popup.
      this.Close();
    }

    /// <summary>
    /// パネルをクリックした時の処理を定義します。
    /// </summary>
    private void myPanel_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// 閉じるボタン（バツ）をクリック時の処理を定義します。
    /// </summary>
    private void myPictureBox_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// タイトル欄をクリック時の処理を定義します。
    /// </summary>
    private void myTitleLabel_Click(object sender, EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// 説明欄をクリック時の処理を定義します。
    /// </summary>
    private void myInfomationLabel_Click(object sender, EventArgs e) {
      this.Close();
    }

    #endregion
  }
}
