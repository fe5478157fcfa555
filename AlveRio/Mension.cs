/*
 * Wraps one received message parsed from a JSON object and manages the EditForm window that
 * displays it. The constructors copy the id, creation time, text and sender names. Show builds a
 * new EditForm each time, and Hide parks the current form in prevEditForm so the next Show
 * rebuilds from its text and position. Close, or the user closing the window, marks the object
 * closed, after which Show does nothing. DirectMessage reads the sender from a different JSON
 * field and passes different flags to EditForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Newtonsoft.Json.Linq;

namespace AlveRio
{
    /// <summary>
    /// form is the live window or null; hidden and prevEditForm record a parked window; closed is
    /// only ever set to true.
    /// </summary>
    class Mension
    {
		public bool Hidden
        {
            get { return hidden; }
        }

		public bool Closed
        {
            get { return closed; }
        }

        public string Id
        {
            get { return id; }
        }

        public DateTime Date
        {
            get { return date; }
        }

        public string Text
        {
            get { return text; }
        }

        public string Name
        {
            get { return name; }
        }

        public string ScreenName
        {
            get { return screenName; }
        }

        /// <summary>
        /// Reports (0, 0) when no window is open, including while hidden.
        /// </summary>
        public Point Location
        {
            get
            {
                if (form != null)
                {
                    return form.Location;
                }
                return new Point(0, 0);
            }
        }

        /// <summary>
        /// False once closed, even if a form reference is still held.
        /// </summary>
        public bool Visible
        {
            get
            {
                if (closed)
                {
                    return false;
                }

                return (form != null) && form.Visible;
            }
        }

        public EditForm Form
        {
            get { return form; }
        }

		/// <summary>
		/// Handlers attach to the form that exists when they are added. A form created by a later
		/// Show does not get them, and with no form the handler is dropped.
		/// </summary>
		public event FormClosedEventHandler FormClosed
        {
            add
            {
                if (form != null)
                {
                    form.FormClosed += value;
                }
            }
            remove
            {
                if (form != null)
                {
                    form.FormClosed -= value;
                }
            }
        }

		protected EditForm form;

		protected bool closed;

        protected string id;
        protected DateTime date;
        protected string text;
        protected string name;
        protected string screenName;
        protected bool hidden;
        /// <summary>
        /// Set by Hide; Show copies its text and location into the new window and also passes it to
        /// the EditForm constructor.
        /// </summary>
        protected EditForm prevEditForm;

        /// <summary>
        /// Passed to EditForm to tell the two kinds apart: Mension sets mension, and DirectMessage
        /// sets directMessage.
        /// </summary>
        protected bool mension;
        protected bool directMessage;

        public Mension()
            : this(null, new Point(-1, -1))
        {
        }

        public Mension(JObject obj)
            : this(obj, new Point(-1, -1))
        {
        }

        /// <summary>
        /// Maps the three-letter month token of created_at to its number; an unknown token throws
        /// inside the parse below and is caught.
        /// </summary>
        protected Dictionary<string, int> MONTH = new Dictionary<string, int>() {{"Jan", 1}, {"Feb", 2}, {"Mar", 3}, {"Apr", 4},{"May", 5},
             {"Jun", 6}, {"Jul", 7}, {"Aug", 8}, {"Sep", 9}, {"Oct", 10}, {"Nov", 11}, {"Dec", 12}};

        public Mension(JObject obj, Point location)
        {
            if (obj != null)
            {
                id = (string)obj["id_str"];
                string[] createdll;
                string created = (string)obj["created_at"];
                if (created != null)
                {
                    // created_at is split on spaces and read by position: token 1 is the month, 2
                    // the day, 3 an hh:mm:ss time and 5 the year. For a time token '13:08:45', the
                    // substrings at 0, 3 and 6 give 13, 8 and 45. The value is read as UTC and
                    // converted to local time; any failure leaves date at DateTime.MinValue.
                    createdll = created.Split(new Char[] { ' ' });
                    try
                    {
                        date = new DateTime(Convert.ToInt32(createdll[5]), MONTH[createdll[1]], Convert.ToInt32(createdll[2]),
                                         Convert.ToInt32(createdll[3].Substring(0, 2)), Convert.ToInt32(createdll[3].Substring(3, 2)), Convert.ToInt32(createdll[3].Substring(6, 2)),
                                         DateTimeKind.Utc);
                        date = date.ToLocalTime();
                    }
                    catch (Exception)
                    {
                    }
                }
                text = (string)obj["text"];
				// The sender comes from the user object here, whereas DirectMessage reads it from
				// sender.
				name = (string)obj["user"]["name"];
				screenName = (string)obj["user"]["screen_name"];

                hidden = false;
                prevEditForm = null;

                mension = true;
                directMessage = false;
            }
        }

        /// <summary>
        /// Closes the window if it is still open when the object is finalized.
        /// </summary>
        ~Mension()
        {
            Close();
        }

        public void Show(bool topMost, bool absolute, Form owner)
        {
            // Hiding first parks any open window in prevEditForm, so its edited text and position
            // carry into the new one.
            Hide();

            if (closed == false && id.Length > 0)
            {
                form = new EditForm(screenName + " " + date.ToString(), mension, directMessage, prevEditForm);
                form.OriginalText = text;
                form.OriginalFrom = screenName;
                // A fresh window is filled from the message with the sender as the address; a
                // rebuilt one takes the parked window's text and position instead.
                if (prevEditForm == null)
                {
                    form.SetAddressText(screenName);
                    form.SetText(text);
                }
                else
                {
                    form.SetText(prevEditForm.EditText);
                    form.Location = new Point(prevEditForm.LocationX, prevEditForm.LocationY);
                }

                form.StatusId = id;
                form.FormClosed += new FormClosedEventHandler(ClosedHandler);

                // absolute keeps the form's Location, set above for a rebuilt window; otherwise
                // Windows picks the position.
                if (absolute == true)
                {
                    form.StartPosition = FormStartPosition.Manual;
                }
                else
                {
                    form.StartPosition = FormStartPosition.WindowsDefaultLocation;
                }
                form.Owner = owner;
                // TopMost is held only for the first show and Activate, then turned off, so the
                // window comes to the front once without staying above others.
                form.TopMost = topMost;

                form.EditShow();

                if (topMost)
                {
                    form.Activate();
                }
                form.TopMost = false;

                hidden = false;
            }
        }

        public void Close()
        {
            closed = true;
            // closed is set even when the form is already gone; the references are cleared only
            // when a live window is closed.
            if (form != null && form.IsHandleCreated && !form.IsDisposed)
            {
				form.Close ();
                form = null;
                prevEditForm = null;
            }
        }

        public void Hide()
        {
            // Only a live, open, not-yet-hidden form is parked, so a second Hide has no effect.
            if (form != null && form.IsHandleCreated && !form.IsDisposed && closed == false && hidden == false)
            {
                // Unsubscribing first stops a later close of the parked window from marking this
                // object closed.
                form.FormClosed -= new FormClosedEventHandler(ClosedHandler);

                prevEditForm = form;
                hidden = true;

                form.EditHide();

                form = null;
            }
        }

        protected void ClosedHandler(object obj, FormClosedEventArgs e)
        {
            // Set when the user closes the window; after this, Show does nothing and Visible is
            // false.
            closed = true;
        }

        /// <summary>
        /// True when Date is more than one day before now. A date that failed to parse stays at
        /// DateTime.MinValue and so counts as old.
        /// </summary>
        public bool IsOld()
        {
            DateTime dayAgo = DateTime.Now;
            dayAgo = dayAgo.AddDays(-1);

            if (Date.CompareTo(dayAgo) < 0)
            {
                return true;
            }
            return false;
        }
    }

    class DirectMessage : Mension
    {
        public DirectMessage()
            : this(null, new Point(-1, -1))
        {
        }

        public DirectMessage(JObject obj)
            : this(obj, new Point(-1, -1))
        {
        }

        /// <summary>
        /// The base parameterless constructor runs first with a null object and sets nothing, so
        /// every field is filled here; only the sender path and the two flags differ from Mension.
        /// </summary>
        public DirectMessage(JObject obj, Point location)
        {
            if (obj != null)
            {
                id = (string)obj["id_str"];
                string[] createdll;
                string created = (string)obj["created_at"];
                if (created != null)
                {
                    createdll = created.Split(new Char[] { ' ' });
                    try
                    {
                        date = new DateTime(Convert.ToInt32(createdll[5]), MONTH[createdll[1]], Convert.ToInt32(createdll[2]),
                         Convert.ToInt32(createdll[3].Substring(0, 2)), Convert.ToInt32(createdll[3].Substring(3, 2)), Convert.ToInt32(createdll[3].Substring(6, 2)),
                         DateTimeKind.Utc);
                        date = date.ToLocalTime();
                    }
                    catch (Exception)
                    {
                    }
                }
                text = (string)obj["text"];
				name = (string)obj["sender"]["name"];
				screenName = (string)obj["sender"]["screen_name"];

                hidden = false;
                prevEditForm = null;

                mension = false;
                directMessage = true;
            }
        }

        ~DirectMessage()
        {
            Close();
        }
    }
}
