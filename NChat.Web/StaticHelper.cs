using System;
using System.Collections.Generic;
using System.Linq;

namespace NChat.Common
{
    // The room's state, in memory and shared by every session of the site.
    public static class StaticHelper
    {
        // OnlineUserClear drops a user whose last activity is older than this.
        public const int ActiveMinutes = 10;

        public static List<string> UserListStatic = new List<string>();
        static Dictionary<string, ActiveUserModel> activeUsers = new Dictionary<string, ActiveUserModel>();
        static List<string> msgs = new List<string>();
        static Dictionary<int, int> msgsRead = new Dictionary<int, int>();

        public static void UserListAdd(string name)
        {
            if (!UserListStatic.Contains(name))
                UserListStatic.Add(name);
        }

        public static void ActiceUserAdd(ActiveUserModel model)
        {
            activeUsers[model.Name] = model;
        }

        // Only a user who still has an active entry is updated.
        public static void ActiveUserUpdate(ActiveUserModel model)
        {
            if (activeUsers.ContainsKey(model.Name))
                activeUsers[model.Name].Time = model.Time;
        }

        public static void OnlineUserClear()
        {
            foreach (ActiveUserModel model in activeUsers.Values.Where(m => m.Time < DateTime.Now.AddMinutes(-ActiveMinutes)).ToList())
            {
                activeUsers.Remove(model.Name);
                UserListStatic.Remove(model.Name);
            }
        }

        public static void MsgListAdd(string msgStr)
        {
            msgs.Add(msgStr);
        }

        // The lines added since this user ID's previous call; on the first call, all so far.
        public static List<string> MsgList(int userId)
        {
            int read;
            msgsRead.TryGetValue(userId, out read);
            msgsRead[userId] = msgs.Count;
            return msgs.GetRange(read, msgs.Count - read);
        }
    }
}
