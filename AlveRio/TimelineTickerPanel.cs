using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlveRio
{
    /// <summary>
    /// The ticker's line: statuses wait in a queue and enter one after another from the right
    /// edge ("streaming"), and every item moves left by the form's StreamSpeed each tick ("move
    /// control"). Both run on a UI timer. Items are kept in Controls from left to right; the
    /// oldest is dropped once more than MAX_CONTROLS are held and it has left the view.
    /// </summary>
    public class TimelineTickerPanel : Panel
    {
        public delegate void StreamingStopCallback();

        private const int TIMER_INTERVAL = 20;
        private const int MAX_CONTROLS = 20;
        private Queue<StreamStatus> statusQueue = new Queue<StreamStatus>();
        private Timer timer = new Timer();
        private bool streaming;

        public TimelineTickerPanel()
        {
            this.timer.Interval = TIMER_INTERVAL;
            this.timer.Tick += new EventHandler(this.Timer_Tick);
        }

        /// <summary>
        /// Queues a status to enter after those already waiting.
        /// </summary>
        public void AddStatus(StreamStatus status)
        {
            this.statusQueue.Enqueue(status);
        }

        /// <summary>
        /// Empties the line and queues the list (newest first), oldest first, then starts both
        /// activities.
        /// </summary>
        public void AddStatusList(List<StreamStatus> list)
        {
            while (this.Controls.Count > 0)
            {
                this.RemoveFirst();
            }
            this.StatusQueueClear();
            for (int i = list.Count - 1; i >= 0; i--)
            {
                this.statusQueue.Enqueue(list[i]);
            }
            this.streaming = true;
            this.timer.Start();
        }

        public void StopStreaming()
        {
            this.streaming = false;
        }

        public void StopMoveControl()
        {
            this.timer.Stop();
        }

        /// <summary>
        /// Stops both activities; the timer runs on this thread, so nothing moves after this and
        /// the callback runs at once.
        /// </summary>
        public void WaitStreamingStop(StreamingStopCallback callback)
        {
            this.StopStreaming();
            this.StopMoveControl();
            callback();
        }

        public bool HasLeftControl()
        {
            return this.Controls.Count > 0 && this.Controls[0].Left < 0;
        }

        public bool HasRightControl()
        {
            return this.Controls.Count > 0 && this.Controls[this.Controls.Count - 1].Right > this.Width;
        }

        /// <summary>
        /// Steps one item width: left shows the items on the left (they move right), else those
        /// on the right; never past the first or last item.
        /// </summary>
        public void MoveControl(bool left)
        {
            if (this.Controls.Count > 0)
            {
                int step = this.Controls[0].Width;
                this.MoveAll(left ? Math.Min(step, -this.Controls[0].Left) : -Math.Min(step, this.Controls[this.Controls.Count - 1].Right - this.Width));
            }
        }

        public void StatusQueueClear()
        {
            this.statusQueue.Clear();
        }

        private void MoveAll(int dx)
        {
            foreach (TimelineTickerControl con in this.Controls)
            {
                con.Left += dx;
                con.RaiseChangeControlsVisibleEvent(this, EventArgs.Empty);
            }
        }

        private void RemoveFirst()
        {
            TimelineTickerControl con = (TimelineTickerControl)this.Controls[0];
            con.Clear();
            this.Controls.Remove(con);
            con.Dispose();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            this.MoveAll(-((TimelineTickerForm)this.Parent).StreamSpeed);
            int right = this.Controls.Count > 0 ? this.Controls[this.Controls.Count - 1].Right : 0;
            if (this.streaming && this.statusQueue.Count > 0 && right <= this.Width)
            {
                // Enters just off the right edge and shows on the next move.
                TimelineTickerControl con = new TimelineTickerControl(this.statusQueue.Dequeue());
                con.Location = new System.Drawing.Point(Math.Max(right, this.Width), 0);
                this.Controls.Add(con);
                con.RaiseChangeControlsVisibleEvent(this, EventArgs.Empty);
            }
            if (this.Controls.Count > MAX_CONTROLS && this.Controls[0].Right <= 0)
            {
                this.RemoveFirst();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
