/*
 * Shows the state of three background jobs held by the owning AlverioMainForm: whether each runs,
 * its last result and its last success time. On load a BackgroundWorker loops on a worker thread
 * and uses Invoke to run UpdateForm on the UI thread about once a second, until bStop is set.
 * Closing the form sets bStop, then pumps messages until the worker ends. The Run/Stop buttons
 * pick their action from their own text, which UpdateForm rewrites on each tick, and the get-now
 * buttons call DoNow on the matching job.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using AlveRio.Properties;

namespace AlveRio
{
    public partial class ThreadStatusForm : Form
    {
        /// <summary>
        /// Sole stop signal for the polling loop. It is written on the UI thread in FormClosing and
        /// read by the worker thread.
        /// </summary>
        bool bStop;

        /// <summary>
        /// Wraps UpdateForm so the worker can pass it to Invoke.
        /// </summary>
        private delegate void UpdateFormMethod();

        public ThreadStatusForm()
        {
            InitializeComponent();

            // The skin icon replaces the designer icon only when the skin supplies one.
            if (AlveRioSkin.AlveRioIcon != null)
            {
                this.Icon = AlveRioSkin.AlveRioIcon;
            }

            this.bStop = false;
        }

        private void ThreadStatusForm_Load(object sender, EventArgs e)
        {
            // Starts polling as the form loads, so Owner must already be set by then, because the
            // first tick casts it.
            this.backgroundWorker1.RunWorkerAsync();
        }

      private void Background_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
      {
				// Invoke blocks the worker until UpdateForm has finished on the UI thread, so two
				// refreshes never overlap. The 1000 ms sleep spaces ticks about one second apart.
				while(!this.bStop){
					this.Invoke(new UpdateFormMethod(this.UpdateForm));
					Thread.Sleep(1000);
				}
      }

		private void UpdateForm(){

            // Owner must be a AlverioMainForm, or every refresh throws. Any state other than
            // Stopped counts as running, and "get now" is only enabled while the job is running.
            if (((AlverioMainForm)this.Owner).mensionThread.GetState() == ThreadState.Stopped)
            {
                this.mensionRunningLabel.Text = "Stop";
                this.mensionControlButton.Text = MessageResource.ThreadStatusForm_ButtonRun;
                this.mensionNowGetButton.Enabled = false;
            }
            else
            {
                this.mensionRunningLabel.Text = "Running";
                this.mensionControlButton.Text = MessageResource.ThreadStatusForm_ButtonStop;
                this.mensionNowGetButton.Enabled = true;
            }

            if (((AlverioMainForm)this.Owner).friendsThread.GetState() == ThreadState.Stopped)
            {
                this.friendRunningLabel.Text = "Stop";
                this.friendControlButton.Text = MessageResource.ThreadStatusForm_ButtonRun;
                this.friendNowGetButton.Enabled = false;
            }
            else
            {
                this.friendRunningLabel.Text = "Running";
                this.friendControlButton.Text = MessageResource.ThreadStatusForm_ButtonStop;
                this.friendNowGetButton.Enabled = true;
            }

            if (((AlverioMainForm)this.Owner).directMessagesThread.GetState() == ThreadState.Stopped)
            {
                this.DMRunningLabel.Text = "Stop";
                this.DMControlButton.Text = MessageResource.ThreadStatusForm_ButtonRun;
                this.DMNowGetButton.Enabled = false;
            }
            else
            {
                this.DMRunningLabel.Text = "Running";
                this.DMControlButton.Text = MessageResource.ThreadStatusForm_ButtonStop;
                this.DMNowGetButton.Enabled = true;
            }

            // LastResult is shown as OK when true and NG when false, including before a job has
            // run at all.
            if (((AlverioMainForm)this.Owner).mensionThread.LastResult)
            {
                this.mensionResultLabel.Text = MessageResource.ThreadStatusForm_LabelOK;
            }
            else
            {
                this.mensionResultLabel.Text = MessageResource.ThreadStatusForm_LabelNG;
            }

            if (((AlverioMainForm)this.Owner).friendsThread.LastResult)
            {
                this.friendResultLabel.Text = MessageResource.ThreadStatusForm_LabelOK;
            }
            else
            {
                this.friendResultLabel.Text = MessageResource.ThreadStatusForm_LabelNG;
            }

            if (((AlverioMainForm)this.Owner).directMessagesThread.LastResult)
            {
                this.DMResultLabel.Text = MessageResource.ThreadStatusForm_LabelOK;
            }
            else
            {
                this.DMResultLabel.Text = MessageResource.ThreadStatusForm_LabelNG;
            }

            // new DateTime(DateTime.MinValue.Ticks) is tick 0, the same as DateTime.MinValue. That
            // value means no success yet and is shown as "-". Any other value is formatted by
            // ToString in the current culture.
            if (((AlverioMainForm)this.Owner).mensionThread.LastDt.Equals(new DateTime(DateTime.MinValue.Ticks)))
            {
                this.mensionSuccessDateLabel.Text = "-";
            }
            else
            {
                this.mensionSuccessDateLabel.Text = ((AlverioMainForm)this.Owner).mensionThread.LastDt.ToString();
            }

            if (((AlverioMainForm)this.Owner).friendsThread.LastDt.Equals(new DateTime(DateTime.MinValue.Ticks)))
            {
                this.friendSuccessDateLabel.Text = "-";
            }
            else
            {
                this.friendSuccessDateLabel.Text = ((AlverioMainForm)this.Owner).friendsThread.LastDt.ToString();
            }

            if (((AlverioMainForm)this.Owner).directMessagesThread.LastDt.Equals(new DateTime(DateTime.MinValue.Ticks)))
            {
                this.DMSuccessDateLabel.Text = "-";
            }
            else
            {
                this.DMSuccessDateLabel.Text = ((AlverioMainForm)this.Owner).directMessagesThread.LastDt.ToString();
            }
		}

		/// <summary>
		/// The button text is the last state UpdateForm saw: Run text means the job was stopped, so
		/// it is restarted, and any other text stops it. A click made within a second of a state
		/// change acts on that older state.
		/// </summary>
		private void MensionControl_Click(object sender, EventArgs e){
			if (this.mensionControlButton.Text == MessageResource.ThreadStatusForm_ButtonRun)
			{
				((AlverioMainForm)this.Owner).mensionThread.ReStart();
			}
			else
			{
				((AlverioMainForm)this.Owner).mensionThread.Stop();
			}
		}

		/// <summary>
		/// Same text-driven toggle as the mension button, applied to friendsThread.
		/// </summary>
		private void FriendControl_Click(object sender, EventArgs e){
			if (this.friendControlButton.Text == MessageResource.ThreadStatusForm_ButtonRun)
			{
				((AlverioMainForm)this.Owner).friendsThread.ReStart();
			}
			else{
				((AlverioMainForm)this.Owner).friendsThread.Stop();
			}
		}

		/// <summary>
		/// Asks the job to run at once. UpdateForm enables this button only while the job is not
		/// Stopped.
		/// </summary>
		private void MensionNowGet_Click(object sender, EventArgs e){
			((AlverioMainForm)this.Owner).mensionThread.DoNow();
		}

		private void FriendGetNow_Click(object sender, EventArgs e){
			((AlverioMainForm)this.Owner).friendsThread.DoNow();
		}

		private void ThreadStatusForm_Shown(object sender, EventArgs e){
		}

		private void ThreadStatusForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Tells the worker loop to exit after its current Invoke or sleep.
			this.bStop = true;

			// DoEvents keeps the UI thread processing messages, because the worker may be blocked
			// in Invoke waiting for this thread. Without it IsBusy would never clear and closing
			// would hang. Each 100 ms sleep keeps the wait from spinning.
			while(backgroundWorker1.IsBusy){
				Application.DoEvents();
				Thread.Sleep(100);
			}
		}

        /// <summary>
        /// Same text-driven toggle, applied to directMessagesThread.
        /// </summary>
        private void DMControl_Click(object sender, EventArgs e)
        {
            if (this.DMControlButton.Text == MessageResource.ThreadStatusForm_ButtonRun)
            {
                ((AlverioMainForm)this.Owner).directMessagesThread.ReStart();
            }
            else
            {
                ((AlverioMainForm)this.Owner).directMessagesThread.Stop();
            }
        }
        /// <summary>
        /// Runs the direct-message job at once. The button is enabled only while that job is not
        /// Stopped.
        /// </summary>
        private void DMGetNow_Click(object sender, EventArgs e)
        {
            ((AlverioMainForm)this.Owner).directMessagesThread.DoNow();
        }
    }
}
