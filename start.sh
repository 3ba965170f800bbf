#!/usr/bin/env bash
# Builds the updater, serves the sample release in stubs/server as the update server and starts the window.
# ./start.sh                       file update
# ./start.sh <installerUrl> <size> installer download, e.g. ./start.sh http://127.0.0.1:8765/setup.exe 4KB
set -e
cd "$(dirname "$0")"
dotnet build src/update.csproj
python3 -m http.server 8765 --bind 127.0.0.1 --directory stubs/server &
server=$!
trap 'kill $server' EXIT
sleep 1
MONO_IOMAP=all mono src/bin/Debug/net48/update.exe "$@"
