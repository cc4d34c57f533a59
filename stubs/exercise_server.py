#!/usr/bin/env python3
"""代替品（stand-in）：代替運動伺服器，只在本機 127.0.0.1 聽 POST /ews_spoon/application。

method=addExercise 並帶 userId 與 token 時，把收到的成績印出並加到 exercises.log，回答 {"status": true}；
否則回答 {"status": false}。用法：python3 stubs/exercise_server.py [埠，預設 8410]
"""
import json, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        form = {k: v[0] for k, v in parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")).items()}
        ok = self.path == "/ews_spoon/application" and form.get("method") == "addExercise" and bool(form.get("userId")) and bool(form.get("token"))
        if ok:
            line = json.dumps(form, ensure_ascii=False)
            print(line, flush=True)
            with open("exercises.log", "a", encoding="utf-8") as log:
                log.write(line + "\n")
        body = json.dumps({"status": ok}).encode()
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8410), Handler).serve_forever()
