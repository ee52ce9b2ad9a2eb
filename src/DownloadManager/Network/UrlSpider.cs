using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DordeNia.Core.Runtime;

namespace DordeNia.DownloadManager.Network
{
    public sealed class UrlSpider
    {
        private static readonly Regex Link = new Regex("(?:href|src)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);

        private readonly string[] exclude;

        public UrlSpider(string[] exclude)
        {
            this.exclude = exclude;
        }

        /// <summary>A Like pattern the links must match; empty: all.</summary>
        public string Mask { get; set; }

        /// <summary>The absolute http(s) links of the page's href and src attributes, each once.</summary>
        public IEnumerable<Uri> Parse(Uri page, string html)
        {
            List<Uri> links = new List<Uri>();
            foreach (Match match in Link.Matches(html))
            {
                string value = System.Web.HttpUtility.HtmlDecode(match.Groups[1].Value + match.Groups[2].Value + match.Groups[3].Value);
                Uri uri;
                if (Uri.TryCreate(page, value, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                    && (string.IsNullOrEmpty(this.Mask) || uri.ToString().Like(this.Mask))
                    && !this.exclude.Contains(uri.ToString()) && !links.Contains(uri))
                    links.Add(uri);
            }

            return links;
        }
    }
}
