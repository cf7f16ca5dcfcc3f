using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using QuaroNor.Dto;
using QuaroNor.Dto.Consts;
using QuaroNor.Dto.Interface;
using ServiceStack;

namespace FileTransfer
{
    /// <summary>
    /// The REST client of the API server. A request DTO goes to the path of its [Route] with the
    /// route's verb: as a JSON body for POST and PUT, as query values otherwise. Answers are JSON;
    /// each answer's entity version header is remembered per entity.
    /// </summary>
    public class ApiClient
    {
        private static readonly Regex Placeholder = new Regex(@"\{(\w+)\}");
        private readonly string _baseUrl;
        private readonly CookieContainer _cookies = new CookieContainer();
        private readonly Dictionary<string, int> _versions = new Dictionary<string, int>();

        public ApiClient(string baseUrl)
        {
            _baseUrl = baseUrl.TrimEnd('/');
            Session = new ApiClientSession();
        }

        public ApiClientSession Session { get; private set; }

        /// <summary>
        /// Sends the request and returns its answer, already closed: status and headers only.
        /// </summary>
        public HttpWebResponse GetResponse(IHasId request)
        {
            HttpWebResponse response = Execute(request);
            response.Close();
            return response;
        }

        public T GetResponse<T>(IReturn<T> request)
        {
            return Read<T>(request);
        }

        public List<T> GetResponse<T>(IReturnItemList<T> request)
        {
            return Read<ResponseWithItemList<T>>(request).Items;
        }

        public T Send<T>(IReturn<T> request)
        {
            return Read<T>(request);
        }

        public List<T> SendList<T>(IReturnItemList<T> request)
        {
            return GetResponse(request);
        }

        /// <summary>
        /// Signs in with the login and password (POST /auth); the session cookie it answers with
        /// goes with every later request. False when the server refuses them.
        /// </summary>
        public bool SignIn(string login, string password)
        {
            try
            {
                Execute(new Credentials { UserName = login, Password = password }).Close();
            }
            catch (WebException ex) when ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.Unauthorized)
            {
                return false;
            }
            Session.IsInitialized = true;
            return true;
        }

        [Route("/auth", "POST")]
        private class Credentials
        {
            public string UserName { get; set; }
            public string Password { get; set; }
        }

        public Task<List<T>> Query<T>(IDataQuery<T> query, RequestResult result)
        {
            return Task.Run(() => Read<ResponseWithItemList<T>>(query).Items);
        }

        /// <summary>
        /// The entity's version as last answered by the server; asked for when not yet known,
        /// 0 when the server has none.
        /// </summary>
        public int GetVersion(string entityName)
        {
            int version;
            lock (_versions)
            {
                if (_versions.TryGetValue(entityName, out version))
                    return version;
            }
            foreach (VersionDto entity in GetResponse(new GetVersionListDto()))
                Remember(entity.Name, entity.Version);
            lock (_versions)
            {
                _versions.TryGetValue(entityName, out version);
            }
            return version;
        }

        private T Read<T>(object request)
        {
            using (HttpWebResponse response = Execute(request))
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd().FromJson<T>();
            }
        }

        private HttpWebResponse Execute(object request)
        {
            Dictionary<string, PropertyInfo> properties = request.GetType().GetProperties()
                .Where(p => p.GetValue(request, null) != null)
                .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
            // The route whose placeholders are all filled, with the most placeholders, wins.
            RouteAttribute route = request.GetType().GetCustomAttributes(typeof(RouteAttribute), true).Cast<RouteAttribute>()
                .Where(r => Placeholder.Matches(r.Path).Cast<Match>().All(m => properties.ContainsKey(m.Groups[1].Value)))
                .OrderByDescending(r => Placeholder.Matches(r.Path).Count)
                .First();
            List<string> inPath = new List<string>();
            string path = Placeholder.Replace(route.Path, m =>
            {
                inPath.Add(m.Groups[1].Value);
                return Uri.EscapeDataString(Text(properties[m.Groups[1].Value].GetValue(request, null)));
            });
            string verb = (route.Verbs ?? "POST").Split(',')[0].Trim().ToUpperInvariant();
            bool hasBody = verb == "POST" || verb == "PUT";
            if (!hasBody)
            {
                string query = string.Join("&", properties.Values.Where(p => !inPath.Contains(p.Name, StringComparer.OrdinalIgnoreCase))
                    .Select(p => p.Name + "=" + Uri.EscapeDataString(Text(p.GetValue(request, null)))));
                if (query.Length > 0)
                    path += "?" + query;
            }

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(_baseUrl + path);
            webRequest.Method = verb;
            webRequest.Accept = "application/json";
            webRequest.CookieContainer = _cookies;
            if (hasBody)
            {
                byte[] body = Encoding.UTF8.GetBytes(request.ToJson());
                webRequest.ContentType = "application/json";
                webRequest.ContentLength = body.Length;
                using (Stream stream = webRequest.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
            string entity = response.Headers[AdditionalHttpHeadersNames.EntityName];
            int version;
            if (entity != null && int.TryParse(response.Headers[AdditionalHttpHeadersNames.EntityVersionNo], out version))
                Remember(entity, version);
            return response;
        }

        private void Remember(string entityName, int version)
        {
            lock (_versions)
                _versions[entityName] = version;
        }

        /// <summary>
        /// Strings as they are, dates in the round-trip format, numbers invariant, others as JSON.
        /// </summary>
        private static string Text(object value)
        {
            if (value is string)
                return (string)value;
            if (value is DateTime)
                return ((DateTime)value).ToString("o");
            if (value is IConvertible)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return value.ToJson();
        }
    }

    /// <summary>
    /// The client's sign-in state.
    /// </summary>
    public class ApiClientSession
    {
        public bool IsInitialized { get; internal set; }
    }

    /// <summary>
    /// What one query to the server reported.
    /// </summary>
    public class RequestResult
    {
    }

    /// <summary>
    /// Where a synced list's items were last loaded from.
    /// </summary>
    public enum ListSource
    {
        Cache,
        Server
    }
}
