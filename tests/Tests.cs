/*
 * Tests the chat site end to end over HTTP, and tests StaticHelper directly. Site starts the
 * server and seeds four users. Each Browser keeps its own cookies and last page, so one test can
 * act as several users in turn. Server state persists between site tests, so each test logs in its
 * own browsers, in the order its assertions need.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using NChat.Common;
using Xunit;

namespace NChat.Tests
{
    // The site as start.sh starts it, with the users alice, bob, carol and dave (password "pw").
    public class Site : IDisposable
    {
        public Site()
        {
            // Seeding runs after start.sh; Run fails the fixture if either command exits nonzero.
            Run("bash", "start.sh");
            Run("sqlite3", "NChat.Web/App_Data/NChat.db \"INSERT INTO Users (Name, Password) VALUES ('alice', 'pw'), ('bob', 'pw'), ('carol', 'pw'), ('dave', 'pw')\"");
        }

        static void Run(string file, string args)
        {
            Process p = Process.Start(new ProcessStartInfo(file, args) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory + "/../../../..", UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }

        public void Dispose()
        {
            // Kills every process ID listed in the .pid files under obj.
            Run("bash", "-c \"kill $(cat obj/*.pid)\"");
        }
    }

    // One user's browser: its cookies, and the page it shows.
    public class Browser
    {
        /// <summary>
        /// Each Browser has its own HttpClient, so it has its own cookie container and session;
        /// redirects are followed.
        /// </summary>
        HttpClient http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        public string Url, Page;

        public Browser(string url)
        {
            Show(http.GetAsync(url).Result);
        }

        // Posts the page back with its hidden fields and the given names and values.
        public void Post(params string[] fields)
        {
            // Later pairs overwrite hidden fields of the same name, as with __EVENTTARGET; fields
            // must come in name/value pairs, or the last name's missing value throws.
            Dictionary<string, string> form = Regex.Matches(Page, "hidden\" name=\"(\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            for (int i = 0; i < fields.Length; i += 2)
                form[fields[i]] = fields[i + 1];
            Show(http.PostAsync(Url, new FormUrlEncodedContent(form)).Result);
        }

        void Show(HttpResponseMessage response)
        {
            // Taken from the final request after any redirect, so a successful login reads
            // /Room.aspx.
            Url = response.RequestMessage.RequestUri.AbsolutePath;
            Page = response.Content.ReadAsStringAsync().Result;
        }
    }

    /// <summary>
    /// xUnit shares one Site across this class, so users and messages carry over between tests.
    /// </summary>
    public class SiteTests : IClassFixture<Site>
    {
        static Browser Login(string name, string password = "pw")
        {
            Browser b = new Browser("Default.aspx");
            b.Post("TextBox1", name, "TextBox2", password, "Button1", "登录");
            return b;
        }

        [Fact]
        public void LoginReachesRoomOnlyWithTheRightPassword()
        {
            Assert.Equal("/Room.aspx", Login("alice").Url);
            Assert.Contains("登录失败！", Login("alice", "nope").Page);
        }

        [Fact]
        public void RoomRedirectsToDefaultWithoutLogin()
        {
            Assert.Equal("/Default.aspx", new Browser("Room.aspx").Url);
        }

        [Fact]
        public void MessageToEveryoneReachesOthersOnTimer1()
        {
            // Bob is logged in before alice sends; his Timer1 postback must show the text
            // HTML-escaped with its '|' intact.
            Browser alice = Login("alice"), bob = Login("bob");
            alice.Post("TextBox1", "a|b <i>", "Button1", "发送");
            bob.Post("__EVENTTARGET", "Timer1");
            Assert.Contains("<strong>alice</strong>对<strong>大家</strong>说：a|b &lt;i&gt;<br/>", bob.Page);
            alice.Post("__EVENTTARGET", "Timer1");
            Assert.Contains("<strong><font color=\"blue\">你</font></strong>对<strong>大家</strong>说：a|b &lt;i&gt;<br/>", alice.Page);
        }

        [Fact]
        public void MessageToTickedUserReachesOnlyThatUser()
        {
            Browser carol = Login("carol"), bob = Login("bob"), alice = Login("alice");
            // Carol logs in before alice, so alice's page lists carol; posting that checkbox's
            // name with carol's name ticks it.
            string carolBox = Regex.Match(alice.Page, "name=\"(UserList\\$\\d+)\" value=\"carol\"").Groups[1].Value;
            alice.Post("TextBox1", "psst", "Button1", "发送", carolBox, "carol");
            carol.Post("__EVENTTARGET", "Timer1");
            Assert.Contains("<strong>alice</strong>对<strong><font color=\"blue\">你</font></strong>说：psst<br/>", carol.Page);
            bob.Post("__EVENTTARGET", "Timer1");
            Assert.DoesNotContain("psst", bob.Page);
        }

        [Fact]
        public void Timer2ListsUsersOnlineAfterEveryone()
        {
            Browser bob = Login("bob");
            // Bob's page is rendered before dave logs in; only the Timer2 postback, which keeps
            // UserList$0 ticked, adds dave after the 大家 entry.
            Assert.DoesNotContain("dave", bob.Page);
            Login("dave");
            bob.Post("__EVENTTARGET", "Timer2", "UserList$0", "大家");
            Assert.Matches("checked\" value=\"大家\" /><label for=\"UserList_0\">大家</label>(.|\\n)*>dave</label>", bob.Page);
        }
    }

    public class StaticHelperTests
    {
        [Fact]
        public void OnlineUserClearDropsOnlyUsersIdleLongerThanTheTimeout()
        {
            // Eleven minutes back is past the ten-minute cutoff: idle is dropped, sender is
            // refreshed and kept, and recent was never stale.
            DateTime stale = DateTime.Now.AddMinutes(-StaticHelper.ActiveMinutes - 1);
            foreach (string name in new[] { "idle", "sender", "recent" })
            {
                StaticHelper.UserListAdd(name);
                StaticHelper.ActiceUserAdd(new ActiveUserModel(name, name == "recent" ? DateTime.Now : stale));
            }
            StaticHelper.ActiveUserUpdate(new ActiveUserModel("sender", DateTime.Now));
            StaticHelper.OnlineUserClear();
            // Exact equality needs UserListStatic to start empty, and depends on Remove keeping
            // the order of the remaining names.
            Assert.Equal(new[] { "sender", "recent" }, StaticHelper.UserListStatic);
        }

        [Fact]
        public void MsgListGivesEachLineOncePerUserId()
        {
            StaticHelper.MsgListAdd("a|大家|hi");
            // First call reads from 0, giving GetRange(0, 1); the second reads from 1 and gets
            // nothing; ID 2 counts separately from 0.
            Assert.Equal(new[] { "a|大家|hi" }, StaticHelper.MsgList(1));
            Assert.Empty(StaticHelper.MsgList(1));
            Assert.Equal(new[] { "a|大家|hi" }, StaticHelper.MsgList(2));
        }
    }
}
