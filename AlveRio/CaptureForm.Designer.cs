using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace AlveRio
{
	public partial class CaptureForm
	{
		private IContainer components;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem toolStripMenuItem1;
		
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CaptureForm));
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.AccessibleDescription = null;
			this.contextMenuStrip1.AccessibleName = null;
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			this.contextMenuStrip1.BackgroundImage = null;
			this.contextMenuStrip1.Font = null;
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
             this.toolStripMenuItem1});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.AccessibleDescription = null;
			this.toolStripMenuItem1.AccessibleName = null;
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			this.toolStripMenuItem1.BackgroundImage = null;
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.ShortcutKeyDisplayString = null;
			this.toolStripMenuItem1.Click += new EventHandler(this.Close_Click);
			// 
			// CaptureForm
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.ControlDark;
			this.BackgroundImage = null;
			this.ContextMenuStrip = this.contextMenuStrip1;
			this.Font = null;
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "CaptureForm";
			this.Opacity = 0.7;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.TransparencyKey = Color.White;
			this.Load += new EventHandler(this.CaptureForm_Load);
			this.MouseUp += new MouseEventHandler(this.CaptureForm_MouseUp);
			this.MouseDown += new MouseEventHandler(this.CaptureForm_MouseDown);
			this.MouseMove += new MouseEventHandler(this.CaptureForm_MouseMove);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
