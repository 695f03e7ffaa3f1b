#!/usr/bin/env python3
"""Stand-in for the IP look-up web service, for the project's tests and example only.

Answers every GET with three lines: the caller's address as this server sees it, then that address's
location and ISP from ipchaxun.tsv beside this file ("未知" for an address it does not list).
Usage: ipchaxun.py ADDRESS PORT
"""
import http.server
import os
import sys

table = {}
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "ipchaxun.tsv"), encoding="utf-8") as rows:
    for row in rows:
        fields = row.rstrip("\n").split("\t")
        table[fields[0]] = fields[1:3]


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        address = self.client_address[0]
        body = "\n".join([address] + table.get(address, ["未知", "未知"])).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.HTTPServer((sys.argv[1], int(sys.argv[2])), Handler).serve_forever()
