/*
 * Holds the settings of one event, chosen by an integer type from 0 to 5: an on/off flag and three
 * messages, each with an optional time-of-day window. The constructor copies the values for that
 * type out of the shared OtoSettings.Default store. Callers can then edit the properties and call
 * Save, which writes them back into the same group of keys and persists the store. PickMessage
 * reads the same properties to return one fitting message for a given moment. Every time value
 * passes through ChangeDateTime on the way in, on the way out and when compared, so only the hour,
 * minute and second ever count.
 */
using System;
using System.Collections.Generic;

namespace Otositter {
	/// <summary>
	/// A plain holder whose properties are public and freely settable. It keeps no link to the
	/// store after construction, so later changes to OtoSettings.Default are not seen until a new
	/// instance is built.
	/// </summary>
	public class Config {
		/// <summary>
		/// Chooses which key group Save writes to. The constructor sets it only for a known type.
		/// The public Type setter can change it later, which sends Save to another event's keys
		/// without reloading any values.
		/// </summary>
		private int type;
		public int Type { get { return type; } set { type = value; } }
		/// <summary>
		/// The six values that the constructor and Save compare the type against. Any other number
		/// matches no branch in either method.
		/// </summary>
		public static int TYPE_START = 0;
		public static int TYPE_END = 1;
		public static int TYPE_LOGOFF = 2;
		public static int TYPE_SHUTDOWN = 3;
		public static int TYPE_SLEEP = 4;
		public static int TYPE_RESUME = 5;
		/// <summary>
		/// Gates PickMessage as a whole. When false, it returns null even if some messages would
		/// fit.
		/// </summary>
		public bool Enabled { get; set; }
		/// <summary>
		/// Message 1 has no enable flag of its own. PickMessage passes true for it, so it is left
		/// out only when it is null or empty or outside its window.
		/// </summary>
		public String Message { get; set; }
		public bool TimeSelect1Enable { get; set; }
		/// <summary>
		/// Inclusive bounds of message 1's window, used only when TimeSelect1Enable is true. Any
		/// date part is dropped before comparing.
		/// </summary>
		public DateTime FromTime1 { get; set; }
		public DateTime ToTime1 { get; set; }
		/// <summary>
		/// When false, message 2 is never offered, whatever its text or window.
		/// </summary>
		public bool Message2Enable { get; set; }
		public bool TimeSelect2Enable { get; set; }
		public DateTime FromTime2 { get; set; }
		public DateTime ToTime2 { get; set; }
		public String Message2 { get; set; }
		/// <summary>
		/// Same role for message 3 as Message2Enable has for message 2.
		/// </summary>
		public bool Message3Enable { get; set; }
		public bool TimeSelect3Enable { get; set; }
		public DateTime FromTime3 { get; set; }
		public DateTime ToTime3 { get; set; }
		public String Message3 { get; set; }

		/// <summary>
		/// Keeps the hour, minute and second and puts them on one fixed date, dropping milliseconds
		/// and kind. For example, 14:05:30.250 on any day becomes 14:05:30 on that same fixed day.
		/// This is why two converted values compare by time of day alone.
		/// </summary>
		private DateTime ChangeDateTime(DateTime dt) {
			return new DateTime(2000, 1, 1, dt.Hour, dt.Minute, dt.Second);
		}

