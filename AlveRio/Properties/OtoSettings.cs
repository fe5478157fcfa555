using System;
using System.Collections.Specialized;
using System.Configuration;

namespace AlveRio.Properties
{
    /// <summary>
    /// Otositter settings: for each event (Start, End, Logoff, Shutdown, Sleep, Resume) the switch and three messages with their daily time windows.
    /// </summary>
    internal sealed class OtoSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// One instance is shared by the whole program. Synchronized wraps it so that single reads
        /// and writes can come from several threads.
        /// </summary>
        private static OtoSettings defaultInstance = (OtoSettings)Synchronized(new OtoSettings());

        public static OtoSettings Default { get { return defaultInstance; } }

        /// <summary>
        /// This is the Start block. Every event below has the same fifteen settings: the event
        /// switch, message 1 with one time window, and messages 2 and 3, each with its own switch
        /// and window. Every switch defaults to False. The string in DefaultSettingValue must parse
        /// as the property's type, so bools use "False" and "True".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StartEnable { get { return (bool)this["StartEnable"]; } set { this["StartEnable"] = value; } }

        /// <summary>
        /// Each indexer key must equal its property's name, because ApplicationSettingsBase finds a
        /// setting by property name and throws on a mismatch. Renaming a property also renames the
        /// stored key, so values users saved under the old name fall back to the defaults. Message
        /// 1 is stored as "StartMessage", without a digit, and StartEnable is its only switch.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string StartMessage { get { return (string)this["StartMessage"]; } set { this["StartMessage"] = value; } }

        /// <summary>
        /// This is the switch for the window held in StartFromTime1 and StartToTime1. It is
        /// separate from StartEnable.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StartTimeSelect1Enable { get { return (bool)this["StartTimeSelect1Enable"]; } set { this["StartTimeSelect1Enable"] = value; } }

        /// <summary>
        /// Every From and To default is midnight on the same day, so a window starts with From
        /// equal to To. Keep the ISO form "2000-01-01T00:00:00" so that the default still parses as
        /// a DateTime.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime StartFromTime1 { get { return (DateTime)this["StartFromTime1"]; } set { this["StartFromTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime StartToTime1 { get { return (DateTime)this["StartToTime1"]; } set { this["StartToTime1"] = value; } }

        /// <summary>
        /// The message 2 switch is separate from its window switch. Both default to off, and either
        /// can be set without the other.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StartMessage2Enable { get { return (bool)this["StartMessage2Enable"]; } set { this["StartMessage2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StartTimeSelect2Enable { get { return (bool)this["StartTimeSelect2Enable"]; } set { this["StartTimeSelect2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime StartFromTime2 { get { return (DateTime)this["StartFromTime2"]; } set { this["StartFromTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime StartToTime2 { get { return (DateTime)this["StartToTime2"]; } set { this["StartToTime2"] = value; } }

        /// <summary>
        /// The text of message 2 comes after its window settings. Message 3 keeps the same order.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string StartMessage2 { get { return (string)this["StartMessage2"]; } set { this["StartMessage2"] = value; } }

        /// <summary>
        /// Message 3 repeats the message 2 layout with the digit 3 in every key.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StartMessage3Enable { get { return (bool)this["StartMessage3Enable"]; } set { this["StartMessage3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool StartTimeSelect3Enable { get { return (bool)this["StartTimeSelect3Enable"]; } set { this["StartTimeSelect3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime StartFromTime3 { get { return (DateTime)this["StartFromTime3"]; } set { this["StartFromTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime StartToTime3 { get { return (DateTime)this["StartToTime3"]; } set { this["StartToTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string StartMessage3 { get { return (string)this["StartMessage3"]; } set { this["StartMessage3"] = value; } }

        /// <summary>
        /// This is the End block. It has the same fifteen settings as Start, with every key
        /// prefixed "End".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EndEnable { get { return (bool)this["EndEnable"]; } set { this["EndEnable"] = value; } }

