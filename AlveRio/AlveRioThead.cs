/*
 * Runs Twitter fetches on background threads and passes each result to a callback. ThreadProc
 * calls InitializeThread once and then polls every 200 ms. It runs DoMainProc when DoNow was
 * requested or Interval seconds have passed, and calls FinalizeThread on exit. The three
 * subclasses fill DoMainProc with mention, friend or direct-message requests. The caller's thread
 * writes stop, doNow, interval and enable, and the worker reads them. A Thread runs only once, so
 * a second run needs ReStart.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace AlveRio
{
	public abstract class AlveRioThead
	{
		protected abstract void InitializeThread();
		protected abstract void DoMainProc();
		protected abstract void FinalizeThread();

		private Thread t;
		/// <summary>
		/// The constructor used sets only one of callback and callback2, and the other stays null,
		/// so a subclass must invoke the one that matches its constructor.
		/// </summary>
		protected AlveRioThreadCallback callback;
		protected AlveRioThreadCallback2 callback2;
		private bool stop;
		protected Twitter tw;
		protected AlverioMainForm parent;
		protected bool lastResult;
		protected DateTime lastDt;	//スレッド実行中は参照しないこと

		private bool doNow;
		private bool enable;

		private int minInterval = 60;
		private int interval = 60;
		public int Interval
		{
			set { this.interval = value; }
			get { return this.interval; }
		}
		public int MinInterval
		{
			set { this.minInterval = value; }
			get { return this.minInterval; }
		}
		public bool LastResult { get { return lastResult; } }
		public DateTime LastDt { get { return lastDt; } }
		public bool Enable
		{
			set { this.enable = value; }
			get { return this.enable; }
		}


		public AlveRioThead(AlverioMainForm parent, AlveRioThreadCallback callback, int interval, bool enable)
		{
			this.parent = parent;
			this.tw = new Twitter();
			this.callback = callback;
			this.stop = true;
			this.interval = interval;
			this.lastResult = false;
			this.lastDt = DateTime.MinValue;
			this.doNow = false;
			this.enable = enable;

			t = new Thread(ThreadProc);
		}
		public AlveRioThead(AlverioMainForm parent, AlveRioThreadCallback2 callback, int interval, bool enable)
		{
			this.parent = parent;
			this.tw = new Twitter();
			this.callback2 = callback;
			this.stop = true;
			this.interval = interval;
			this.lastResult = false;
			this.lastDt = DateTime.MinValue;
			this.doNow = false;
			this.enable = enable;

			t = new Thread(ThreadProc);
		}
		public bool Start()
		{
			bool ret = false;
			try
			{
				if (t != null)
				{
					// stop is cleared before t.Start so the loop does not exit on its first check.
					// Starting the same Thread twice throws; the catch turns that into stop true
					// and a false result.
					stop = false;
					t.Start();
					ret = true;
				}
			}
			catch (Exception)
			{
				stop = true;
				return false;
			}

			return ret;
		}
		public void Stop()
		{
			stop = true;
			if (t.ThreadState == ThreadState.Stopped)
			{
				t.Interrupt();
			}
		}
		/// <summary>
		/// Waits in 500 ms steps until the old thread reports Stopped, or at once when it was never
		/// started, then starts a new Thread object. Settings changed in the meantime, such as
		/// Interval or Enable, apply to the new run.
		/// </summary>
		public bool ReStart()
		{
			try
			{
				this.Stop();

				while (GetState() != ThreadState.Stopped && GetState() != ThreadState.Unstarted)
				{
					Thread.Sleep(500);
				}

				t = new Thread(ThreadProc);

				return Start();
			}
			catch
			{
				return false;
			}
		}

		public ThreadState GetState()
		{
			return t.ThreadState;
		}

		public void DoNow()
		{
			// This only sets a flag. The loop sees it within about 200 ms and runs DoMainProc
			// regardless of the interval, or never if the loop has stopped.
			doNow = true;
		}

		private void ThreadProc()
		{
			try
			{
				DateTime dt = new DateTime(2000, 1, 1);	//十分過去の日付

				this.InitializeThread();

				// With enable false the loop is skipped, but InitializeThread and FinalizeThread
				// still run, and then the thread ends.
				if (!enable) stop = true;

				while (!stop)
				{
					// The clamp is written back to the field: with Interval 30 and MinInterval 60,
					// the property reads 60 after the first pass.
					if (interval < minInterval) interval = minInterval;

					// The comparison is strictly later. A run ending at 12:00:00 with interval 60
					// allows the next run once the clock passes 12:01:00. Because dt is set after
					// DoMainProc returns, each wait counts from the end of a run.
					if (doNow || DateTime.Now.CompareTo(dt.AddSeconds(interval)) > 0)
					{
						if (doNow) doNow = false;
						this.DoMainProc();
						dt = DateTime.Now;
					}

					Application.DoEvents();
					Thread.Sleep(200);
				}
			}
			catch (ThreadInterruptedException)
			{
			}
			catch (Exception)
			{
			}
			finally
			{
				// Any exception, including one from DoMainProc, silently ends the loop with
				// FinalizeThread still called; polling resumes only through ReStart.
				this.FinalizeThread();
			}
		}
	}

	public class GetMensionsThead : AlveRioThead
	{
		private int mensionCount;
		public int MensionCount { set { this.mensionCount = value; } get { return this.mensionCount; } }
		public GetMensionsThead(AlverioMainForm parent, AlveRioThreadCallback2 callback, int interval, int count, bool enable) : base(parent, callback, interval, enable)
		{
			this.mensionCount = count;
		}

		protected override void InitializeThread()
		{
		}

		protected override void DoMainProc()
		{
			tw.GetMensions(this.MensionCount, AlverioMainForm.Proxy, delegate(int ret, JArray obj)
			{
				// lastDt changes only on success, so LastDt gives the last successful fetch while
				// LastResult reflects the latest attempt.
				if (ret == 0)
				{
					lastResult = true;
					lastDt = DateTime.Now;
					callback2(obj);
				}
				else
				{
					lastResult = false;
				}
			});
		}

		protected override void FinalizeThread()
		{
		}
	}

	public class GetFriendsThead : AlveRioThead
	{
		private string account;
		private string alias;

		public GetFriendsThead(AlverioMainForm parent, AlveRioThreadCallback callback, int interval)
			: base(parent, callback, interval, true)
		{
			this.account = "";
			this.alias = "";
		}

		protected override void InitializeThread()
		{
		}

		/// <summary>
		/// Pages through the friends list starting with cursor -1 and continues while the returned
		/// cursor is positive. The account is read before paging and after each page, so a switch
		/// since the last run or in the middle of paging is caught.
		/// </summary>
		protected override void DoMainProc()
		{
			long cursor = -1;
			string previousAccount = account;

			//配信対象アカウント取得
			AccessTokenManager.GetSelectedAccount(out account, out alias);
			// account starts empty, so the first run clears Friends as soon as a non-empty account
			// is selected.
			if (previousAccount.Equals(account) == false)
			{
				Friends.RemoveAll();
			}

			do
			{
				string currentAccount = "";
				string currentAlias = "";

				//フレンド取得
				cursor = tw.GetFriends(cursor, AlverioMainForm.Proxy, GetFriendsCallBack);
				AccessTokenManager.GetSelectedAccount(out currentAccount, out currentAlias);

				if (currentAccount.Equals(account) == false)
				{
					//Friendsを初期化
					Friends.RemoveAll();
					// Storing the new account keeps the next run from seeing a change and clearing
					// Friends a second time.
					account = currentAccount;
					alias = currentAlias;
					break;  //cursur取得中に対象アカウントが変更されたので終了
				}

			} while (cursor > 0);
		}

		private void GetFriendsCallBack(int ret, JObject obj)
		{
			string currentAccount = "";
			string currentAlias = "";

			if (ret == 0)
			{
				lastResult = true;
				lastDt = DateTime.Now;

				AccessTokenManager.GetSelectedAccount(out currentAccount, out currentAlias);

				// A page for an account that is no longer selected is dropped, although lastResult
				// and lastDt have already been updated.
				if (currentAccount.Equals(account) == true)
				{
					//メインスレッドに制御を渡す
					callback(obj);
				}
			}
			else
			{
				lastResult = false;
			}
		}

		protected override void FinalizeThread()
		{
		}
	}

	public class GetDirectMessagesThead : AlveRioThead
	{
		private int directMessageCount;
		public int DirectMessageCount { set { this.directMessageCount = value; } get { return this.directMessageCount; } }
		public GetDirectMessagesThead(AlverioMainForm parent, AlveRioThreadCallback2 callback, int interval, int count, bool enable)
			: base(parent, callback, interval, enable)
		{
			this.directMessageCount = count;
		}

		protected override void InitializeThread()
		{
		}

		protected override void DoMainProc()
		{
			tw.GetDirectMessages(this.DirectMessageCount, AlverioMainForm.Proxy, delegate(int ret, JArray obj)
			{
				if (ret == 0)
				{
					lastResult = true;
					lastDt = DateTime.Now;
					callback2(obj);
				}
				else
				{
					lastResult = false;
				}

			});
		}

		protected override void FinalizeThread()
		{
		}
	}
}
