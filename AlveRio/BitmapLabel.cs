/*
 * Renders a hidden Label's text into an offscreen bitmap and paints a horizontally scrolling slice
 * of it onto this panel, like a ticker. Setting Text measures the text, rebuilds the bitmap in the
 * skin's ticker colors and invalidates the panel. SetLeft and MoveLeft change the shared
 * horizontal offset, and each paint copies the visible part of the bitmap and fills the rest of
 * the panel with the background color. The panel owns both the label and the bitmap and disposes
 * them with itself.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization.Formatters;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;

namespace AlveRio
{
    public class BitmapLabel: Panel
    {
        /// <summary>
        /// Holds the text and font used for measuring and drawing; it is kept hidden and is never
        /// shown itself.
        /// </summary>
        private Label label = null;
        /// <summary>
        /// Panel x coordinate of the bitmap's left edge; a negative value means the text has
        /// scrolled partly off the left side.
        /// </summary>
        private int left = 0;
        /// <summary>
        /// Null until Text is first set, so nothing is painted before then.
        /// </summary>
        private Bitmap bitmap = null; 

        public Label Label 
        {
            get {return this.label;}
            set 
            { 
                this.label = value;
                if (this.label != null) 
                {
                    this.label.Visible = false;
                }
            }
        }

        public override string Text
        {
            get 
            { 
                if (this.label!=null) 
                {
                    return label.Text;
                }
                else
                {
                    return null;
                }
            }

            set 
            {
                // With no label assigned, setting Text does nothing.
                if (this.label!=null)
                {
                    try
                    {
                        this.label.Text = value;
                        // The bitmap is rebuilt before Invalidate so the next paint shows the new
                        // text.
                        SetBitmapData(label);
                        this.Invalidate();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The text colors are read from the skin only here, so a later skin color change shows
        /// only after Text is set again.
        /// </summary>
        private void SetBitmapData(Label label)
        {
            Graphics dc0 = null;
            dc0 = this.CreateGraphics();

            SizeF sizeF;
            sizeF = dc0.MeasureString(label.Text, label.Font);
            dc0.Dispose();

            // The old bitmap is disposed before it is replaced, releasing its GDI resources.
            if (this.bitmap != null) 
            {
                this.bitmap.Dispose();
                this.bitmap = null;
            }

            // Three extra pixels of height leave room for the text, which is drawn 3 pixels down.
            // A measured size of 120.2 x 14.6 gives a 121 x 18 bitmap; an empty text, 1 pixel wide.
            this.bitmap = new Bitmap(Math.Max(1, (int)Math.Ceiling(sizeF.Width)), (int)Math.Ceiling(sizeF.Height+3));

            SolidBrush brushFore, brushBack;
            brushFore = TimelineTickerForm.GetBrush(AlveRioSkin.TickerStringColor.ToArgb());
            brushBack = TimelineTickerForm.GetBrush(AlveRioSkin.TickerAreaBackColor.ToArgb());

            Graphics dc1 = null;
            dc1 = Graphics.FromImage(this.bitmap);

            dc1.FillRectangle(brushBack, 0, 0, bitmap.Width, bitmap.Height);
            dc1.DrawString(label.Text, label.Font, brushFore, new PointF(0, 3));

            dc1.Dispose();
            return;
        }

        public BitmapLabel()
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Visible = false;
            label.BackColor = this.BackColor;
            label.Margin = new Padding(0);
            label.Padding = new Padding(0);

            this.Label = label;

            this.bitmap = null;
            this.left = 0;

            // Together with the empty OnPaintBackground, this makes DrawText responsible for every
            // pixel; double buffering avoids flicker while scrolling.
            this.SetStyle(ControlStyles.Opaque, true);
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Copies the parent's current size once; later parent resizes are not followed.
        /// </summary>
        public void InitBitmapLabel(Control parent)
        {
            this.Width = parent.Width;
            this.Height = parent.Height;
        }

        public void SetLeft(int left)
        {
            this.left = left;
            this.Invalidate();
        }

        /// <summary>
        /// Worked example: Width 200, bitmap 300, left -295, step 10 gives -295+300-10 = -5 &lt; 0,
        /// so left wraps to 200 and the text re-enters from the right edge. Otherwise both branches
        /// subtract step. Nothing happens before a bitmap exists.
        /// </summary>
        public void MoveLeft(int step)
        {
            if (this.bitmap != null)
            {
                if (this.left - step >= 0)
                {
                    this.left -= step;
                }
                else
                {
                    if (this.left + this.bitmap.Width - step >= 0)
                    {
                        this.left -= step;
                    }
                    else
                    {
                        this.left = this.Width;
                    }
                }
                this.Invalidate();
            }
        }

        private void Label_Click(object sender, EventArgs e)
        {
            base.OnClick(e);        
        }

        /// <summary>
        /// Left empty so the background is never erased; DrawText fills the uncovered strips.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            DrawText(pe.Graphics);
        }

        /// <summary>
        /// Computes a source range [r1, r2) in the bitmap and a destination range [d1, d2) on the
        /// panel, fills outside the destination with background, then copies the slice. Example:
        /// Width 200, bitmap 300, left -50 gives r1 50, r2 250, d1 0, d2 200. Left 40 with a
        /// 100-pixel bitmap gives r1 0, r2 100, d1 40, d2 140, filling 0..40 and 140..200.
        /// </summary>
        private void DrawText(Graphics g)
        {
            if (bitmap!=null) 
            {
                          
                int r1, r2;     // texture区間
                int d1, d2;     // panel区間

                if (this.left >= 0)
                {
                    r1 = 0;
                    d1 = this.left;
                    if (bitmap.Width > this.Width)
                    {
                        r2 = this.Width - this.left;
                    }
                    else
                    {
                        r2 = bitmap.Width;
                    }

                    if (this.left + bitmap.Width > this.Width)
                    {
                        d2 = this.Width;
                    }
                    else
                    {
                        d2 = this.left + bitmap.Width;
                    }

                }
                else
                {
                    if (bitmap.Width > this.Width)
                    {
                        // A bitmap scrolled entirely past the left edge gets r1 = r2 = 0, which
                        // later means nothing is drawn.
                        if (bitmap.Width + this.left >= 0)
                        {
                            r1 = -this.left;
                            r2 = this.Width - this.left;
                        }
                        else
                        {
                            r1 = 0;//不要
                            r2 = 0; //不要
                        }
                    }
                    else
                    {
                        if (bitmap.Width + this.left >= 0)
                        {
                            r1 = -this.left;
                            r2 = bitmap.Width;
                        }
                        else
                        {
                            r1 = 0;//不要
                            r2 = 0; //不要
                        }
                    }

                    d1 = 0;
                    // d2 is the panel x where the visible text ends, clamped to the panel width.
                    if (bitmap.Width + this.left > 0)
                    {
                        if (bitmap.Width+this.left > this.Width)
                        {
                            d2 = this.Width;
                        }
                        else
                        {
                            d2 = bitmap.Width + this.left;
                        }
                    }
                    else
                    {
                        d2 = 0;//不要
                    }
                }

                SolidBrush brush;
                brush = TimelineTickerForm.GetBrush(AlveRioSkin.TickerAreaBackColor.ToArgb());

                // Fills the gap left of the text when it starts inside the panel.
                if (d1 > 0)
                {
                    g.FillRectangle(brush, 0, 0, d1, this.Height);
                }

                // Fills the gap right of the text's end.
                if (d2 < this.Width)
                {
                    g.FillRectangle(brush, d2, 0, this.Width-d2, this.Height);
                }

                // Both ranges being zero marks that no part of the bitmap is visible, so the whole
                // panel becomes background.
                if ((r1 == 0) && (r2 == 0))
                {
                    brush = TimelineTickerForm.GetBrush(AlveRioSkin.TickerAreaBackColor.ToArgb());
                    g.FillRectangle(brush, 0, 0, this.Width, this.Height);
                }
                else
                {
                    if (this.left >= 0)
                    {
                        // Source and destination share width and height, so the slice is copied
                        // 1:1 without scaling.
                        g.DrawImage(this.bitmap, new Rectangle(this.left, 0, r2 - r1, this.Height), new Rectangle(r1, 0, r2 - r1, this.Height), GraphicsUnit.Pixel);
                    }
                    else
                    {
                        g.DrawImage(this.bitmap, new Rectangle(0, 0, r2 - r1, this.Height), new Rectangle(r1, 0, r2 - r1, this.Height), GraphicsUnit.Pixel);
                    }
                }
            }
        }

        /// <summary>
        /// The fields are nulled after disposal, so a repeated call skips them.
        /// </summary>
        protected override void Dispose(bool disposing) 
        {
            if (this.label != null)
            {
                this.label.Dispose();
                this.label = null;
            }

            if (this.bitmap!=null) 
            {
                this.bitmap.Dispose();
                this.bitmap = null;
            }

            base.Dispose(disposing);
            return;
        }
    }
}
