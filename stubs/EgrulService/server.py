# Заглушка внешнего сервиса ЕГРЮЛ: HTTP-сервер 127.0.0.1:<порт>, ищет организацию по ИНН или ОГРН (searchCode) в egrul.json.
import json, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs

DATA = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'egrul.json'), encoding='utf-8'))['organizations']


class Egrul(BaseHTTPRequestHandler):
    def do_GET(self):
        code = parse_qs(urlparse(self.path).query).get('searchCode', [''])[0]
        org = next((o for o in DATA if code in (o['Inn'], o['Ogrn'])), None)
        self.send_response(200 if org else 404)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.end_headers()
        self.wfile.write(json.dumps(org or {'Error': 'Организация %s не найдена в ЕГРЮЛ' % code}, ensure_ascii=False).encode('utf-8'))


HTTPServer(('127.0.0.1', int(sys.argv[1])), Egrul).serve_forever()
