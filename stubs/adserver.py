# Replacement for the cross-promotion ads server (http://ads.example/ads.php), which can't be had
# here. A POST of package and platform gets the first game in games.json for that platform whose
# package is another, or the posted package itself when there is none, with links to blank PNG
# banners that it serves itself, one size a slot. The game reaches it through http_proxy.
# Start: python3 stubs/adserver.py PORT (0 takes a free port); it prints the port it listens on.
import json, struct, sys, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from pathlib import Path
from urllib.parse import parse_qs, urlsplit

GAMES = json.loads((Path(__file__).parent / "games.json").read_text())
SIZES = {"mainMenuAdLink": (512, 256), "subMenuHorozontalAdLink": (600, 100), "subMenuVerticalAdLink": (100, 600),
         "popUpMenuAdLink": (400, 400), "quitMenuAdLink": (300, 150)}


def png(width, height):
    def chunk(kind, data):
        return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))
    rows = (b"\0" + b"\xff" * width) * height
    header = struct.pack(">IIBBBBB", width, height, 8, 0, 0, 0, 0)
    return b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", header) + chunk(b"IDAT", zlib.compress(rows)) + chunk(b"IEND", b"")


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        form = parse_qs(self.rfile.read(int(self.headers.get("Content-Length", 0))).decode())
        package, platform = form.get("package", [""])[0], form.get("platform", [""])[0]
        other = next((g["packageName"] for g in GAMES if g["platform"] == platform and g["packageName"] != package), package)
        links = {slot: f"http://{self.headers['Host']}/banners/{slot}.png" for slot in SIZES}
        self.reply("application/json", json.dumps({"packageName": other, **links}).encode())

    def do_GET(self):
        slot = urlsplit(self.path).path.rsplit("/", 1)[-1].removesuffix(".png")
        if slot in SIZES:
            self.reply("image/png", png(*SIZES[slot]))
        else:
            self.send_error(404)

    def reply(self, kind, body):
        self.send_response(200)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print(server.server_address[1], flush=True)
server.serve_forever()