        /// <summary>
        /// As with Start, message 1 has no digit in its key and no switch of its own besides
        /// EndEnable.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string EndMessage { get { return (string)this["EndMessage"]; } set { this["EndMessage"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EndTimeSelect1Enable { get { return (bool)this["EndTimeSelect1Enable"]; } set { this["EndTimeSelect1Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime EndFromTime1 { get { return (DateTime)this["EndFromTime1"]; } set { this["EndFromTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime EndToTime1 { get { return (DateTime)this["EndToTime1"]; } set { this["EndToTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EndMessage2Enable { get { return (bool)this["EndMessage2Enable"]; } set { this["EndMessage2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EndTimeSelect2Enable { get { return (bool)this["EndTimeSelect2Enable"]; } set { this["EndTimeSelect2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime EndFromTime2 { get { return (DateTime)this["EndFromTime2"]; } set { this["EndFromTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime EndToTime2 { get { return (DateTime)this["EndToTime2"]; } set { this["EndToTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string EndMessage2 { get { return (string)this["EndMessage2"]; } set { this["EndMessage2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EndMessage3Enable { get { return (bool)this["EndMessage3Enable"]; } set { this["EndMessage3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EndTimeSelect3Enable { get { return (bool)this["EndTimeSelect3Enable"]; } set { this["EndTimeSelect3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime EndFromTime3 { get { return (DateTime)this["EndFromTime3"]; } set { this["EndFromTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime EndToTime3 { get { return (DateTime)this["EndToTime3"]; } set { this["EndToTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string EndMessage3 { get { return (string)this["EndMessage3"]; } set { this["EndMessage3"] = value; } }

        /// <summary>
        /// This is the Logoff block. It has the same fifteen settings and the same order as Start,
        /// with every key prefixed "Logoff".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LogoffEnable { get { return (bool)this["LogoffEnable"]; } set { this["LogoffEnable"] = value; } }

        /// <summary>
        /// Message 1 is keyed "LogoffMessage" and has no switch besides LogoffEnable.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LogoffMessage { get { return (string)this["LogoffMessage"]; } set { this["LogoffMessage"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LogoffTimeSelect1Enable { get { return (bool)this["LogoffTimeSelect1Enable"]; } set { this["LogoffTimeSelect1Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime LogoffFromTime1 { get { return (DateTime)this["LogoffFromTime1"]; } set { this["LogoffFromTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime LogoffToTime1 { get { return (DateTime)this["LogoffToTime1"]; } set { this["LogoffToTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LogoffMessage2Enable { get { return (bool)this["LogoffMessage2Enable"]; } set { this["LogoffMessage2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LogoffTimeSelect2Enable { get { return (bool)this["LogoffTimeSelect2Enable"]; } set { this["LogoffTimeSelect2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime LogoffFromTime2 { get { return (DateTime)this["LogoffFromTime2"]; } set { this["LogoffFromTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime LogoffToTime2 { get { return (DateTime)this["LogoffToTime2"]; } set { this["LogoffToTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LogoffMessage2 { get { return (string)this["LogoffMessage2"]; } set { this["LogoffMessage2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LogoffMessage3Enable { get { return (bool)this["LogoffMessage3Enable"]; } set { this["LogoffMessage3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LogoffTimeSelect3Enable { get { return (bool)this["LogoffTimeSelect3Enable"]; } set { this["LogoffTimeSelect3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime LogoffFromTime3 { get { return (DateTime)this["LogoffFromTime3"]; } set { this["LogoffFromTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime LogoffToTime3 { get { return (DateTime)this["LogoffToTime3"]; } set { this["LogoffToTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string LogoffMessage3 { get { return (string)this["LogoffMessage3"]; } set { this["LogoffMessage3"] = value; } }

        /// <summary>
        /// This is the Shutdown block. It has the same fifteen settings and the same order as
        /// Start, with every key prefixed "Shutdown".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShutdownEnable { get { return (bool)this["ShutdownEnable"]; } set { this["ShutdownEnable"] = value; } }

        /// <summary>
        /// Message 1 is keyed "ShutdownMessage" and has no switch besides ShutdownEnable.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ShutdownMessage { get { return (string)this["ShutdownMessage"]; } set { this["ShutdownMessage"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShutdownTimeSelect1Enable { get { return (bool)this["ShutdownTimeSelect1Enable"]; } set { this["ShutdownTimeSelect1Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ShutdownFromTime1 { get { return (DateTime)this["ShutdownFromTime1"]; } set { this["ShutdownFromTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ShutdownToTime1 { get { return (DateTime)this["ShutdownToTime1"]; } set { this["ShutdownToTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShutdownMessage2Enable { get { return (bool)this["ShutdownMessage2Enable"]; } set { this["ShutdownMessage2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShutdownTimeSelect2Enable { get { return (bool)this["ShutdownTimeSelect2Enable"]; } set { this["ShutdownTimeSelect2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ShutdownFromTime2 { get { return (DateTime)this["ShutdownFromTime2"]; } set { this["ShutdownFromTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ShutdownToTime2 { get { return (DateTime)this["ShutdownToTime2"]; } set { this["ShutdownToTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ShutdownMessage2 { get { return (string)this["ShutdownMessage2"]; } set { this["ShutdownMessage2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShutdownMessage3Enable { get { return (bool)this["ShutdownMessage3Enable"]; } set { this["ShutdownMessage3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShutdownTimeSelect3Enable { get { return (bool)this["ShutdownTimeSelect3Enable"]; } set { this["ShutdownTimeSelect3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ShutdownFromTime3 { get { return (DateTime)this["ShutdownFromTime3"]; } set { this["ShutdownFromTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ShutdownToTime3 { get { return (DateTime)this["ShutdownToTime3"]; } set { this["ShutdownToTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ShutdownMessage3 { get { return (string)this["ShutdownMessage3"]; } set { this["ShutdownMessage3"] = value; } }

