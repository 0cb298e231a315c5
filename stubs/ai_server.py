#!/usr/bin/env python3
# Stand-in for the AI diagnosis server, which can't be had here. Listens on 127.0.0.1 at the port
# given on the command line and answers each POST with a JSON object computed from what it
# received: the body's byte count and the body itself.
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        reply = json.dumps({"bytes": len(body), "body": body.decode("utf-8", "replace")}).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json;charset=UTF-8")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
