#!/usr/bin/env python3
"""Stand-in for the remote-support conference XML-RPC service (API v7) that
Raldero.RemoteSupport.Providers (part 008, FastViewerClient) calls. Tests only.

Serves on 127.0.0.1:
  POST /xmlrpcsecure  XML-RPC methods simple*Conference; conferences are held in memory.
  GET  /download/<file>.exe  the client program of a conference (a small shell script).
Answers are arrays in the order of the response models: [StatusCode, StatusMsg, ...].
A wrong licence number/password is answered with a fault (code 110).

  python3 remote_support_service.py --port 8080 --license-no NO --license-password PW
"""
import argparse
import datetime
import secrets
import threading
import uuid
from xmlrpc.server import SimpleXMLRPCServer, SimpleXMLRPCRequestHandler
from xmlrpc.client import Fault

NO_ERROR, INVALID_START, INVALID_DURATION, INVALID_SUBJECT = 0, 101, 102, 103
INVALID_PARTICIPANTS, INVALID_SESSION, INVALID_LICENSE = 105, 108, 110
STATE_PLANNED, STATE_RUNNING, STATE_ENDED, STATE_TERMINATED = 0, 1, 2, 3


class Service:
    def __init__(self, license_no, license_password, base_url):
        self.license = (license_no, license_password)
        self.base_url = base_url
        self.conferences = {}
        self.lock = threading.Lock()

    def _check_license(self, no, password):
        if (no, password) != self.license:
            raise Fault(INVALID_LICENSE, "Invalid license info")

    @staticmethod
    def _validate(password, start, duration, theme, participants):
        if not isinstance(start, datetime.datetime) and not hasattr(start, "timetuple"):
            return INVALID_START, "Invalid start time"
        if not isinstance(duration, int) or duration <= 0:
            return INVALID_DURATION, "Invalid duration"
        if not isinstance(theme, str) or not theme.strip() or len(theme) > 50:
            return INVALID_SUBJECT, "Invalid subject"
        if not isinstance(participants, int) or participants < 1:
            return INVALID_PARTICIPANTS, "Invalid number of participants"
        return NO_ERROR, ""

    def _urls(self, guid):
        conf = self.conferences[guid]
        sid = conf["session"]
        master = f"{self.base_url}/download/support_m_{sid}.exe"
        suffix = f"_{conf['password']}" if conf["password"] else ""
        participant = f"{self.base_url}/download/support_i_{sid}{suffix}.exe"
        webclient = f"{self.base_url}/web/{sid}"
        return [NO_ERROR, "", str(guid), master, participant, webclient]

    def _store(self, guid, password, start, duration, theme, participants):
        self.conferences[guid] = {
            "session": secrets.token_hex(4), "password": password, "theme": theme,
            "start": datetime.datetime.strptime(start.value, "%Y%m%dT%H:%M:%S"),
            "duration": duration, "participants": participants, "terminated": False}

    def simpleCreateConference(self, no, pw, session_id, password, start, duration, theme, type_, participants):
        self._check_license(no, pw)
        status = self._validate(password, start, duration, theme, participants)
        if status[0] != NO_ERROR:
            return list(status)
        with self.lock:
            guid = uuid.uuid4()
            self._store(guid, password, start, duration, theme, participants)
            return self._urls(guid)

    def simpleUpdateConference(self, no, pw, session_id, guid, password, start, duration, theme, type_, participants):
        self._check_license(no, pw)
        with self.lock:
            key = self._find(guid)
            if key is None:
                return [INVALID_SESSION, "Unknown conference"]
            status = self._validate(password, start, duration, theme, participants)
            if status[0] != NO_ERROR:
                return list(status)
            session = self.conferences[key]["session"]
            self._store(key, password, start, duration, theme, participants)
            self.conferences[key]["session"] = session
            return self._urls(key)

    def simpleRegenerateConference(self, no, pw, guid):
        self._check_license(no, pw)
        with self.lock:
            key = self._find(guid)
            if key is None:
                return [INVALID_SESSION, "Unknown conference"]
            self.conferences[key]["session"] = secrets.token_hex(4)
            return self._urls(key)

    def simpleDeleteConference(self, no, pw, guid):
        self._check_license(no, pw)
        with self.lock:
            key = self._find(guid)
            if key is None:
                return [INVALID_SESSION, "Unknown conference"]
            del self.conferences[key]
            return [NO_ERROR, ""]

    def simpleTerminateConference(self, no, pw, guid):
        self._check_license(no, pw)
        with self.lock:
            key = self._find(guid)
            if key is None:
                return [INVALID_SESSION, "Unknown conference"]
            self.conferences[key]["terminated"] = True
            return [NO_ERROR, ""]

    def simpleGetConferenceState(self, no, pw, guid):
        self._check_license(no, pw)
        with self.lock:
            key = self._find(guid)
            if key is None:
                return [INVALID_SESSION, "Unknown conference"]
            conf = self.conferences[key]
            now = datetime.datetime.now(datetime.timezone.utc).replace(tzinfo=None)
            end = conf["start"] + datetime.timedelta(minutes=conf["duration"])
            if conf["terminated"]:
                state = STATE_TERMINATED
            elif now < conf["start"]:
                state = STATE_PLANNED
            elif now < end:
                state = STATE_RUNNING
            else:
                state = STATE_ENDED
            return [NO_ERROR, "", state]

    def _find(self, guid):
        try:
            key = uuid.UUID(guid)
        except ValueError:
            return None
        return key if key in self.conferences else None

    def client_program(self, name):
        """The client program for a download name, or None."""
        with self.lock:
            for guid, conf in self.conferences.items():
                if name.startswith(f"support_m_{conf['session']}") or name.startswith(f"support_i_{conf['session']}"):
                    role = "master" if "_m_" in name else "participant"
                    return (f"#!/bin/sh\necho \"{role} {conf['session']} {conf['theme']}\"\n").encode()
        return None


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, required=True)
    parser.add_argument("--license-no", required=True)
    parser.add_argument("--license-password", required=True)
    args = parser.parse_args()
    service = Service(args.license_no, args.license_password, f"http://127.0.0.1:{args.port}")

    class Handler(SimpleXMLRPCRequestHandler):
        rpc_paths = ("/xmlrpcsecure",)

        def do_GET(self):
            name = self.path.rsplit("/", 1)[-1]
            body = service.client_program(name) if self.path.startswith("/download/") else None
            if body is None:
                self.send_error(404)
                return
            self.send_response(200)
            self.send_header("Content-Type", "application/octet-stream")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

        def log_message(self, *a):
            pass

    server = SimpleXMLRPCServer(("127.0.0.1", args.port), requestHandler=Handler, logRequests=False)
    server.register_instance(service)
    server.serve_forever()


if __name__ == "__main__":
    main()
