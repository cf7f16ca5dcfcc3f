#!/usr/bin/env bash
# Starts the stand-in server (stubs/Server) on free ports, then the console signed in to it; the
# server stops when the console exits. LOGIN and PASSWORD override the data's console login.
set -u
cd "$(dirname "$0")"
console=002_FileTransfer/bin/Release/net48/FileTransfer.exe
server=stubs/Server/bin/Release/net48/Server.exe
if [ ! -f "$console" ] || [ ! -f "$server" ]; then
  dotnet build Console.sln -c Release -nologo -v q -clp:ErrorsOnly || exit 1
fi

# One block of free ports: API, router, VNC, then room for a port per station's agent.
read -r api router vnc agent < <(python3 - <<'PY'
import socket
def free(n):
    while True:
        s = socket.socket(); s.bind(("127.0.0.1", 0)); base = s.getsockname()[1]; s.close()
        try:
            for p in range(base, base + n):
                t = socket.socket(); t.bind(("127.0.0.1", p)); t.close()
            return base
        except OSError:
            pass
base = free(35)
print(base, base + 1, base + 2, base + 3)
PY
)

run=$(mktemp -d)
mkdir "$run/files"
cp README.md "$run/files/"
mkfifo "$run/server.in"
exec 3<>"$run/server.in"
mono "$server" --data stubs/Server/data.json --api "$api" --router "$router" --agent "$agent" \
  --vnc "$vnc" --files "$run/files" <"$run/server.in" >"$run/server.log" 2>&1 &
server_pid=$!
trap 'kill $server_pid 2>/dev/null; exec 3>&-; rm -rf "$run"' EXIT
trap 'exit 1' INT TERM
until grep -q ready "$run/server.log" 2>/dev/null; do
  kill -0 $server_pid 2>/dev/null || { cat "$run/server.log"; exit 1; }
  sleep 0.2
done
echo "server: $run/server.log; router events: echo 'status s-03 online' > $run/server.in"

# The remote-desktop window's viewers connect to the server's VNC port: the console's ini file
# (next to FileTransfer.exe, "#263") gets it under the window's section; other keys stay.
python3 - "$(dirname "$console")/#263" "$vnc" <<'PY'
import configparser, sys
ini = configparser.ConfigParser(interpolation=None)
ini.optionxform = str
ini.read(sys.argv[1], encoding="utf-8")
if not ini.has_section("MainWindow"):
    ini.add_section("MainWindow")
ini["MainWindow"]["VncPort"] = sys.argv[2]
with open(sys.argv[1], "w", encoding="utf-8") as f:
    ini.write(f, space_around_delimiters=False)
PY

display=""
[ -z "${DISPLAY:-}" ] && display="xvfb-run -a"
$display mono "$console" --apiUrl "http://127.0.0.1:$api/api/" --routerendpoint "tcp://127.0.0.1:$router" \
  --login "${LOGIN:-admin@example.com}" --password "${PASSWORD:-admin123}"
# A server script's restart flag starts the console again: the server stays while one runs.
while pgrep -f "FileTransfer.exe --apiUrl http://127.0.0.1:$api/" >/dev/null; do sleep 1; done
