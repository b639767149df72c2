#!/usr/bin/env python3
"""Stand-in for the Priletra.Webservice SDK REST API that Priletra.sdk.DataAccess (part 025)
calls. Tests only.

Serves JSON on 127.0.0.1 and holds its state in memory. Databases, users, tenants, orders,
participants and resources are read at start from a JSON file (--data); text block categories,
text blocks and resource bookings are created, read and removed through the API.
Errors: wrong activation -> 403, missing/unknown token -> 401, unknown route or entry -> 404,
refused login -> 200 with OK false and ErrorCode UserNotFound / InvalidPassword / LoginNotAllowed.
Answers are gzip- or deflate-compressed when the client asks for it.

  python3 sdk_service.py --port 8080 --data seed.json
"""
import argparse
import datetime
import gzip
import json
import re
import secrets
import threading
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs


class HttpError(Exception):
    def __init__(self, status):
        self.status = status


def ok(result=None):
    answer = {"OK": True, "ErrorCode": "None", "ErrorInfo": [], "ServerTimestamp": now()}
    if result is not None:
        answer["Result"] = result
    return answer


def failed(code, info):
    return {"OK": False, "ErrorCode": code, "ErrorInfo": [info], "ServerTimestamp": now()}


def many(items):
    items = list(items)
    return {"Collection": items, "ServerCount": len(items),
            "ResponseModel": {"OK": True, "ErrorCode": "None", "ErrorInfo": [], "ServerTimestamp": now()}}


def now():
    return datetime.datetime.now().isoformat()


def public(entry):
    """An entry without the stand-in's own bookkeeping keys (those start with '_')."""
    return {k: v for k, v in entry.items() if not k.startswith("_")}


def parse_time(text):
    return datetime.datetime.fromisoformat(text[:19]) if text else None


