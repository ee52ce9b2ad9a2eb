#!/usr/bin/env python3
"""A stand-in for the video site that MetacafeAdapter downloads from, not the real site.

It answers on 127.0.0.1 as the proxy of ProxyOptions Custom, so no request reaches the real site:
/watch/<id>/<name>/ gives a page whose flashvars carry mediaURL (its own /media/ URL), gdaKey and
sessionID; /media/<id>.flv gives the media only for the gdaKey and sessionID issued for that id;
other paths are files from the folder given.
Start: python3 stubs/metacafe_standin.py [port, default 8080] [folder, default .]
"""
import http.server
import os
import secrets
import sys
import urllib.parse

issued = {}


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        parts = [p for p in url.path.split("/") if p]
        if len(parts) >= 2 and parts[0] == "watch":
            issued[parts[1]] = (secrets.token_hex(8), secrets.token_hex(8))
            media = "http://%s/media/%s.flv" % (url.netloc or self.headers["Host"], parts[1])
            flashvars = urllib.parse.urlencode({"mediaURL": media, "gdaKey": issued[parts[1]][0], "sessionID": issued[parts[1]][1]})
            self.reply(200, '<html><body><embed src="/player.swf" flashvars="%s"></body></html>' % flashvars, "text/html")
        elif len(parts) == 2 and parts[0] == "media":
            query = urllib.parse.parse_qs(url.query)
            clip = parts[1].rsplit(".", 1)[0]
            if issued.get(clip) == (query.get("__gda__", [""])[0], query.get("aksessionid", [""])[0]):
                self.reply(200, "FLV media of clip %s\n" % clip, "video/x-flv")
            else:
                self.reply(403, "Forbidden", "text/plain")
        elif os.path.isfile(os.path.join(folder, *parts)):
            with open(os.path.join(folder, *parts), "rb") as f:
                self.reply(200, f.read(), "application/octet-stream")
        else:
            self.reply(404, "Not found", "text/plain")

    def reply(self, status, body, content_type):
        body = body.encode() if isinstance(body, str) else body
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
folder = sys.argv[2] if len(sys.argv) > 2 else "."
http.server.ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
