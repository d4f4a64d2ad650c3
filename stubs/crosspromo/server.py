# Stand-in for the cross-promotion server: answers cross.getApps from apps.json and serves the blank
# placeholder icons beside it, on loopback. Usage: python3 stubs/crosspromo/server.py PORT
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

here = os.path.dirname(os.path.abspath(__file__))


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers['Content-Length'])).decode())
        apps = [dict(a, icon='http://127.0.0.1:%s/%s' % (sys.argv[1], a['icon']))
                for a in json.load(open(os.path.join(here, 'apps.json')))
                if a['platform'] == form['platform'][0] and a['id'] != form['id'][0]]
        self.reply(json.dumps({'data': {'apps': apps}}).encode())

    def do_GET(self):
        self.reply(open(os.path.join(here, os.path.basename(self.path)), 'rb').read())

    def reply(self, body):
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
