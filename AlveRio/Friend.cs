namespace AlveRio
{
    /// <summary>
    /// One friend. Its list row is made on first use, on the UI thread, and then kept until a
    /// closed compose window's list disposes it.
    /// </summary>
    public class Friend
    {
        private FriendControl control;

        public string ScreenName { get; private set; }

        public string Name { get; private set; }

        public FriendControl Control
        {
            get
            {
                if (control == null || control.IsDisposed)
                {
                    control = new FriendControl(ScreenName, Name);
                }
                return control;
            }
        }

        public Friend(string screenName, string name)
        {
            ScreenName = screenName;
            Name = name;
        }
    }
}
