#!/usr/bin/env bash
# Builds the solution and runs every test under Mono; the last line reads "N passed, N failed".
set -u
cd "$(dirname "$0")"

missing=""
command -v mono >/dev/null 2>&1 || missing="$missing mono-complete"
command -v xvfb-run >/dev/null 2>&1 || missing="$missing xvfb"
command -v gcc >/dev/null 2>&1 || missing="$missing gcc"
if [ -n "$missing" ]; then
  sudo=""
  [ "$(id -u)" -ne 0 ] && sudo="sudo"
  $sudo apt-get update -q && $sudo apt-get install -y -q $missing || { echo "0 passed, 1 failed"; exit 1; }
fi

if ! dotnet build Console.sln -c Release -nologo -v q -clp:ErrorsOnly; then
  echo "0 passed, 1 failed"
  exit 1
fi

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
xvfb-run -a mono "$runner" tests/bin/Release/net48/Tests.dll -noshadow -xml tests/bin/results.xml
summary=$(python3 - tests/bin/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find("assembly")
    print(int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", "0")))
except Exception:
    print(0, 1)
PY
)
set -- $summary
echo "$1 passed, $2 failed"
[ "$2" -eq 0 ] && [ "$1" -gt 0 ]
