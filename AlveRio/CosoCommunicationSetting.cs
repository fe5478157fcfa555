/*
 * Holds two communication options, loads both from the application's saved settings when
 * constructed, and raises ValueChanged on every assignment.
 */
namespace AlveRio
{
    public class CosoCommunicationSetting
    {
        #region CosoCommunicationSettingChangedEvent

        public delegate void ValueChangedEventHandler();

        public event ValueChangedEventHandler ValueChanged;

        protected virtual void RaiseValueChanged()
        {
            if (ValueChanged != null) ValueChanged();
        }

        #endregion

        private bool useVidalia;
        private int loacalProxyPort;

        public bool UseVidalia
        {
            get { return useVidalia; }
            // Raises the event even when the assigned value equals the current one.
            set
            {
                useVidalia = value;
                RaiseValueChanged();
            }
        }

        public int LocalProxyPort
        {
            get { return loacalProxyPort; }
            set
            {
                loacalProxyPort = value;
                RaiseValueChanged();
            }
        }

        public CosoCommunicationSetting()
        {
            // Assigning through the properties calls RaiseValueChanged twice here, before any
            // outside code can subscribe to ValueChanged.
            UseVidalia = Properties.Settings.Default.UseVidalia;
            LocalProxyPort = Properties.Settings.Default.LocalProxyPort;
        }
    }
}
