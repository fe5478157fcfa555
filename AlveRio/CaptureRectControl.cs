/*
 * A white user control marking the selected area, painted with a dashed border that is black while
 * DrawLine is set and white otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace AlveRio
{
	public partial class CaptureRectControl : UserControl
	{
		public static int LINE_WIDTH = 2;
		public bool DrawLine { get; set; }
		public CaptureRectControl()
		{
			this.InitializeComponent();
			this.DrawLine = true;
		}

		private void CaptureRectControl_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Pen pen;
			if (this.DrawLine == true)
			{
				pen = new Pen(Brushes.Black);
			}
			else
			{
				pen = new Pen(Brushes.White);
			}
			pen.DashStyle = DashStyle.Dash;
			pen.Width = LINE_WIDTH;

			g.FillRectangle(Brushes.White, 0, 0, this.Width, this.Height);
			// Inset by one pixel so a 2-pixel stroke, centred on the outline, stays within the
			// control's bounds.
			g.DrawRectangle(pen, 0 + pen.Width - 1, 0 + pen.Width - 1, this.Width - pen.Width, this.Height - pen.Width);
			pen.Dispose();
		}
	}
}
