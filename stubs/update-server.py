#!/usr/bin/env python3
"""Stand-in for the program's update servers: an HTTP server on 127.0.0.1 that answers every
request with the text of a version file (`version;http://url`), read anew each time. The program
reaches it through http_proxy, so its update addresses stay as they are. Prints its port."""
import http.server
import sys

version_file = sys.argv[1]


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        with open(version_file, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


server = http.server.HTTPServer(("127.0.0.1", 0), Handler)
print(server.server_port, flush=True)
server.serve_forever()
