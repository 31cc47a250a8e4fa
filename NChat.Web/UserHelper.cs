using System;
using System.Configuration;
using Mono.Data.Sqlite;
using NChat.Common;

namespace NChart.DBHelper
{
    public static class UserHelper
    {
        // Gives the user the ID of the row with that name and password, or 0 when there is none.
        public static User Login(User u)
        {
            using (SqliteConnection conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["NChat"].ConnectionString))
            using (SqliteCommand cmd = new SqliteCommand("SELECT ID FROM Users WHERE Name = @Name AND Password = @Password", conn))
            {
                cmd.Parameters.AddWithValue("@Name", u.Name);
                cmd.Parameters.AddWithValue("@Password", u.Password);
                conn.Open();
                u.ID = Convert.ToInt32(cmd.ExecuteScalar());
                return u;
            }
        }
    }
}
