// Stands in for SharePoint's REST API (one site over a local folder) and ESL's connectors callback-configuration API, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

static class Program
{
    class Answer
    {
        public int Status;
        public string Note;
        public byte[] Body = new byte[0];
        public string Type = "application/json;odata=verbose";

        public Answer(int status, string note, JToken json = null)
        {
            Status = status;
            Note = note;
            if (json != null) Body = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
        }
    }

    const RegexOptions I = RegexOptions.IgnoreCase;
    static string root, user, password;
    static int spPort, lcid;
    static readonly Dictionary<string, DateTime> digests = new Dictionary<string, DateTime>();
    static readonly Dictionary<string, string> configurations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    static int Main(string[] args)
    {
        if (args.Length < 5)
        {
            Console.Error.WriteLine("usage: HttpStandIns.exe <sharepointPort> <eslPort> <folder> <spUser> <spPassword> [culture, default en-US]");
            Console.Error.WriteLine("  SharePoint: http://127.0.0.1:<sharepointPort>/<any site path>/ over <folder> (sub-folders are libraries)");
            Console.Error.WriteLine("  ESL:        http://127.0.0.1:<eslPort>/api (connectors API under /connectors/api/v2)");
            return 1;
        }
        spPort = int.Parse(args[0]);
        root = Path.GetFullPath(args[2]).TrimEnd(Path.DirectorySeparatorChar);
        user = args[3];
        password = args[4];
        lcid = new CultureInfo(args.Length > 5 ? args[5] : "en-US").LCID;
        Directory.CreateDirectory(root);

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
        listener.Prefixes.Add("http://127.0.0.1:" + args[1] + "/");
        listener.Start();
        Console.WriteLine("SharePoint on http://127.0.0.1:{0}/ over {1}; ESL connectors API on http://127.0.0.1:{2}/api", args[0], root, args[1]);
        while (true)
        {
            var context = listener.GetContext();
            var request = context.Request;
            var sharePoint = request.LocalEndPoint.Port == spPort;
            Answer answer;
            try
            {
                answer = sharePoint ? SharePoint(request) : Esl(request);
            }
            catch (Exception e)
            {
                answer = new Answer(500, e.Message, Error(e.Message));
            }
            Console.WriteLine("{0} {1} {2} -> {3} {4}", sharePoint ? "SharePoint" : "ESL", request.HttpMethod, request.RawUrl, answer.Status, answer.Note);
            var response = context.Response;
            response.StatusCode = answer.Status;
            if (answer.Status == 401 && sharePoint) response.AddHeader("WWW-Authenticate", "Basic realm=\"SharePoint\"");
            response.ContentType = answer.Type;
            response.ContentLength64 = answer.Body.Length;
            response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
            response.Close();
        }
    }

    static Answer SharePoint(HttpListenerRequest request)
    {
        // Only Basic credentials equal to the one configured user name and password pass, and that
        // user may then make every call, where SharePoint checks each user's permissions on the
        // site, list and item.
        if (!Authorised(request.Headers["Authorization"])) return new Answer(401, "not the SharePoint user", Error("Access denied."));
        var rawPath = request.RawUrl.Split('?')[0];
        var query = request.RawUrl.Substring(rawPath.Length);
        var path = Uri.UnescapeDataString(rawPath);
        var at = path.IndexOf("/_api/", StringComparison.OrdinalIgnoreCase);
        if (at < 0) return new Answer(404, "not a REST call", Error("Not found."));
        // Whatever precedes /_api/ is taken as the site, and all such sites share the one root
        // folder. Two different site URLs therefore see the same libraries, whereas in SharePoint
        // each site has its own lists.
        var site = path.Substring(0, at + 1);
        var api = path.Substring(at + 6);
        var post = request.HttpMethod == "POST";

        if (post && api.Equals("contextinfo", StringComparison.OrdinalIgnoreCase))
        {
            var digest = "0x" + Guid.NewGuid().ToString("N").ToUpperInvariant() + "," + DateTime.UtcNow.ToString("dd MMM yyyy HH:mm:ss -0000", CultureInfo.InvariantCulture);
            digests[digest] = DateTime.UtcNow.AddSeconds(1800);
            return new Answer(200, "digest issued", D(new JObject
            {
                ["GetContextWebInformation"] = new JObject { ["FormDigestValue"] = digest, ["FormDigestTimeoutSeconds"] = 1800, ["WebFullUrl"] = "http://" + request.Url.Authority + site.TrimEnd('/') }
            }));
        }
        DateTime expires;
        if (post && !(request.Headers["X-RequestDigest"] is string sent && digests.TryGetValue(sent, out expires) && expires > DateTime.UtcNow))
            return new Answer(403, "no valid form digest", Error("The security validation for this page is invalid."));

        Match m;
        if (!post && (m = Regex.Match(api, @"^web/GetList\('(.+)'\)/items$", I)).Success)
        {
            var library = Local(site, m.Groups[1].Value);
            if (library == null || !Directory.Exists(library)) return new Answer(404, "no such library", Error("List does not exist."));
            var files = Directory.GetFiles(library, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal);
            var top = Regex.Match(query, @"[?&]\$top=(\d+)");
            // $top is the only query option read: without it every file comes back in one answer,
            // where SharePoint pages long results, and $select, $filter and $expand are ignored.
            // Folders never appear as items, though SharePoint returns folders in a library as
            // list items too.
            var items = (top.Success ? files.Take(int.Parse(top.Groups[1].Value)) : files).Select(f => Item(site, f)).ToArray();
            return new Answer(200, items.Length + " file(s)", D(new JObject { ["results"] = new JArray(items) }));
        }
        if (!post && (m = Regex.Match(api, @"^web/GetFileByServerRelativeUrl\('(.+)'\)/\$value$", I)).Success)
        {
            var file = Local(site, m.Groups[1].Value);
            if (file == null || !File.Exists(file)) return new Answer(404, "no such file", Error("File Not Found."));
            return new Answer(200, new FileInfo(file).Length + " bytes") { Body = File.ReadAllBytes(file), Type = "application/octet-stream" };
        }
        if (post && (m = Regex.Match(api, @"^web/folders/add\('(.+)'\)$", I)).Success)
        {
            var folder = Local(site, m.Groups[1].Value);
            if (folder == null || !Directory.Exists(Path.GetDirectoryName(folder))) return new Answer(404, "no such parent folder", Error("File Not Found."));
            Directory.CreateDirectory(folder);
            return new Answer(200, "folder " + folder, D(Folder(site, folder)));
        }
        if (post && (m = Regex.Match(api, @"^web/GetFolderByServerRelativeUrl\('(.+)'\)/Files/add\(url='(.+)',overwrite=(true|false)\)$", I)).Success)
        {
            var folder = Local(site, m.Groups[1].Value);
            if (folder == null || !Directory.Exists(folder)) return new Answer(404, "no such folder", Error("File Not Found."));
            var file = Local(site, Served(site, folder) + "/" + m.Groups[2].Value);
            if (file == null || Path.GetDirectoryName(file) != folder) return new Answer(400, "bad file name", Error("Bad file name."));
            if (File.Exists(file) && m.Groups[3].Value == "false") return new Answer(409, "file exists", Error("A file with that name already exists."));
            using (var stream = File.Create(file)) request.InputStream.CopyTo(stream);
            return new Answer(200, "stored " + file, D(Item(site, file)["File"]));
        }
        if (!post && Regex.IsMatch(api, @"^web/RegionalSettings/LocaleId$", I))
            return new Answer(200, "locale " + lcid, D(new JObject { ["LocaleId"] = lcid }));
        return new Answer(404, "unknown call", Error("Not found."));
    }

