#!/usr/bin/env python3
"""Stand-in for the program's update servers: an HTTPS server on 127.0.0.1 that answers every
request made through TLS with the text of a version file (`version;http://url`), read anew each
time, and refuses a plain one. The program reaches it through http_proxy: a CONNECT to any host is
answered here with TLS and the certificate given, so its update addresses stay as they are. Prints
its port.
Arguments: the version file, the certificate and its key."""
import http.server
import ssl
import sys

version_file, certificate, key = sys.argv[1:4]
context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
context.load_cert_chain(certificate, key)


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        self.connection = context.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile("rb")
        self.wfile = self.connection.makefile("wb")

    def do_GET(self):
        if not isinstance(self.connection, ssl.SSLSocket):
            self.send_error(403, "Only HTTPS is served")
            return
        with open(version_file, "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *args):
        pass


server = http.server.ThreadingHTTPServer(("127.0.0.1", 0), Handler)
print(server.server_port, flush=True)
server.serve_forever()
