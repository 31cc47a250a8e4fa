/*
 * Holds a name and a time; StaticHelper keys active users by Name and drops old Times.
 */
using System;

namespace NChat.Common
{
    public class ActiveUserModel
    {
        public ActiveUserModel(string name, DateTime time)
        {
            Name = name;
            Time = time;
        }

        public string Name { get; set; }
        public DateTime Time { get; set; }
    }
}
