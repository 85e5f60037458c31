#!/usr/bin/env python3
"""Stand-in for the tray program's update and report server, which cannot be had here.

usage: update_server.py PORT RELEASE_FILE
GET /update answers the release file as it is (a JSON array whose first element holds
main_version, second_version, version_data, updata_content and download_address);
POST /report prints each report it takes on one line.
"""
import http.server
import sys


class Handler(http.server.BaseHTTPRequestHandler):
    def answer(self, body):
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        if self.path != "/update":
            return self.send_error(404)
        with open(sys.argv[2], "rb") as release:
            self.answer(release.read())

    def do_POST(self):
        if self.path != "/report":
            return self.send_error(404)
        report = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        print("report: " + " ".join(report.splitlines()), flush=True)
        self.answer(b"")

    def log_message(self, *args):
        pass


http.server.ThreadingHTTPServer(("localhost", int(sys.argv[1])), Handler).serve_forever()
