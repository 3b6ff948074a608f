// Stand-in for the survey portal and the support server, on 127.0.0.1: login (a plain sign-in over
// an accounts file), the upload of a sopralluogo and support tickets, each stored as a JSON file
// under the data folder.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

namespace RenteTix.Portal
{
    public class PortalServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _dataFolder;
        readonly string _accountsFile;
        int _stored;

        public PortalServer(int port, string dataFolder, string accountsFile = null)
        {
            _dataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            _accountsFile = accountsFile ?? (File.Exists(Path.Combine(dataFolder, "accounts.txt")) ? Path.Combine(dataFolder, "accounts.txt") : Path.Combine(AppContext.BaseDirectory, "accounts.txt"));
            Address = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Address + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        public string Address { get; }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Reply(context.Response, 500, e.Message);
                }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var query = request.QueryString;
            var path = request.Url.AbsolutePath.ToLowerInvariant();
            if (request.HttpMethod != "POST")
            {
                Reply(context.Response, 404, "not found");
                return;
            }
            NameValueCollection form;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                form = HttpUtility.ParseQueryString(reader.ReadToEnd());
            if (path == "/api/insertticket.aspx" && query["mode"] == "login")
            {
                Reply(context.Response, 200, Login(form["email"], form["password"]) ?? "NOLOGIN");
            }
            else if (path == "/api/insertsopralluogo.aspx")
            {
                Store("sopralluoghi", new JsonObject
                {
                    ["codicegiuditta"] = form["codicegiuditta"],
                    ["pratica"] = form["pratica"],
                    ["sopralluogo"] = JsonNode.Parse(form["sopralluogo"] ?? "null"),
                });
                Reply(context.Response, 200, "OK");
            }
            else if (path == "/tickets/insertticket.aspx" && query["mode"] == "insert")
            {
                Store("tickets", new JsonObject
                {
                    ["email"] = form["email"],
                    ["prodotto"] = form["prodotto"],
                    ["problema"] = form["problema"],
                    ["codicegiuditta"] = form["codicegiuditta"],
                });
                Reply(context.Response, 200, "OK");
            }
            else
            {
                Reply(context.Response, 404, "not found");
            }
        }

        /// <summary>The account's code when the email and password match a line of the accounts file.</summary>
        string Login(string email, string password)
        {
            foreach (var line in File.ReadAllLines(_accountsFile).Where(l => !l.StartsWith("#")))
            {
                var fields = line.Split('\t');
                if (fields.Length == 3 && string.Equals(fields[0], email, StringComparison.OrdinalIgnoreCase) && fields[1] == password)
                    return fields[2];
            }
            return null;
        }

        void Store(string kind, JsonObject item)
        {
            var folder = Path.Combine(_dataFolder, kind);
            Directory.CreateDirectory(folder);
            lock (_listener)
            {
                var file = Path.Combine(folder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + ++_stored + ".json");
                File.WriteAllText(file, item.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        static void Reply(HttpListenerResponse response, int status, string text)
        {
            var body = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = "text/plain; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