		/// <summary>
		/// If the type matches no branch, the type field keeps its default 0, which equals
		/// TYPE_START. The properties stay at their defaults: false, null and DateTime.MinValue. A
		/// later Save would then write those values into the start keys.
		/// </summary>
		public Config(int type) {
			if (type == TYPE_START) {
				this.type = TYPE_START;
				// Enabled simply mirrors the stored flag for this event.
				if (AlveRio.Properties.OtoSettings.Default.StartEnable) {
					Enabled = true;
				} else {
					Enabled = false;
				}
				Message = AlveRio.Properties.OtoSettings.Default.StartMessage;
				TimeSelect1Enable = AlveRio.Properties.OtoSettings.Default.StartTimeSelect1Enable;
				// Times are normalized on load, so any date stored with them has no effect on
				// later comparisons.
				FromTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.StartFromTime1);
				ToTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.StartToTime1);
				Message2Enable = AlveRio.Properties.OtoSettings.Default.StartMessage2Enable;
				TimeSelect2Enable = AlveRio.Properties.OtoSettings.Default.StartTimeSelect2Enable;
				FromTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.StartFromTime2);
				ToTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.StartToTime2);
				Message2 = AlveRio.Properties.OtoSettings.Default.StartMessage2;
				Message3Enable = AlveRio.Properties.OtoSettings.Default.StartMessage3Enable;
				TimeSelect3Enable = AlveRio.Properties.OtoSettings.Default.StartTimeSelect3Enable;
				FromTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.StartFromTime3);
				ToTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.StartToTime3);
				Message3 = AlveRio.Properties.OtoSettings.Default.StartMessage3;
			} else if (type == TYPE_END) {
				// Same mapping as the start branch, read from the End-prefixed keys.
				this.type = TYPE_END;
				if (AlveRio.Properties.OtoSettings.Default.EndEnable) {
					Enabled = true;
				} else {
					Enabled = false;
				}
				Message = AlveRio.Properties.OtoSettings.Default.EndMessage;
				TimeSelect1Enable = AlveRio.Properties.OtoSettings.Default.EndTimeSelect1Enable;
				FromTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.EndFromTime1);
				ToTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.EndToTime1);
				Message2Enable = AlveRio.Properties.OtoSettings.Default.EndMessage2Enable;
				TimeSelect2Enable = AlveRio.Properties.OtoSettings.Default.EndTimeSelect2Enable;
				FromTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.EndFromTime2);
				ToTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.EndToTime2);
				Message2 = AlveRio.Properties.OtoSettings.Default.EndMessage2;
				Message3Enable = AlveRio.Properties.OtoSettings.Default.EndMessage3Enable;
				TimeSelect3Enable = AlveRio.Properties.OtoSettings.Default.EndTimeSelect3Enable;
				FromTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.EndFromTime3);
				ToTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.EndToTime3);
				Message3 = AlveRio.Properties.OtoSettings.Default.EndMessage3;
			} else if (type == TYPE_LOGOFF) {
				// Same mapping, read from the Logoff-prefixed keys.
				this.type = TYPE_LOGOFF;
				if (AlveRio.Properties.OtoSettings.Default.LogoffEnable) {
					Enabled = true;
				} else {
					Enabled = false;
				}
				Message = AlveRio.Properties.OtoSettings.Default.LogoffMessage;
				TimeSelect1Enable = AlveRio.Properties.OtoSettings.Default.LogoffTimeSelect1Enable;
				FromTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.LogoffFromTime1);
				ToTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.LogoffToTime1);
				Message2Enable = AlveRio.Properties.OtoSettings.Default.LogoffMessage2Enable;
				TimeSelect2Enable = AlveRio.Properties.OtoSettings.Default.LogoffTimeSelect2Enable;
				FromTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.LogoffFromTime2);
				ToTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.LogoffToTime2);
				Message2 = AlveRio.Properties.OtoSettings.Default.LogoffMessage2;
				Message3Enable = AlveRio.Properties.OtoSettings.Default.LogoffMessage3Enable;
				TimeSelect3Enable = AlveRio.Properties.OtoSettings.Default.LogoffTimeSelect3Enable;
				FromTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.LogoffFromTime3);
				ToTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.LogoffToTime3);
				Message3 = AlveRio.Properties.OtoSettings.Default.LogoffMessage3;
			} else if (type == TYPE_SHUTDOWN) {
				// Same mapping, read from the Shutdown-prefixed keys.
				this.type = TYPE_SHUTDOWN;
				if (AlveRio.Properties.OtoSettings.Default.ShutdownEnable) {
					Enabled = true;
				} else {
					Enabled = false;
				}
				Message = AlveRio.Properties.OtoSettings.Default.ShutdownMessage;
				TimeSelect1Enable = AlveRio.Properties.OtoSettings.Default.ShutdownTimeSelect1Enable;
				FromTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ShutdownFromTime1);
				ToTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ShutdownToTime1);
				Message2Enable = AlveRio.Properties.OtoSettings.Default.ShutdownMessage2Enable;
				TimeSelect2Enable = AlveRio.Properties.OtoSettings.Default.ShutdownTimeSelect2Enable;
				FromTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ShutdownFromTime2);
				ToTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ShutdownToTime2);
				Message2 = AlveRio.Properties.OtoSettings.Default.ShutdownMessage2;
				Message3Enable = AlveRio.Properties.OtoSettings.Default.ShutdownMessage3Enable;
				TimeSelect3Enable = AlveRio.Properties.OtoSettings.Default.ShutdownTimeSelect3Enable;
				FromTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ShutdownFromTime3);
				ToTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ShutdownToTime3);
				Message3 = AlveRio.Properties.OtoSettings.Default.ShutdownMessage3;
			} else if (type == TYPE_SLEEP) {
				// Same mapping, read from the Sleep-prefixed keys.
				this.type = TYPE_SLEEP;
				if (AlveRio.Properties.OtoSettings.Default.SleepEnable) {
					Enabled = true;
				} else {
					Enabled = false;
				}
				Message = AlveRio.Properties.OtoSettings.Default.SleepMessage;
				TimeSelect1Enable = AlveRio.Properties.OtoSettings.Default.SleepTimeSelect1Enable;
				FromTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.SleepFromTime1);
				ToTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.SleepToTime1);
				Message2Enable = AlveRio.Properties.OtoSettings.Default.SleepMessage2Enable;
				TimeSelect2Enable = AlveRio.Properties.OtoSettings.Default.SleepTimeSelect2Enable;
				FromTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.SleepFromTime2);
				ToTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.SleepToTime2);
				Message2 = AlveRio.Properties.OtoSettings.Default.SleepMessage2;
				Message3Enable = AlveRio.Properties.OtoSettings.Default.SleepMessage3Enable;
				TimeSelect3Enable = AlveRio.Properties.OtoSettings.Default.SleepTimeSelect3Enable;
				FromTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.SleepFromTime3);
				ToTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.SleepToTime3);
				Message3 = AlveRio.Properties.OtoSettings.Default.SleepMessage3;
			} else if (type == TYPE_RESUME) {
				// Same mapping, read from the Resume-prefixed keys.
				this.type = TYPE_RESUME;
				if (AlveRio.Properties.OtoSettings.Default.ResumeEnable) {
					Enabled = true;
				} else {
					Enabled = false;
				}
				Message = AlveRio.Properties.OtoSettings.Default.ResumeMessage;
				TimeSelect1Enable = AlveRio.Properties.OtoSettings.Default.ResumeTimeSelect1Enable;
				FromTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ResumeFromTime1);
				ToTime1 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ResumeToTime1);
				Message2Enable = AlveRio.Properties.OtoSettings.Default.ResumeMessage2Enable;
				TimeSelect2Enable = AlveRio.Properties.OtoSettings.Default.ResumeTimeSelect2Enable;
				FromTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ResumeFromTime2);
				ToTime2 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ResumeToTime2);
				Message2 = AlveRio.Properties.OtoSettings.Default.ResumeMessage2;
				Message3Enable = AlveRio.Properties.OtoSettings.Default.ResumeMessage3Enable;
				TimeSelect3Enable = AlveRio.Properties.OtoSettings.Default.ResumeTimeSelect3Enable;
				FromTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ResumeFromTime3);
				ToTime3 = ChangeDateTime(AlveRio.Properties.OtoSettings.Default.ResumeToTime3);
				Message3 = AlveRio.Properties.OtoSettings.Default.ResumeMessage3;
			}
		}
		/// <summary>
		/// Writes all fifteen properties into the key group for the current type, in the same order
		/// the constructor reads them. Times are normalized again, so a value set directly with a
		/// full date is still stored on the fixed date. Assignments to OtoSettings.Default are seen
		/// at once by any code reading it. The Save call at the end of each branch is what persists
		/// them.
		/// </summary>
		public void Save() {
			if (type == TYPE_START) {
				AlveRio.Properties.OtoSettings.Default.StartEnable = Enabled;
				AlveRio.Properties.OtoSettings.Default.StartMessage = Message;
				AlveRio.Properties.OtoSettings.Default.StartTimeSelect1Enable = TimeSelect1Enable;
				AlveRio.Properties.OtoSettings.Default.StartFromTime1 = ChangeDateTime(FromTime1);
				AlveRio.Properties.OtoSettings.Default.StartToTime1 = ChangeDateTime(ToTime1);
				AlveRio.Properties.OtoSettings.Default.StartMessage2Enable = Message2Enable;
				AlveRio.Properties.OtoSettings.Default.StartTimeSelect2Enable = TimeSelect2Enable;
				AlveRio.Properties.OtoSettings.Default.StartFromTime2 = ChangeDateTime(FromTime2);
				AlveRio.Properties.OtoSettings.Default.StartToTime2 = ChangeDateTime(ToTime2);
				AlveRio.Properties.OtoSettings.Default.StartMessage2 = Message2;
				AlveRio.Properties.OtoSettings.Default.StartMessage3Enable = Message3Enable;
				AlveRio.Properties.OtoSettings.Default.StartTimeSelect3Enable = TimeSelect3Enable;
				AlveRio.Properties.OtoSettings.Default.StartFromTime3 = ChangeDateTime(FromTime3);
				AlveRio.Properties.OtoSettings.Default.StartToTime3 = ChangeDateTime(ToTime3);
				AlveRio.Properties.OtoSettings.Default.StartMessage3 = Message3;
				// This persists the whole settings store, not just the start keys, so unsaved
				// changes made elsewhere to OtoSettings.Default are written too.
				AlveRio.Properties.OtoSettings.Default.Save();
			} else if (type == TYPE_END) {
				AlveRio.Properties.OtoSettings.Default.EndEnable = Enabled;
				AlveRio.Properties.OtoSettings.Default.EndMessage = Message;
				AlveRio.Properties.OtoSettings.Default.EndTimeSelect1Enable = TimeSelect1Enable;
				AlveRio.Properties.OtoSettings.Default.EndFromTime1 = ChangeDateTime(FromTime1);
				AlveRio.Properties.OtoSettings.Default.EndToTime1 = ChangeDateTime(ToTime1);
				AlveRio.Properties.OtoSettings.Default.EndMessage2Enable = Message2Enable;
				AlveRio.Properties.OtoSettings.Default.EndTimeSelect2Enable = TimeSelect2Enable;
				AlveRio.Properties.OtoSettings.Default.EndFromTime2 = ChangeDateTime(FromTime2);
				AlveRio.Properties.OtoSettings.Default.EndToTime2 = ChangeDateTime(ToTime2);
				AlveRio.Properties.OtoSettings.Default.EndMessage2 = Message2;
				AlveRio.Properties.OtoSettings.Default.EndMessage3Enable = Message3Enable;
				AlveRio.Properties.OtoSettings.Default.EndTimeSelect3Enable = TimeSelect3Enable;
				AlveRio.Properties.OtoSettings.Default.EndFromTime3 = ChangeDateTime(FromTime3);
				AlveRio.Properties.OtoSettings.Default.EndToTime3 = ChangeDateTime(ToTime3);
				AlveRio.Properties.OtoSettings.Default.EndMessage3 = Message3;
				// Same write-and-persist step for the End keys.
				AlveRio.Properties.OtoSettings.Default.Save();
			} else if (type == TYPE_LOGOFF) {
				AlveRio.Properties.OtoSettings.Default.LogoffEnable = Enabled;
				AlveRio.Properties.OtoSettings.Default.LogoffMessage = Message;
				AlveRio.Properties.OtoSettings.Default.LogoffTimeSelect1Enable = TimeSelect1Enable;
				AlveRio.Properties.OtoSettings.Default.LogoffFromTime1 = ChangeDateTime(FromTime1);
				AlveRio.Properties.OtoSettings.Default.LogoffToTime1 = ChangeDateTime(ToTime1);
				AlveRio.Properties.OtoSettings.Default.LogoffMessage2Enable = Message2Enable;
				AlveRio.Properties.OtoSettings.Default.LogoffTimeSelect2Enable = TimeSelect2Enable;
				AlveRio.Properties.OtoSettings.Default.LogoffFromTime2 = ChangeDateTime(FromTime2);
				AlveRio.Properties.OtoSettings.Default.LogoffToTime2 = ChangeDateTime(ToTime2);
				AlveRio.Properties.OtoSettings.Default.LogoffMessage2 = Message2;
				AlveRio.Properties.OtoSettings.Default.LogoffMessage3Enable = Message3Enable;
				AlveRio.Properties.OtoSettings.Default.LogoffTimeSelect3Enable = TimeSelect3Enable;
				AlveRio.Properties.OtoSettings.Default.LogoffFromTime3 = ChangeDateTime(FromTime3);
				AlveRio.Properties.OtoSettings.Default.LogoffToTime3 = ChangeDateTime(ToTime3);
				AlveRio.Properties.OtoSettings.Default.LogoffMessage3 = Message3;
				// Same write-and-persist step for the Logoff keys.
				AlveRio.Properties.OtoSettings.Default.Save();
			} else if (type == TYPE_SHUTDOWN) {
				AlveRio.Properties.OtoSettings.Default.ShutdownEnable = Enabled;
				AlveRio.Properties.OtoSettings.Default.ShutdownMessage = Message;
				AlveRio.Properties.OtoSettings.Default.ShutdownTimeSelect1Enable = TimeSelect1Enable;
				AlveRio.Properties.OtoSettings.Default.ShutdownFromTime1 = ChangeDateTime(FromTime1);
				AlveRio.Properties.OtoSettings.Default.ShutdownToTime1 = ChangeDateTime(ToTime1);
				AlveRio.Properties.OtoSettings.Default.ShutdownMessage2Enable = Message2Enable;
				AlveRio.Properties.OtoSettings.Default.ShutdownTimeSelect2Enable = TimeSelect2Enable;
				AlveRio.Properties.OtoSettings.Default.ShutdownFromTime2 = ChangeDateTime(FromTime2);
				AlveRio.Properties.OtoSettings.Default.ShutdownToTime2 = ChangeDateTime(ToTime2);
				AlveRio.Properties.OtoSettings.Default.ShutdownMessage2 = Message2;
				AlveRio.Properties.OtoSettings.Default.ShutdownMessage3Enable = Message3Enable;
				AlveRio.Properties.OtoSettings.Default.ShutdownTimeSelect3Enable = TimeSelect3Enable;
				AlveRio.Properties.OtoSettings.Default.ShutdownFromTime3 = ChangeDateTime(FromTime3);
				AlveRio.Properties.OtoSettings.Default.ShutdownToTime3 = ChangeDateTime(ToTime3);
				AlveRio.Properties.OtoSettings.Default.ShutdownMessage3 = Message3;
				// Same write-and-persist step for the Shutdown keys.
				AlveRio.Properties.OtoSettings.Default.Save();
			} else if (type == TYPE_SLEEP) {
				AlveRio.Properties.OtoSettings.Default.SleepEnable = Enabled;
				AlveRio.Properties.OtoSettings.Default.SleepMessage = Message;
				AlveRio.Properties.OtoSettings.Default.SleepTimeSelect1Enable = TimeSelect1Enable;
				AlveRio.Properties.OtoSettings.Default.SleepFromTime1 = ChangeDateTime(FromTime1);
				AlveRio.Properties.OtoSettings.Default.SleepToTime1 = ChangeDateTime(ToTime1);
				AlveRio.Properties.OtoSettings.Default.SleepMessage2Enable = Message2Enable;
				AlveRio.Properties.OtoSettings.Default.SleepTimeSelect2Enable = TimeSelect2Enable;
				AlveRio.Properties.OtoSettings.Default.SleepFromTime2 = ChangeDateTime(FromTime2);
				AlveRio.Properties.OtoSettings.Default.SleepToTime2 = ChangeDateTime(ToTime2);
				AlveRio.Properties.OtoSettings.Default.SleepMessage2 = Message2;
				AlveRio.Properties.OtoSettings.Default.SleepMessage3Enable = Message3Enable;
				AlveRio.Properties.OtoSettings.Default.SleepTimeSelect3Enable = TimeSelect3Enable;
				AlveRio.Properties.OtoSettings.Default.SleepFromTime3 = ChangeDateTime(FromTime3);
				AlveRio.Properties.OtoSettings.Default.SleepToTime3 = ChangeDateTime(ToTime3);
				AlveRio.Properties.OtoSettings.Default.SleepMessage3 = Message3;
				// Same write-and-persist step for the Sleep keys.
				AlveRio.Properties.OtoSettings.Default.Save();
			} else if (type == TYPE_RESUME) {
				AlveRio.Properties.OtoSettings.Default.ResumeEnable = Enabled;
				AlveRio.Properties.OtoSettings.Default.ResumeMessage = Message;
				AlveRio.Properties.OtoSettings.Default.ResumeTimeSelect1Enable = TimeSelect1Enable;
				AlveRio.Properties.OtoSettings.Default.ResumeFromTime1 = ChangeDateTime(FromTime1);
				AlveRio.Properties.OtoSettings.Default.ResumeToTime1 = ChangeDateTime(ToTime1);
				AlveRio.Properties.OtoSettings.Default.ResumeMessage2Enable = Message2Enable;
				AlveRio.Properties.OtoSettings.Default.ResumeTimeSelect2Enable = TimeSelect2Enable;
				AlveRio.Properties.OtoSettings.Default.ResumeFromTime2 = ChangeDateTime(FromTime2);
				AlveRio.Properties.OtoSettings.Default.ResumeToTime2 = ChangeDateTime(ToTime2);
				AlveRio.Properties.OtoSettings.Default.ResumeMessage2 = Message2;
				AlveRio.Properties.OtoSettings.Default.ResumeMessage3Enable = Message3Enable;
				AlveRio.Properties.OtoSettings.Default.ResumeTimeSelect3Enable = TimeSelect3Enable;
				AlveRio.Properties.OtoSettings.Default.ResumeFromTime3 = ChangeDateTime(FromTime3);
				AlveRio.Properties.OtoSettings.Default.ResumeToTime3 = ChangeDateTime(ToTime3);
				AlveRio.Properties.OtoSettings.Default.ResumeMessage3 = Message3;
				// Same write-and-persist step for the Resume keys.
				AlveRio.Properties.OtoSettings.Default.Save();
			}
		}

		/// <summary>
		/// One generator created once and shared by every instance, whatever its type.
		/// </summary>
		private static Random random = new Random();

		/// <summary>
		/// Picks one message at random among message 1 and the enabled messages 2 and 3 that are
		/// not empty and, where the time window is on, whose window holds the time of day of now.
		/// Null when the event is off or no message fits.
		/// </summary>
		public String PickMessage(DateTime now) {
			// The list is built fresh on each call, so results depend only on the current property
			// values and the given moment.
			List<String> messages = new List<String>();
			// Example: message 1 "A" has its window on from 09:00 to 12:00, message 2 "B" is
			// enabled with no window, and message 3 is disabled. At 10:30 the list is [A, B]. At
			// 13:00 it is [B].
			AddMessage(messages, true, Message, TimeSelect1Enable, FromTime1, ToTime1, now);
			AddMessage(messages, Message2Enable, Message2, TimeSelect2Enable, FromTime2, ToTime2, now);
			AddMessage(messages, Message3Enable, Message3, TimeSelect3Enable, FromTime3, ToTime3, now);
			// Enabled is checked after the list is built. The result is the same as checking it
			// first: null when the event is off.
			if (!Enabled || messages.Count == 0) {
				return null;
			}
			// Next(count) gives an index from 0 to count-1, each equally likely. With [A, B],
			// either message is returned with even odds on each call.
			return messages[random.Next(messages.Count)];
		}

		/// <summary>
		/// Adds the message only when its flag is on, it has text, and either its window is off or
		/// the time of day of now lies within from and to, both ends included. A window whose from
		/// is later than its to, such as 22:00 to 06:00, holds no time, so that message is never
		/// added while its window is on.
		/// </summary>
		private void AddMessage(List<String> messages, bool enable, String message, bool timeSelect, DateTime from, DateTime to, DateTime now) {
			// Comparing on the fixed date means a window of 09:00 to 12:00 matches 12:00:00
			// exactly, but not 12:00:01, on any day.
			DateTime time = ChangeDateTime(now);
			// Null and empty texts are skipped even when enabled. Whitespace-only text still
			// counts as a message.
			if (enable && !String.IsNullOrEmpty(message)
				&& (!timeSelect || (ChangeDateTime(from) <= time && time <= ChangeDateTime(to)))) {
				messages.Add(message);
			}
		}
	}
}