class Service:
    def __init__(self, data):
        self.activation = data["activation"]
        self.databases = {db["ID"]: db for db in data["databases"]}
        self.tokens = {}
        self.next_id = 1000
        self.lock = threading.Lock()
        for db in self.databases.values():
            for mandant in db.get("_mandanten", []):
                mandant.setdefault("_kategorien", [])
                mandant.setdefault("_textbausteine", [])
                for ressource in mandant.get("_ressourcen", []):
                    ressource.setdefault("_zuweisungen", [])

    def new_id(self):
        self.next_id += 1
        return self.next_id

    # --- routing -------------------------------------------------------------------------
    def handle(self, method, path, query, body, token):
        path = re.sub("/+", "/", path).rstrip("/")
        if path == "/sdk/GetDatenbanken" and method == "GET":
            return self.get_databases(query)
        m = re.fullmatch(r"/sdk/DB/(\d+)(/.*)", path)
        if not m:
            raise HttpError(404)
        db = self.databases.get(int(m.group(1)))
        if db is None:
            raise HttpError(404)
        rest = m.group(2)
        if rest == "/Login" and method == "POST":
            return self.login(db, body)
        if self.tokens.get(token) != db["ID"]:
            raise HttpError(401)
        if rest == "/GetMandanten":
            return many(public(x) for x in db["_mandanten"])
        if rest == "/GetTeilnehmer":
            return self.participants(db, body)
        m = re.fullmatch(r"/Mandant/(\d+)(/.*)", rest)
        mandant = m and next((x for x in db["_mandanten"] if x["ID"] == int(m.group(1))), None)
        if mandant is None:
            raise HttpError(404)
        rest = m.group(2)
        routes = {
            "/GetAuftraege": self.orders,
            "/Qualliterm/TextBausteinKategorien": self.categories,
            "/Qualliterm/AddTextBausteinKategorie": self.add_category,
            "/Qualliterm/TextBauSteine": self.text_blocks,
            "/Qualliterm/AddTextBauStein": self.add_text_block,
            "/Qualliterm/RemoveTextBauStein": self.remove_text_block,
            "/GetRessources": self.resources,
            "/GetZuweisungen": self.tenant_bookings,
        }
        if rest in routes:
            return routes[rest](mandant, body if method == "POST" else query)
        m = re.fullmatch(r"/Ressource/(\d+)(/.*)", rest)
        ressource = m and next((x for x in mandant["_ressourcen"] if x["ID"] == int(m.group(1))), None)
        if ressource is None:
            raise HttpError(404)
        rest = m.group(2)
        if rest == "/AddZuweisung":
            return self.add_booking(ressource, body)
        if rest == "/GetZuweisungen":
            return self.bookings(ressource, body)
        m = re.fullmatch(r"/RessourceZuweisung/(\d+)/Delete", rest)
        if m:
            return self.remove_booking(ressource, int(m.group(1)))
        raise HttpError(404)

    # --- databases and login -------------------------------------------------------------
    def get_databases(self, query):
        if (query.get("AktivierungsNo", [""])[0], query.get("AktivierungsSec", [""])[0]) != \
                (self.activation["no"], self.activation["secret"]):
            raise HttpError(403)
        names = query.get("DBnames")
        dbs = [public(db) for db in self.databases.values() if not names or db["DbName"] in names]
        return many(dbs)

    def login(self, db, body):
        user = next((u for u in db["_users"] if u["Username"] == body.get("Username")), None)
        if user is None:
            return failed("UserNotFound", "Benutzer unbekannt")
        if user["Password"] != body.get("Password"):
            return failed("InvalidPassword", "Kennwort falsch")
        if not user.get("LoginAllowed", True):
            return failed("LoginNotAllowed", "Anmeldung nicht gestattet")
        token = secrets.token_hex(16)
        self.tokens[token] = db["ID"]
        return ok({"Token": token, "Timeout": "01:00:00"})

    # --- tenants, orders, participants --------------------------------------------------------
    def orders(self, mandant, body):
        text = (body.get("Bezeichnung") or "").lower()
        return many(public(x) for x in mandant["_auftraege"] if text in (x.get("Anzeigename") or "").lower())

    def participants(self, db, body):
        mandanten = body.get("MandantenIDs") or [x["ID"] for x in db["_mandanten"]]
        auftraege = body.get("AuftragsIDs")
        result = []
        for mandant in db["_mandanten"]:
            if mandant["ID"] not in mandanten:
                continue
            for tn in mandant.get("_teilnehmer", []):
                if auftraege and not set(auftraege) & set(tn.get("_auftraege", [])):
                    continue
                result.append(dict(public(tn), MandantID=mandant["ID"]))
        return many(result)

    # --- text blocks ---------------------------------------------------------------------------
    def categories(self, mandant, query):
        ids = [int(i) for i in query.get("IDs", [])]
        return many(x for x in mandant["_kategorien"] if not ids or x["ID"] in ids)

    def add_category(self, mandant, body):
        if not body.get("Name"):
            return failed("ArgumentMissing", "Name muss gesetzt sein")
        entry = dict(body, ID=self.new_id(), MandantID=mandant["ID"])
        mandant["_kategorien"].append(entry)
        return ok(entry)

    def text_blocks(self, mandant, body):
        ids = body.get("IDs")
        kategorien = body.get("KategorieIDs")
        text = (body.get("ContainsText") or "").lower()
        return many(x for x in mandant["_textbausteine"]
                    if (not ids or x["ID"] in ids)
                    and (not kategorien or set(kategorien) & set(x.get("KategorieID") or []))
                    and text in (x.get("Text") or "").lower())

    def add_text_block(self, mandant, body):
        if not body.get("Titel") or not body.get("Text"):
            return failed("ArgumentMissing", "Titel und Text muessen gesetzt sein")
        known = {x["ID"] for x in mandant["_kategorien"]}
        if not set(body.get("KategorieID") or []) <= known:
            return failed("NoSuchEntry", "Kategorie unbekannt")
        entry = dict(body, ID=self.new_id())
        mandant["_textbausteine"].append(entry)
        return ok(entry)

    def remove_text_block(self, mandant, body):
        entry = next((x for x in mandant["_textbausteine"] if x["ID"] == body.get("ID")), None)
        if entry is None:
            return failed("NoSuchEntry", "Textbaustein unbekannt")
        mandant["_textbausteine"].remove(entry)
        return ok()

    # --- resources and bookings --------------------------------------------------------------
    def resources(self, mandant, body):
        ids = body.get("IDs")
        name = body.get("RessourcenBezeichnung")
        return many(public(x) for x in mandant["_ressourcen"]
                    if (not ids or x["ID"] in ids) and (not name or x.get("Bezeichnung") == name))

    def add_booking(self, ressource, body):
        zeitraum = body.get("Zeitraum") or {}
        von, bis = parse_time(zeitraum.get("Von")), parse_time(zeitraum.get("Bis"))
        if von is None or bis is None or bis <= von:
            return failed("ArgumentMissing", "Zeitraum muss gesetzt sein")
        entry = dict(body, ID=self.new_id(), RessourceID=ressource["ID"], LastChanged=now())
        ressource["_zuweisungen"].append(entry)
        return ok(entry)

    def bookings(self, ressource, body):
        status = body.get("Status")
        return many(x for x in ressource["_zuweisungen"] if not status or x.get("Status") in status)

    def tenant_bookings(self, mandant, body):
        ids = body.get("IDs")
        return many(x for r in mandant["_ressourcen"] for x in r["_zuweisungen"] if not ids or x["ID"] in ids)

    def remove_booking(self, ressource, zid):
        entry = next((x for x in ressource["_zuweisungen"] if x["ID"] == zid), None)
        if entry is None:
            return failed("NoSuchEntry", "Zuweisung unbekannt")
        ressource["_zuweisungen"].remove(entry)
        return ok()


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, required=True)
    parser.add_argument("--data", required=True)
    args = parser.parse_args()
    with open(args.data, encoding="utf-8") as f:
        service = Service(json.load(f))

    class Handler(BaseHTTPRequestHandler):
        def answer(self, method):
            url = urlsplit(self.path)
            length = int(self.headers.get("Content-Length") or 0)
            body = json.loads(self.rfile.read(length) or b"{}") if length else {}
            auth = self.headers.get("Authorization", "")
            token = auth[len("Priletra "):] if auth.startswith("Priletra ") else None
            try:
                with service.lock:
                    result = service.handle(method, url.path, parse_qs(url.query), body, token)
            except HttpError as e:
                self.send_response(e.status)
                self.send_header("Content-Length", "0")
                self.end_headers()
                return
            data = json.dumps(result).encode("utf-8")
            accepted = self.headers.get("Accept-Encoding", "")
            self.send_response(200)
            if "gzip" in accepted:
                data = gzip.compress(data)
                self.send_header("Content-Encoding", "gzip")
            elif "deflate" in accepted:
                data = zlib.compress(data)[2:-4]
                self.send_header("Content-Encoding", "deflate")
            self.send_header("Content-Type", "application/json; charset=utf-8")
            self.send_header("Content-Length", str(len(data)))
            self.end_headers()
            self.wfile.write(data)

        def do_GET(self):
            self.answer("GET")

        def do_POST(self):
            self.answer("POST")

        def log_message(self, *a):
            pass

    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
