using System;
using System.Collections.Generic;

namespace AlveRio
{
    /// <summary>
    /// The selected account's friends, filled by the friends poller and searched by the @name
    /// autocomplete. Screen names compare without case. Safe to call from any thread.
    /// </summary>
    public static class Friends
    {
        private static SortedDictionary<string, Friend> friends = new SortedDictionary<string, Friend>(StringComparer.OrdinalIgnoreCase);

        public static void Add(string screenName, string name)
        {
            lock (friends)
            {
                friends[screenName] = new Friend(screenName, name);
            }
        }

        public static bool ContainsKey(string screenName)
        {
            lock (friends)
            {
                return friends.ContainsKey(screenName);
            }
        }

        public static void RemoveAll()
        {
            lock (friends)
            {
                friends.Clear();
            }
        }

        /// <summary>
        /// The friends whose screen name starts with prefix, in name order; "" gives all of them.
        /// </summary>
        public static List<Friend> SearchFriend(string prefix)
        {
            List<Friend> list = new List<Friend>();
            lock (friends)
            {
                foreach (Friend friend in friends.Values)
                {
                    if (friend.ScreenName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        list.Add(friend);
                    }
                }
            }
            return list;
        }
    }
}
