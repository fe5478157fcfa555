using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
	partial class CaptureRectControl
	{
		private IContainer components;
		
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// CaptureRectControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Margin = new Padding(0);
			this.Name = "CaptureRectControl";
			this.Paint += new PaintEventHandler(this.CaptureRectControl_Paint);
			this.ResumeLayout(false);
		}
	}
}
