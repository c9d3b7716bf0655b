#!/usr/bin/env python3
"""Stand-in for the products' web site (http://www.apps.example/softwares/<product>/), which these
machines cannot reach. OnlineVersionChecker (Velvotec.Libraries.UI/src/Services/
OnlineVersionChecker.cs) asks it for "<site URL>version.txt", a plain text file holding the newest
version ("1.2.0"). This server answers that request with the version given as its first argument.
It is reached as an HTTP proxy: start the program with http_proxy=http://127.0.0.1:<port>, which
Mono's default web proxy honours, so the URL in the code stays as it is.

    python3 stubs/versionsite/versionsite.py VERSION [PORT]    (PORT defaults to 8765)
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class VersionHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        # Through a proxy the request line holds the whole URL; only its path counts.
        if not self.path.split("?")[0].endswith("/version.txt"):
            self.send_error(404)
            return
        body = (sys.argv[1] + "\n").encode("ascii")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    port = int(sys.argv[2]) if len(sys.argv) > 2 else 8765
    HTTPServer(("127.0.0.1", port), VersionHandler).serve_forever()
