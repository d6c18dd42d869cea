#!/usr/bin/env bash
# Builds the plug-in and the stand-ins, starts the registration service stand-in on 127.0.0.1
# and runs the CAD host stand-in with the plug-in on the current X display.
# Usage: bash start.sh [drawing.dwg]
set -euo pipefail
cd "$(dirname "$0")"
for p in ValdaRex stubs/ZwCadHost stubs/Updater stubs/RegService; do
  dotnet build -nologo -v q "$p" >/dev/null
done
# The plug-in's service name points at this machine (a setting outside the code).
grep -q "www.survey-api.example" /etc/hosts || echo "127.0.0.1 www.survey-api.example" >> /etc/hosts
mono bin/RegService.exe "http://www.survey-api.example:8718/" >/dev/null 2>&1 &
trap 'kill $! 2>/dev/null || true' EXIT
mono bin/ZwCadHost.exe bin/ValdaRex.dll "$@"
