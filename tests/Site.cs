using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A browser-like client of the running applications: its own cookies, no redirects followed.</summary>
    public class Site
    {
        public const string Web = "http://127.0.0.1:8080";
        public const string Services = "http://127.0.0.1:8081";
        /// <summary>The repository's root, above tests/bin/Debug/net10.0.</summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../"));
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { Timeout = TimeSpan.FromMinutes(3) };

        public HttpResponseMessage Get(string url) => client.GetAsync(url.StartsWith("http") ? url : Web + url).Result;

        public string Page(string url)
        {
            HttpResponseMessage response = Get(url);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        public HttpResponseMessage Post(string url, params (string, string)[] fields)
        {
            var content = new FormUrlEncodedContent(Array.ConvertAll(fields, f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
            return client.PostAsync(url.StartsWith("http") ? url : Web + url, content).Result;
        }

        public HttpResponseMessage PostMultipart(string url, string fileName, params (string, string)[] fields)
        {
            var content = new MultipartFormDataContent();
            foreach (var (name, value) in fields) content.Add(new StringContent(value), name);
            content.Add(new ByteArrayContent(new byte[] { 137, 80, 78, 71 }), "file", fileName);
            return client.PostAsync(Web + url, content).Result;
        }

        public HttpResponseMessage PostJson(string url, string json) =>
            client.PostAsync(url, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).Result;

        /// <summary>Logs in through the home page's form and answers where it redirects.</summary>
        public string Login(string email, string password) =>
            Post("/Home/check", ("email", email), ("password", password)).Headers.Location?.OriginalString;

        /// <summary>Registers a citizen through the home page and logs this client in as it.</summary>
        public string NewCitizen(string name, string photo = null)
        {
            string email = Unique("citizen") + "@test.example";
            PostMultipart("/Home/add", photo ?? Unique("photo") + ".png", ("name", name), ("email", email), ("email1", "second." + email),
                ("ph", "0300"), ("password", "secret1"), ("repassword", "secret1"), ("image", "yes"));
            Assert.Equal("/User_Panel", Login(email, "secret1"));
            return email;
        }

        /// <summary>Files a department request, has the admin approve it, and logs this client in as the department
        /// with the password that Forget Password mails it.</summary>
        public (string email, string password) NewDepartment(string name)
        {
            string email = FileRequest(name);
            var admin = new Site();
            admin.Login("admin@cts.example", "admin123");
            admin.Get("/Admin_Panel/approve?request_id=" + admin.RequestId(email));
            string password = MailedPassword(email);
            Assert.Equal("/Department_Panel", Login(email, password));
            return (email, password);
        }

        /// <summary>Asks Forget Password for the account's password and reads it off the mail to the secondary email.</summary>
        public static string MailedPassword(string email)
        {
            new Site().Post("/Home/ForgetPassword", ("email", email), ("semail", "second." + email));
            var mail = System.Text.RegularExpressions.Regex.Escape("To: second." + email) + "[\\s\\S]*?Your Password is (\\w+)";
            System.Text.RegularExpressions.Match found = null;
            Assert.True(MailArrived(log => (found = System.Text.RegularExpressions.Regex.Match(log, mail)).Success));
            return found.Groups[1].Value;
        }

        /// <summary>Requests a department account through the home page and answers its email.</summary>
        public static string FileRequest(string name)
        {
            string email = Unique("dep") + "@test.example";
            new Site().PostMultipart("/Home/addDep", "dep.png", ("depname", name), ("depemail", email), ("secemail", "second." + email),
                ("mobno", "0300"), ("depcity", "Lahore"), ("place", "Mall Road"), ("image", "yes"));
            return email;
        }

        /// <summary>The commenter's id that a comment page's form posts.</summary>
        public string CommenterId(string url) =>
            System.Text.RegularExpressions.Regex.Match(Page(url), "name=\"id1\" value=\"(\\d+)\"").Groups[1].Value;

        /// <summary>The id of the pending request whose email is given, read off the admin dashboard.</summary>
        public string RequestId(string email) =>
            System.Text.RegularExpressions.Regex.Match(Page("/Admin_Panel/Index_Admin"), email + "</td>.*?request_id=(\\d+)").Groups[1].Value;

        /// <summary>How many notifications the mobile app gets for the citizen's complaints that name the complaint.</summary>
        public int Notifications(int uid, int complaintId) =>
            System.Text.RegularExpressions.Regex.Matches(Page("/Mobile/get_notification?uid=" + uid), "commented on your complaint id " + complaintId + "\"").Count;

        public static string Unique(string word) => word + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>The mail sink's log, waited on until it holds the text.</summary>
        public static bool MailArrived(string text) => MailArrived(log => log.Contains(text));

        /// <summary>The mail sink's log, waited on until it passes the test.</summary>
        public static bool MailArrived(Func<string, bool> test)
        {
            string log = Path.Combine(Root, "run/mail.log");
            for (int i = 0; i < 50; i++, Thread.Sleep(200))
                if (File.Exists(log) && test(File.ReadAllText(log))) return true;
            return false;
        }
    }
}
