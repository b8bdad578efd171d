#!/usr/bin/env bash
# Starts the game: the time server stand-in on this machine, then the host, which reads typed
# commands from standard input. Saves go to $UNITY_PERSISTENT_DATA_PATH (default ./save).
set -euo pipefail
cd "$(dirname "$0")"
port=${TIME_PORT:-8123}
dotnet build host/Host.csproj -v q -nologo >/dev/null
dotnet build stubs/TimeServer/TimeServer.csproj -v q -nologo >/dev/null
dotnet stubs/TimeServer/bin/Debug/net10.0/TimeServer.dll --port "$port" --offset-days "${TIME_OFFSET_DAYS:-0}" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export UNITY_WEB_REDIRECT="http://127.0.0.1:$port"
export UNITY_PERSISTENT_DATA_PATH="${UNITY_PERSISTENT_DATA_PATH:-$PWD/save}"
mkdir -p "$UNITY_PERSISTENT_DATA_PATH"
sleep 1
dotnet host/bin/Debug/net10.0/Host.dll
