/*
 * Download adapter that finds a video's media address inside the HTML of the page being
 * downloaded. While no media URL can be built, Analyze reads the HTTP response body and
 * ParseProperties loads the flashvars key/value pairs into Properties. VideoUrl then builds and
 * caches the media link from the mediaURL, gdaKey and sessionID entries, after which DownloadUrl
 * switches from the page URL to that link and DiscoveryMethod from GET to HEAD. Initialize must
 * run first, since VideoName and DownloadUrl read Process. The adapter asks for a restart and a
 * single connection.
 */
namespace DordeNia.DownloadManager.Network.Adapters {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    
    using DordeNia.DownloadManager.Network.ObjectModel;
    using DordeNia.DownloadManager.Network.Protocols.Http;
    
    public sealed class MetacafeAdapter : IDownloadAdapter {
        private const String VAR_URL = "mediaURL";
        private const String VAR_SESSID = "sessionID";
        private const String VAR_GDA = "gdaKey";
        /// <summary>
        /// Media path, then gdaKey, then sessionID: path P, key K and session S give
        /// P?__gda__=K&amp;aksessionid=S.
        /// </summary>
        private const String QRY_FORMAT = "{0}?__gda__={1}&aksessionid={2}";

        private Uri _videoUrl;
        private String _videoName;

        public MetacafeAdapter() {
            Properties = new Dictionary<String, String>();
        }

        #region IDownloadAdapter Members

        public void Initialize(IDownloadProcess process) {
            Process = process;
        }

        public AdapterResult Analyze(IConnectionInformation information, IDownloadResponse response) {
            // The body is parsed only while no media link can be built, so a later Analyze call
            // skips straight to setting the file name.
            if(VideoUrl == null) {
                HttpDownloadResponse resp = (HttpDownloadResponse) response;

                using(StreamReader reader = new StreamReader(resp.Response.GetResponseStream())) {
                    ParseProperties(reader.ReadToEnd());
                }
            }

            // FileName receives VideoName, which is null when the page path has no second segment.
            HttpHeaders headers = (HttpHeaders) information;

            headers.FileName = VideoName;
            
            return AdapterResult.Default;
        }

        public AdapterResult Negotiate(IDownloadRequest request) {
            return AdapterResult.Default;
        }

        #endregion

        #region Private Methods

        private void ParseProperties(String source) {
            const String MATCH = "flashvars";

            // Keeps the text after the first "flashvars"; if it is absent, IndexOf gives -1, so
            // the cut starts at character 8 (-1 + 9).
            String vars = source.Substring(source.IndexOf(MATCH) + MATCH.Length);
            Int32 endpos = vars.IndexOf(">");

            vars = vars.Substring(0, endpos);

            // Strips leading and trailing '=', '&' and quote characters, so ="a=1&b=2" becomes
            // a=1&b=2, then URL-decodes before splitting.
            String decoded = HttpUtility.UrlDecode(vars.Trim(new Char[] { '=', '&', '"' }));

            String[] parts = decoded.Split(new Char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            for(Int32 i = 0; i < parts.Length; i++) {
                String part = parts[i], key;
                // A part like a=b=c splits into three pieces and only a and b are used; a part
                // without '=' gives one piece and is skipped.
                String[] values = part.Split(new Char[] { '=' });

                key = null;

                if(values.Length > 1) {
                    // The first occurrence of a key wins; later duplicates are ignored.
                    if(!Properties.ContainsKey(key = values[0].Trim(new char[] { ' ' }))) {
                        Properties.Add(key, values[1].Trim(new Char[] { ' ' }));
                    }
                }
            }
        }
        #endregion

        #region IDownloadAdapter Members


        /// <summary>
        /// Gets a value indicating whether this <see cref="MetacafeAdapter"/> requires the download to restart.
        /// </summary>
        /// <value><c>true</c> if required to restart; otherwise, <c>false</c>.</value>
        public Boolean RequiresRestart {
            get { return true; }
        }

        #endregion

        #region IDownloadAdapter Members


        public Uri DiscoveryUrl {
            get { return this.DownloadUrl; }
        }

        public Uri DownloadUrl {
            // Uses the page URL from the process until the media link can be built.
            get { return this.VideoUrl ?? this.Process.Properties.Url; }
        }

        #endregion

        #region Helper Properties

        internal Uri VideoUrl {
            get {
                if(_videoUrl != null)
                    return _videoUrl;

                // Builds the link only once mediaURL was parsed; a missing gdaKey or sessionID
                // stays null, which String.Format writes as empty text.
                if(_videoUrl == null &&
                    Properties.Count > 0 &&
                    Properties.ContainsKey(VAR_URL)) {

                    String video = Properties[VAR_URL];
                    String gda;
                    String sessid;

                    Properties.TryGetValue(VAR_GDA, out gda);
                    Properties.TryGetValue(VAR_SESSID, out sessid);

                    _videoUrl = new Uri(String.Format(QRY_FORMAT, video, gda, sessid));
                }

                return _videoUrl;
            }
        }

        internal String VideoName {
            get {
                if(_videoName == null) {
                    // For the path /watch/123/clip/ the trim gives watch/123/clip, the last '/' is
                    // at index 9 and the name becomes clip.flv; a one-segment path gives -1, so
                    // the name stays null and is recomputed on the next read.
                    String path = Process.Properties.Url.LocalPath;

                    path = path.Trim(new Char[] { '/' });

                    int index = path.LastIndexOf('/');
                    String name = null;

                    if(index > 0) {
                        if((name = path.Substring(index + 1)).Length > 0) {
                            _videoName = name + ".flv";
                        }
                    }
                }

                return _videoName;
            }
        }

        internal Dictionary<String, String> Properties { get; private set; }

        #endregion


        public String DiscoveryMethod {
            // GET fetches the page for parsing; once the media link exists, HEAD is used instead.
            get { return this.VideoUrl == null ? "GET" : "HEAD"; }
        }

        public Int32? MaximumConnections {
            get { return 1; }
        }

        public IDownloadProcess Process { get; private set; }
    }
}
