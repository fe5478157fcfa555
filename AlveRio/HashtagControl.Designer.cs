namespace AlveRio
{
    partial class HashtagControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.hashtagLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // hashtagLabel
            // 
            this.hashtagLabel.AutoSize = true;
            this.hashtagLabel.Font = new System.Drawing.Font("MS UI Gothic", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.hashtagLabel.Location = new System.Drawing.Point(5, 5);
            this.hashtagLabel.Margin = new System.Windows.Forms.Padding(0);
            this.hashtagLabel.Name = "hashtagLabel";
            this.hashtagLabel.Size = new System.Drawing.Size(45, 21);
            this.hashtagLabel.TabIndex = 1;
            this.hashtagLabel.Text = "test";
            this.hashtagLabel.Click += new System.EventHandler(this.hashtagLabel_Click);
            // 
            // HashtagControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.hashtagLabel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "HashtagControl";
            this.Size = new System.Drawing.Size(180, 33);
            this.Load += new System.EventHandler(this.HashtagControl_Load);
            this.Leave += new System.EventHandler(this.HashtagControl_Leave);
            this.Enter += new System.EventHandler(this.HashtagControl_Enter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label hashtagLabel;
    }
}