        /// <summary>
        /// This is the Sleep block. It has the same fifteen settings and the same order as Start,
        /// with every key prefixed "Sleep".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SleepEnable { get { return (bool)this["SleepEnable"]; } set { this["SleepEnable"] = value; } }

        /// <summary>
        /// Message 1 is keyed "SleepMessage" and has no switch besides SleepEnable.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string SleepMessage { get { return (string)this["SleepMessage"]; } set { this["SleepMessage"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SleepTimeSelect1Enable { get { return (bool)this["SleepTimeSelect1Enable"]; } set { this["SleepTimeSelect1Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime SleepFromTime1 { get { return (DateTime)this["SleepFromTime1"]; } set { this["SleepFromTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime SleepToTime1 { get { return (DateTime)this["SleepToTime1"]; } set { this["SleepToTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SleepMessage2Enable { get { return (bool)this["SleepMessage2Enable"]; } set { this["SleepMessage2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SleepTimeSelect2Enable { get { return (bool)this["SleepTimeSelect2Enable"]; } set { this["SleepTimeSelect2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime SleepFromTime2 { get { return (DateTime)this["SleepFromTime2"]; } set { this["SleepFromTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime SleepToTime2 { get { return (DateTime)this["SleepToTime2"]; } set { this["SleepToTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SleepMessage2 { get { return (string)this["SleepMessage2"]; } set { this["SleepMessage2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SleepMessage3Enable { get { return (bool)this["SleepMessage3Enable"]; } set { this["SleepMessage3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SleepTimeSelect3Enable { get { return (bool)this["SleepTimeSelect3Enable"]; } set { this["SleepTimeSelect3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime SleepFromTime3 { get { return (DateTime)this["SleepFromTime3"]; } set { this["SleepFromTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime SleepToTime3 { get { return (DateTime)this["SleepToTime3"]; } set { this["SleepToTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SleepMessage3 { get { return (string)this["SleepMessage3"]; } set { this["SleepMessage3"] = value; } }

        /// <summary>
        /// This is the Resume block. It has the same fifteen settings and the same order as Start,
        /// with every key prefixed "Resume". Adding a new event means adding a full block of
        /// fifteen with its own prefix.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ResumeEnable { get { return (bool)this["ResumeEnable"]; } set { this["ResumeEnable"] = value; } }

        /// <summary>
        /// Message 1 is keyed "ResumeMessage" and has no switch besides ResumeEnable.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string ResumeMessage { get { return (string)this["ResumeMessage"]; } set { this["ResumeMessage"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ResumeTimeSelect1Enable { get { return (bool)this["ResumeTimeSelect1Enable"]; } set { this["ResumeTimeSelect1Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ResumeFromTime1 { get { return (DateTime)this["ResumeFromTime1"]; } set { this["ResumeFromTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ResumeToTime1 { get { return (DateTime)this["ResumeToTime1"]; } set { this["ResumeToTime1"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ResumeMessage2Enable { get { return (bool)this["ResumeMessage2Enable"]; } set { this["ResumeMessage2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ResumeTimeSelect2Enable { get { return (bool)this["ResumeTimeSelect2Enable"]; } set { this["ResumeTimeSelect2Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ResumeFromTime2 { get { return (DateTime)this["ResumeFromTime2"]; } set { this["ResumeFromTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ResumeToTime2 { get { return (DateTime)this["ResumeToTime2"]; } set { this["ResumeToTime2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ResumeMessage2 { get { return (string)this["ResumeMessage2"]; } set { this["ResumeMessage2"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ResumeMessage3Enable { get { return (bool)this["ResumeMessage3Enable"]; } set { this["ResumeMessage3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ResumeTimeSelect3Enable { get { return (bool)this["ResumeTimeSelect3Enable"]; } set { this["ResumeTimeSelect3Enable"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ResumeFromTime3 { get { return (DateTime)this["ResumeFromTime3"]; } set { this["ResumeFromTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("2000-01-01T00:00:00")]
        public DateTime ResumeToTime3 { get { return (DateTime)this["ResumeToTime3"]; } set { this["ResumeToTime3"] = value; } }

        [UserScopedSetting, DefaultSettingValue("")]
        public string ResumeMessage3 { get { return (string)this["ResumeMessage3"]; } set { this["ResumeMessage3"] = value; } }
    }
}
