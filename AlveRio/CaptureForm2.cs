/*
 * Full-screen overlay shown over the capture window that owns it. The form's white is its
 * TransparencyKey, so only the hint label, the button strip and the message are drawn, and the
 * white areas show what lies below. Every button passes its work to the owner, cast to
 * CaptureForm, so this form must be owned by one before any button is clicked. The owner uses the
 * write-only properties to decide what shows and where, and reads ControlSize to place the strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
    /// <summary>
    /// キャプチャ画像のツイートフォーム
    /// </summary>
    public class CaptureForm2 : Form
    {
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button tweetButton;
        private Button copyButton;
        private Button clearButton;
        private Button closeButton;
        private Label messageLabel;
        /// <summary>
        /// The hint is drawn in WhiteSmoke, which differs from the White key, so the text stays
        /// visible while the white background does not.
        /// </summary>
        private Label label1;

        /// <summary>
        /// 「Click and Drag」テキスト表示
        /// </summary>
        public bool LabelVisible
        {
            set
            {
                this.label1.Visible = value;
            }
        }

        /// <summary>
        /// 操作用ボタン表示
        /// </summary>
        public bool ControlVisible
        {
            set
            {
                this.flowLayoutPanel1.Visible = value;
            }
        }

        /// <summary>
        /// メッセージテキスト表示
        /// </summary>
        public bool MessageVisible
        {
            set
            {
                this.messageLabel.Visible = value;
            }
        }

        /// <summary>
        /// 操作用ボタンの左上座標
        /// </summary>
        public Point ControlLocation
        {
            set
            {
                this.flowLayoutPanel1.Location = value;
            }
        }

        /// <summary>
        /// 操作用ボタンのサイズ
        /// </summary>
        public Size ControlSize
        {
            // The owner needs the strip's size to place it next to the dragged region.
            get
            {
                return this.flowLayoutPanel1.Size;
            }
        }

        /// <summary>
        /// The form covers only the primary screen's bounds. The strip and the message stay hidden
        /// until the owner shows them.
        /// </summary>
        public CaptureForm2()
        {
            InitializeComponent();
            Rectangle rect;
            rect = Screen.PrimaryScreen.Bounds;
            this.Size = new Size(rect.Width, rect.Height);
            this.flowLayoutPanel1.Visible = false;
            this.messageLabel.Visible = false;
        }

        /// <summary>
        /// 矩形ハイライト領域を削除する
        /// </summary>
        private void RemoveRect()
        {
            ((CaptureForm)this.Owner).RemoveRect();
        }

        /// <summary>
        /// クリアボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            // Removes the highlighted region through the owner; the overlay stays open for a new
            // drag.
            RemoveRect();
        }

        /// <summary>
        /// 閉じるボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            ((CaptureForm)this.Owner).Close();
        }

        /// <summary>
        /// ツイートボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TweetButton_Click(object sender, EventArgs e)
        {
            // The capture is taken before the owner closes, since closing the owner also closes
            // this form.
            CaptureScreen();
            ((CaptureForm)this.Owner).Close();
        }

        /// <summary>
        /// コピーボタンクリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyButton_Click(object sender, EventArgs e)
        {
            // Copies the region, clears its highlight, then shows the copied message; the overlay
            // stays open.
            CaptureScreenToClipBoard();
            RemoveRect();
            this.messageLabel.Text = AlveRio.Properties.MessageResource.ScreenCapture_MSG_Copied;
            this.messageLabel.Visible = true;
            // Width is read after the text is set, so with AutoSize the label is centred on its
            // new text. On a 1920-wide form, a 200-wide label goes to x = 860, with its top at
            // half the form's height.
            this.messageLabel.Location = new Point(this.Width / 2 - this.messageLabel.Width / 2, this.Height / 2);
        }

        /// <summary>
        /// スクリーンをキャプチャしてクリップボードにコピーする
        /// </summary>
        private void CaptureScreenToClipBoard()
        {
            ((CaptureForm)this.Owner).CaptureScreenToClipBoard();
        }

        /// <summary>
        /// スクリーンをキャプチャして編集フォームにセットする
        /// </summary>
        private void CaptureScreen()
        {
            ((CaptureForm)this.Owner).CaptureScreen();
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// フォームのコントロールを初期化する
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CaptureForm2));
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.tweetButton = new Button();
            this.copyButton = new Button();
            this.clearButton = new Button();
            this.closeButton = new Button();
            this.messageLabel = new Label();
            this.label1 = new Label();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = Color.White;
            this.flowLayoutPanel1.Controls.Add(this.tweetButton);
            this.flowLayoutPanel1.Controls.Add(this.copyButton);
            this.flowLayoutPanel1.Controls.Add(this.clearButton);
            this.flowLayoutPanel1.Controls.Add(this.closeButton);
            this.flowLayoutPanel1.Location = new Point(12, 168);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(254, 36);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // tweetButton
            // 
            this.tweetButton.Location = new Point(3, 3);
            this.tweetButton.Name = "tweetButton";
            this.tweetButton.Size = new Size(57, 28);
            this.tweetButton.TabIndex = 0;
            this.tweetButton.Text = "Tweet";
            this.tweetButton.UseVisualStyleBackColor = true;
            this.tweetButton.Click += new EventHandler(this.TweetButton_Click);
            // 
            // copyButton
            // 
            this.copyButton.Location = new Point(66, 3);
            this.copyButton.Name = "copyButton";
            this.copyButton.Size = new Size(57, 28);
            this.copyButton.TabIndex = 3;
            this.copyButton.Text = "Copy";
            this.copyButton.UseVisualStyleBackColor = true;
            this.copyButton.Click += new EventHandler(this.CopyButton_Click);
            // 
            // clearButton
            // 
            this.clearButton.Location = new Point(129, 3);
            this.clearButton.Name = "clearButton";
            this.clearButton.Size = new Size(57, 28);
            this.clearButton.TabIndex = 1;
            this.clearButton.Text = "Clear";
            this.clearButton.UseVisualStyleBackColor = true;
            this.clearButton.Click += new EventHandler(this.ClearButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new Point(192, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(57, 28);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.CloseButton_Click);
            // 
            // messageLabel
            // 
            this.messageLabel.AutoSize = true;
            this.messageLabel.BackColor = Color.White;
            this.messageLabel.Font = new Font("MS UI Gothic", 20.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.messageLabel.ForeColor = Color.Red;
            this.messageLabel.Location = new Point(89, 128);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(78, 27);
            this.messageLabel.TabIndex = 3;
            this.messageLabel.Text = "label2";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.White;
            this.label1.Font = new Font("MS UI Gothic", 26.25F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = Color.WhiteSmoke;
            this.label1.Location = new Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(242, 35);
            this.label1.TabIndex = 1;
            this.label1.Text = "Click and Drag";
            // 
            // CaptureForm2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(284, 263);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CaptureForm2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CaptureForm";
            this.TopMost = true;
            this.TransparencyKey = Color.White;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
