/*
 * Turns the primary screen into a dimmed, borderless overlay where a left drag draws a selection
 * rectangle, and later drags on its edges or corners resize it. The rectangle is a white
 * CaptureRectControl, and white is the form's transparency colour, so the screen shows through it.
 * Mouse events raised on the rectangle are shifted into form coordinates and fed to the same
 * handlers, which share the drag and resize flags and the start point. A companion CaptureForm2,
 * created on Load, is kept beside the rectangle, and the two capture methods copy the screen area
 * under it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlveRio
{
	public partial class CaptureForm : Form
	{
		/// <summary>
		/// The current selection, or null; RemoveRect disposes it and sets it back to null.
		/// </summary>
		private CaptureRectControl rectControl;
		/// <summary>
		/// True while the left button is held to draw or resize.
		/// </summary>
		private bool dragFlag;
		/// <summary>
		/// Set by the first MouseUp after a drag; from then on presses and moves resize the
		/// existing rectangle until RemoveRect clears it.
		/// </summary>
		private bool dragFinished;
		/// <summary>
		/// Which edges follow the pointer in a resize; the hover hit test sets them, two at once
		/// for a corner.
		/// </summary>
		private bool resizeLeft;
		private bool resizeRight;
		private bool resizeTop;
		private bool resizeBottom;
		/// <summary>
		/// While drawing, the press point that stays fixed; while resizing, the last pointer
		/// position, so each move applies only its own change.
		/// </summary>
		private int startX;
		private int startY;
		/// <summary>
		/// Created in CaptureForm_Load; the rectangle handlers and Close_Click use it, so they need
		/// the form loaded first.
		/// </summary>
		private CaptureForm2 f2;

		public Bitmap ClippedBitmap { get; set; }

		public CaptureForm()
		{
			this.InitializeComponent();

			Rectangle rect = Screen.PrimaryScreen.Bounds;
			this.Size = new Size(rect.Width, rect.Height);

			this.rectControl = null;
			this.dragFlag = false;
			this.dragFinished = false;
			this.resizeLeft = false;
			this.resizeRight = false;
			this.resizeTop = false;
			this.resizeBottom = false;
			this.startX = 0;
			this.startY = 0;
			this.ClippedBitmap = null;
		}

		private void Close_Click(object sender, EventArgs e)
		{
			this.f2.Close();
			this.f2.Dispose();
			this.Close();
		}

		private void CaptureForm_MouseDown(object sender, MouseEventArgs e)
		{
			// Only the left button acts, so a right click can open the context menu without
			// touching the selection.
			if (e.Button == MouseButtons.Left)
			{
				// No finished rectangle: a press removes any old one and places a zero-sized
				// rectangle at the pointer, which anchors the drag.
				if (this.dragFinished == false)
				{
					if (this.dragFlag == false)
					{
						this.RemoveRect();

						this.dragFlag = true;
						this.dragFinished = false;
						this.CreateRect();
						this.rectControl.Location = new Point(e.X, e.Y);
						this.startX = e.X;
						this.startY = e.Y;
						Controls.Add(this.rectControl);
					}
					else
					{
						// A left press while a drawing drag is still running discards the
						// rectangle.
						this.RemoveRect();
					}
				}
				else
				{
					// With a finished rectangle, a press starts a resize only if the last hover
					// left the pointer on an edge or corner; otherwise nothing changes.
					if (this.dragFlag == false)
					{
						if (this.resizeLeft == true ||
							 this.resizeRight == true ||
							 this.resizeTop == true ||
							 this.resizeBottom == true)
						{
							this.dragFlag = true;
							this.startX = e.X;
							this.startY = e.Y;
						}
					}
				}
			}
		}

		private void CaptureForm_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.dragFinished == true)
			{
				if (this.dragFlag == true)
				{
					if (this.resizeLeft == true)
					{
						// The left edge moves and the right stays put: left at 100, width 50,
						// pointer from 100 to 90 gives width 60 and left 90, right edge still at
						// 150.
						this.rectControl.Width = this.rectControl.Width - (e.X - this.startX);
						this.rectControl.Location = new Point(e.X, this.rectControl.Location.Y);
						this.startX = e.X;
						this.rectControl.DrawLine = true;
					}
					if (this.resizeRight == true)
					{
						this.rectControl.Width = this.rectControl.Width + (e.X - this.startX);
						this.startX = e.X;
						this.rectControl.DrawLine = true;
					}
					if (this.resizeTop == true)
					{
						this.rectControl.Height = this.rectControl.Height - (e.Y - this.startY);
						this.rectControl.Location = new Point(this.rectControl.Location.X, e.Y);
						this.startY = e.Y;
						this.rectControl.DrawLine = true;
					}
					if (this.resizeBottom == true)
					{
						this.rectControl.Height = this.rectControl.Height + (e.Y - this.startY);
						this.startY = e.Y;
						this.rectControl.DrawLine = true;
					}
					if (this.resizeLeft == false &&
						 this.resizeRight == false &&
						 this.resizeTop == false &&
						 this.resizeBottom == false)
					{
						this.rectControl.DrawLine = false;
					}

					this.rectControl.Refresh();
				}

				// A resize that collapses the rectangle, or a plain click that left it 0 by 0,
				// removes it here on the next move, returning the form to drawing mode.
				if (this.rectControl.Width <= 0 ||
					 this.rectControl.Height <= 0)
				{
					this.RemoveRect();
				}

				// Hover hit test over a band LINE_WIDTH wide on either side of each edge; corners
				// are tested first, and the side tests cover only each edge's own length.
				if (this.rectControl != null)
				{
					//Left Top
					this.rectControl.DrawLine = true;
					// With LINE_WIDTH 2 and the top-left corner at (100, 50), any pointer with x
					// from 98 to 102 and y from 48 to 52 selects this corner.
					if (e.X >= this.rectControl.Location.X - CaptureRectControl.LINE_WIDTH && e.X <= this.rectControl.Location.X + CaptureRectControl.LINE_WIDTH &&
						 e.Y >= this.rectControl.Location.Y - CaptureRectControl.LINE_WIDTH && e.Y <= this.rectControl.Location.Y + CaptureRectControl.LINE_WIDTH)
					{
						this.Cursor = Cursors.SizeAll;
						this.resizeLeft = true;
						this.resizeRight = false;
						this.resizeTop = true;
						this.resizeBottom = false;
					}
					//Right Top
					else if (e.X >= this.rectControl.Location.X + this.rectControl.Width - CaptureRectControl.LINE_WIDTH && e.X <= this.rectControl.Location.X + this.rectControl.Width + CaptureRectControl.LINE_WIDTH &&
						 e.Y >= this.rectControl.Location.Y - CaptureRectControl.LINE_WIDTH && e.Y <= this.rectControl.Location.Y + CaptureRectControl.LINE_WIDTH)
					{
						this.Cursor = Cursors.SizeAll;
						this.resizeLeft = false;
						this.resizeRight = true;
						this.resizeTop = true;
						this.resizeBottom = false;
					}
					//Left Bottom
					else if (e.X >= this.rectControl.Location.X - CaptureRectControl.LINE_WIDTH && e.X <= this.rectControl.Location.X + CaptureRectControl.LINE_WIDTH &&
						 e.Y >= this.rectControl.Location.Y + this.rectControl.Height - CaptureRectControl.LINE_WIDTH && e.Y <= this.rectControl.Location.Y + this.rectControl.Height + CaptureRectControl.LINE_WIDTH)
					{
						this.Cursor = Cursors.SizeAll;
						this.resizeLeft = true;
						this.resizeRight = false;
						this.resizeTop = false;
						this.resizeBottom = true;
					}
					//Right Bottom
					else if (e.X >= this.rectControl.Location.X + this.rectControl.Width - CaptureRectControl.LINE_WIDTH && e.X <= this.rectControl.Location.X + this.rectControl.Width + CaptureRectControl.LINE_WIDTH &&
						 e.Y >= this.rectControl.Location.Y + this.rectControl.Height - CaptureRectControl.LINE_WIDTH && e.Y <= this.rectControl.Location.Y + this.rectControl.Height + CaptureRectControl.LINE_WIDTH)
					{
						this.Cursor = Cursors.SizeAll;
						this.resizeLeft = false;
						this.resizeRight = true;
						this.resizeTop = false;
						this.resizeBottom = true;
					}
					//Left
					else if (e.X >= this.rectControl.Location.X - CaptureRectControl.LINE_WIDTH && e.X <= this.rectControl.Location.X + CaptureRectControl.LINE_WIDTH &&
						 e.Y >= this.rectControl.Location.Y && e.Y <= this.rectControl.Location.Y + this.rectControl.Height)
					{
						this.Cursor = Cursors.SizeWE;
						this.resizeLeft = true;
						this.resizeRight = false;
						this.resizeTop = false;
						this.resizeBottom = false;
					}
					//Top
					else if (e.Y >= this.rectControl.Location.Y - CaptureRectControl.LINE_WIDTH && e.Y <= this.rectControl.Location.Y + CaptureRectControl.LINE_WIDTH &&
						 e.X >= this.rectControl.Location.X && e.X <= this.rectControl.Location.X + this.rectControl.Width)
					{
						this.Cursor = Cursors.SizeNS;
						this.resizeLeft = false;
						this.resizeRight = false;
						this.resizeTop = true;
						this.resizeBottom = false;
					}
					//Right
					else if (e.X >= this.rectControl.Location.X + this.rectControl.Width - CaptureRectControl.LINE_WIDTH && e.X <= this.rectControl.Location.X + this.rectControl.Width + CaptureRectControl.LINE_WIDTH &&
						 e.Y >= this.rectControl.Location.Y && e.Y <= this.rectControl.Location.Y + this.rectControl.Height)
					{
						this.Cursor = Cursors.SizeWE;
						this.resizeLeft = false;
						this.resizeRight = true;
						this.resizeTop = false;
						this.resizeBottom = false;
					}
					//Bottom
					else if (e.Y >= this.rectControl.Location.Y + this.rectControl.Height - CaptureRectControl.LINE_WIDTH && e.Y <= this.rectControl.Location.Y + this.rectControl.Height + CaptureRectControl.LINE_WIDTH &&
						 e.X >= this.rectControl.Location.X && e.X <= this.rectControl.Location.X + this.rectControl.Width)
					{
						this.Cursor = Cursors.SizeNS;
						this.resizeLeft = false;
						this.resizeRight = false;
						this.resizeTop = false;
						this.resizeBottom = true;
					}
					//Other
					else
					{
						this.Cursor = Cursors.Default;
						this.resizeLeft = false;
						this.resizeRight = false;
						this.resizeTop = false;
						this.resizeBottom = false;
						this.rectControl.DrawLine = false;
					}

					this.rectControl.Refresh();
				}
			}
			else
			{
				if (this.dragFlag == true)
				{
					this.rectControl.DrawLine = true;

					// Width is the distance from the start point. Dragging left or up moves the
					// origin: start 100, pointer 60 gives X 60, width 40; back right of the start,
					// the origin is the start point again.
					if (e.X > this.startX)
					{
						this.rectControl.Width = e.X - this.startX;
						this.rectControl.Location = new Point(this.startX, this.rectControl.Location.Y);
					}
					else
					{
						this.rectControl.Width = this.startX - e.X;
						this.rectControl.Location = new Point(e.X, this.rectControl.Location.Y);
					}

					if (e.Y > this.startY)
					{
						this.rectControl.Height = e.Y - this.startY;
						this.rectControl.Location = new Point(this.rectControl.Location.X, this.startY);
					}
					else
					{
						this.rectControl.Height = this.startY - e.Y;
						this.rectControl.Location = new Point(this.rectControl.Location.X, e.Y);
					}

					this.rectControl.Refresh();
				}
			}
		}

		private void CaptureForm_MouseUp(object sender, MouseEventArgs e)
		{
			// Only a release after a real drawing or resizing drag marks the rectangle finished;
			// the edge flags are cleared so the next hover recomputes them.
			if (e.Button == MouseButtons.Left)
			{
				if (this.dragFlag == true)
				{
					this.dragFinished = true;
				}

				this.dragFlag = false;
				this.resizeLeft = false;
				this.resizeRight = false;
				this.resizeTop = false;
				this.resizeBottom = false;

				if (this.rectControl != null)
				{
					this.rectControl.DrawLine = false;
					this.rectControl.Refresh();
				}
			}
		}
		/// <summary>
		/// Builds a zero-sized rectangle, wires its events and swaps the companion form's label for
		/// its control; the caller sets the location and adds it to Controls.
		/// </summary>
		private void CreateRect()
		{
			this.rectControl = new CaptureRectControl();
			this.rectControl.Width = 0;
			this.rectControl.Height = 0;
			// The rectangle covers part of the form, so its mouse events go to the same handlers,
			// in the form's coordinates.
			this.rectControl.MouseDown += delegate(object sender, MouseEventArgs e) { this.CaptureForm_MouseDown(sender, this.ToFormCoordinates(e)); };
			this.rectControl.MouseMove += delegate(object sender, MouseEventArgs e) { this.CaptureForm_MouseMove(sender, this.ToFormCoordinates(e)); };
			// MouseUp goes through untranslated because that handler reads only the button.
			this.rectControl.MouseUp += new MouseEventHandler(this.CaptureForm_MouseUp);
			this.rectControl.Move += new EventHandler(this.RectControl_Move);
			this.rectControl.Resize += new EventHandler(this.RectControl_Resize);

			this.f2.LabelVisible = false;
			this.f2.ControlVisible = true;
			// The rectangle is still at its default location here; when MouseDown then sets a
			// different Location, Move fires and places the control again.
			this.f2.ControlLocation = new Point(this.rectControl.Location.X + this.rectControl.Width - this.f2.ControlSize.Width,
															this.rectControl.Location.Y + this.rectControl.Height + CaptureRectControl.LINE_WIDTH);
			this.f2.MessageVisible = false;
		}

		/// <summary>
		/// Shifts coordinates relative to the rectangle by its Left and Top: a point (5, 5) inside
		/// a rectangle at (100, 40) becomes (105, 45) on the form.
		/// </summary>
		private MouseEventArgs ToFormCoordinates(MouseEventArgs e)
		{
			return new MouseEventArgs(e.Button, e.Clicks, e.X + this.rectControl.Left, e.Y + this.rectControl.Top, e.Delta);
		}

		/// <summary>
		/// Caps the height so the companion control fits below it within the form: form height
		/// 1080, control height 30 and LINE_WIDTH 2 allow at most 1048.
		/// </summary>
		private void RectControl_Resize(object sender, EventArgs e)
		{
			if (this.rectControl.Height > this.Height - this.f2.ControlSize.Height - CaptureRectControl.LINE_WIDTH)
			{
				this.rectControl.Height = this.Height - (this.f2.ControlSize.Height + CaptureRectControl.LINE_WIDTH);
			}

			// The control's right edge lines up with the rectangle's right edge, LINE_WIDTH below
			// its bottom: a 200 by 100 rectangle at (500, 300) and a 150 by 30 control give (550,
			// 402).
			int X = 0, Y = 0;
			X = this.rectControl.Location.X + this.rectControl.Width - this.f2.ControlSize.Width;
			Y = this.rectControl.Location.Y + this.rectControl.Height + CaptureRectControl.LINE_WIDTH;
			// If that would start left of the form, the control lines up with the rectangle's left
			// edge instead.
			if (X < 0)
				X = this.rectControl.Location.X;
			// If it would run off the bottom and there is room above, it goes above instead: a
			// rectangle at Y 1000, 60 high, gives Y 968.
			if (Y > this.Height - this.f2.ControlSize.Height - CaptureRectControl.LINE_WIDTH)
			{
				if (this.rectControl.Location.Y > this.f2.ControlSize.Height + CaptureRectControl.LINE_WIDTH)
				{
					Y = this.rectControl.Location.Y - this.f2.ControlSize.Height - CaptureRectControl.LINE_WIDTH;
				}
			}

			this.f2.ControlLocation = new Point(X, Y);
		}

		/// <summary>
		/// Same placement as RectControl_Resize, without the height cap.
		/// </summary>
		private void RectControl_Move(object sender, EventArgs e)
		{
			int X = 0, Y = 0;
			X = this.rectControl.Location.X + this.rectControl.Width - this.f2.ControlSize.Width;
			Y = this.rectControl.Location.Y + this.rectControl.Height + CaptureRectControl.LINE_WIDTH;
			if (X < 0)
				X = this.rectControl.Location.X;
			if (Y > this.Height - this.f2.ControlSize.Height - CaptureRectControl.LINE_WIDTH)
			{
				if (this.rectControl.Location.Y > this.f2.ControlSize.Height + CaptureRectControl.LINE_WIDTH)
				{
					Y = this.rectControl.Location.Y - this.f2.ControlSize.Height - CaptureRectControl.LINE_WIDTH;
				}
			}

			this.f2.ControlLocation = new Point(X, Y);
		}

		/// <summary>
		/// Drops the rectangle and resets every drag flag and the start point, so the next left
		/// press draws anew; the companion shows its label again even when no rectangle existed.
		/// </summary>
		public void RemoveRect()
		{
			if (this.rectControl != null)
			{
				this.Cursor = Cursors.Default;
				this.Controls.Remove(this.rectControl);
				this.rectControl.Dispose();
				this.rectControl = null;
				this.startX = 0;
				this.startY = 0;
				this.dragFlag = false;
				this.dragFinished = false;
				this.resizeLeft = false;
				this.resizeRight = false;
				this.resizeTop = false;
				this.resizeBottom = false;
			}

			this.f2.LabelVisible = true;
			this.f2.ControlVisible = false;
			this.f2.MessageVisible = false;
		}

		public void CaptureScreenToClipBoard()
		{
			if (this.rectControl != null)
			{
				// The border is repainted white first so the black dashes are not in the copy.
				this.rectControl.DrawLine = false;
				this.rectControl.Refresh();

				Size size = new Size(this.rectControl.Width, this.rectControl.Height);
				Bitmap bitmap = new Bitmap(size.Width, size.Height);
				Graphics g = Graphics.FromImage(bitmap);
				// The rectangle's location on the form is used directly as the screen source
				// point, and the area lands at the bitmap's origin.
				g.CopyFromScreen(this.rectControl.Location.X, this.rectControl.Location.Y, 0, 0, size);
				Clipboard.SetImage(bitmap);
				g.Dispose();
				// The bitmap is not disposed: Mono's clipboard keeps the image itself and reads it
				// when it is asked for.
			}
		}

		public void CaptureScreen()
		{
			if (this.rectControl != null)
			{
				this.rectControl.DrawLine = false;
				this.rectControl.Refresh();

				Size size = new Size(this.rectControl.Width, this.rectControl.Height);
				Bitmap bitmap = new Bitmap(size.Width, size.Height);
				Graphics g = Graphics.FromImage(bitmap);
				g.CopyFromScreen(this.rectControl.Location.X, this.rectControl.Location.Y, 0, 0, size);
				this.ClippedBitmap = bitmap;
				g.Dispose();
			}
		}

		/// <summary>
		/// Creates and shows the companion form with its control and message hidden; as an owned
		/// form it stays in front of this one.
		/// </summary>
		private void CaptureForm_Load(object sender, EventArgs e)
		{
			this.f2 = new CaptureForm2();
			this.f2.ControlVisible = false;
			this.f2.MessageVisible = false;
			this.f2.Owner = this;
			this.f2.Show();
		}
	}
}