    static Answer Esl(HttpListenerRequest request)
    {
        var m = Regex.Match(request.Url.AbsolutePath, @"/connectors/api/v2/configuration/dynamicscrm/([^/]+)/?$");
        if (!m.Success) return new Answer(404, "unknown call");
        if (!Regex.IsMatch(request.Headers["Authorization"] ?? string.Empty, @"^Basic \S+")) return new Answer(401, "no API key");
        var organization = Uri.UnescapeDataString(m.Groups[1].Value);
        var body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
        JObject configuration;
        try { configuration = JObject.Parse(body); }
        catch (JsonReaderException e) { return new Answer(400, e.Message); }
        if (request.HttpMethod == "POST" && configurations.ContainsKey(organization)) return new Answer(304, "exists for " + organization);
        if (request.HttpMethod != "POST" && request.HttpMethod != "PUT") return new Answer(405, "POST or PUT");
        configurations[organization] = body;
        return new Answer(200, (request.HttpMethod == "POST" ? "stored for " : "replaced for ") + organization + " " + body, configuration);
    }

    static bool Authorised(string header)
    {
        if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
        try { return Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())) == user + ":" + password; }
        catch (FormatException) { return false; }
    }

    // The local path of a server-relative URL under the site, or null outside the folder.
    static string Local(string site, string serverRelativeUrl)
    {
        serverRelativeUrl = serverRelativeUrl.Replace("''", "'");
        if (!serverRelativeUrl.StartsWith(site, StringComparison.OrdinalIgnoreCase)) return null;
        var full = Path.GetFullPath(Path.Combine(root, serverRelativeUrl.Substring(site.Length))).TrimEnd(Path.DirectorySeparatorChar);
        return full.StartsWith(root + Path.DirectorySeparatorChar) ? full : null;
    }

    static string Served(string site, string local)
    {
        return site + local.Substring(root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
    }

    static JObject Item(string site, string file)
    {
        var info = new FileInfo(file);
        var url = Served(site, file);
        // File and Author are always filled in, where SharePoint sends them only when the request
        // expands them and otherwise gives deferred links.
        return new JObject
        {
            ["__metadata"] = new JObject { ["type"] = "SP.ListItem" },
            ["GUID"] = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(url.ToLowerInvariant()))),
            ["Created"] = info.CreationTimeUtc,
            ["Modified"] = info.LastWriteTimeUtc,
            ["Author"] = new JObject { ["__metadata"] = new JObject { ["type"] = "SP.Data.UserInfoItem" }, ["Title"] = user },
            ["File"] = new JObject { ["__metadata"] = new JObject { ["type"] = "SP.File" }, ["Name"] = info.Name, ["ServerRelativeUrl"] = url, ["Length"] = info.Length.ToString(CultureInfo.InvariantCulture) }
        };
    }

    static JObject Folder(string site, string folder)
    {
        return new JObject { ["__metadata"] = new JObject { ["type"] = "SP.Folder" }, ["Name"] = Path.GetFileName(folder), ["ServerRelativeUrl"] = Served(site, folder) };
    }

    static JObject D(JToken value)
    {
        return new JObject { ["d"] = value };
    }

    static JObject Error(string message)
    {
        return new JObject { ["error"] = new JObject { ["message"] = new JObject { ["lang"] = "en-US", ["value"] = message } } };
    }
}
