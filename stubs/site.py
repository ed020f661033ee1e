# Stand-in for the car-listing site: serves /lst (list pages) and /ad/{id} (ad pages) from site.csv
# beside it, on 127.0.0.1 at the port in the first argument (0: a free one), printing the port first.
import csv, html, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse

ROWS = list(csv.DictReader(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "site.csv"))))
PAGE_SIZE = 3


class Site(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query).items()}
        if url.path == "/lst":
            rows = [r for r in ROWS if q.get("q", "").lower() in r["title"].lower() and q.get("cat", "") in ("", r["category"])]
            page = int(q.get("page", "1"))
            body = "".join('<a href="/ad/%s">%s</a>\n' % (r["id"], html.escape(r["title"])) for r in rows[(page - 1) * PAGE_SIZE:page * PAGE_SIZE])
        else:
            r = next((r for r in ROWS if "/ad/" + r["id"] == url.path), None)
            if not r:
                return self.send_error(404)
            body = '<h1>%s</h1><p class="seller">%s</p>' % (html.escape(r["title"]), html.escape(r["seller"]))
            if r["phone"]:
                body += '<a href="tel:%s">%s</a>' % (r["phone"], r["phone"])
        data = body.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


server = HTTPServer(("127.0.0.1", int(sys.argv[1])), Site)
print(server.server_port, flush=True)
server.serve_forever()
