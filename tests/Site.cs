/*
 * Sends HTTP requests to the test site. Every call shares one cookie container, so the session
 * persists, and redirects are never followed, so tests can inspect Location headers. Post rebuilds
 * a page's form from its HTML: it scrapes the input and select values, applies the given changes,
 * adds the named button and sends everything as multipart data. Tests run one at a time because
 * they share this session and change site-wide settings.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CopySafePDF.Tests
{
    /// <summary>Requests to the site that run.sh started, in one session, with its forms filled as a browser fills them.</summary>
    public static class Site
    {
        public const string Browser = "Mozilla/5.0 (X11; Linux x86_64) Chrome/120.0 Safari/537.36";
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        /// <summary>
        /// Shared by every HttpClient created in Send, so cookies set by one response go with the
        /// next request.
        /// </summary>
        static readonly CookieContainer Session = new CookieContainer();
        public static readonly string UploadFolder = "../../../../site/DesktopModules/CopySafePDF/images/copysafe-pdf/";

        public static HttpResponseMessage Send(string path, string userAgent = Browser, HttpContent form = null, params string[] headers)
        {
            var request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, Url + path) { Content = form };
            // Passing null sends no User-Agent header at all, as ViewTests does.
            if (userAgent != null)
                request.Headers.Add("User-Agent", userAgent);
            // Each extra header name is sent with the fixed value 1.
            foreach (var header in headers)
                request.Headers.Add(header, "1");
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = Session }))
                return client.SendAsync(request).Result;
        }

        public static string Get(string path, string userAgent = Browser)
        {
            return Send(path, userAgent).Content.ReadAsStringAsync().Result;
        }

        /// <summary>Submits the page's form with its values, the changes (null unchecks) and the named button.</summary>
        public static HttpResponseMessage Post(string path, string page, string button, Dictionary<string, string> changes = null, string fileName = null)
        {
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(page, "<input [^>]*>"))
            {
                string name = Attribute(input.Value, "name"), type = Attribute(input.Value, "type");
                // Mirrors a browser: submit buttons and file inputs are left out, and a checkbox
                // is posted only when its tag contains checked. A field without a value attribute
                // posts as on.
                if (name != null && type != "submit" && type != "file" && (type != "checkbox" || input.Value.Contains("checked")))
                    fields[name] = Attribute(input.Value, "value") ?? "on";
            }
            // Pairs each select's name with the first option marked selected after it.
            foreach (Match select in Regex.Matches(page, "<select name=\"([^\"]*)\"[\\s\\S]*?selected=\"selected\" value=\"([^\"]*)\""))
                fields[select.Groups[1].Value] = select.Groups[2].Value;
            foreach (var change in changes ?? new Dictionary<string, string>())
                fields[change.Key] = change.Value;
            // Only the pressed button is posted, as a browser does.
            fields[button] = "submit";
            var form = new MultipartFormDataContent();
            // Fields whose value is null, set through changes, are omitted, so a checkbox mapped
            // to null ends up unchecked.
            foreach (var field in fields)
                if (field.Value != null)
                    form.Add(new StringContent(field.Value), field.Key);
            if (fileName != null)
                form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n")), "fileUploader", fileName);
            return Send(path, Browser, form);
        }

        public static string Text(this HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        public static string Attribute(string element, string name)
        {
            // Requiring whitespace before the name keeps a longer attribute from matching; asking
            // for url will not hit data-url.
            var match = Regex.Match(element, "\\s" + name + "=\"([^\"]*)\"");
            // The value is HTML-decoded, so &amp; in the page becomes &; a missing attribute gives
            // null.
            return match.Success ? WebUtility.HtmlDecode(match.Groups[1].Value) : null;
        }
    }
}
