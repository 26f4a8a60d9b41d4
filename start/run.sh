#!/usr/bin/env bash
# Starts the stand-in web API server (stubs/ApiServer) and the app's console program against it,
# with a fresh data folder, so each run starts like a first start on a new phone.
# Arguments go to the program, e.g.:  start/run.sh --script start/scripts/login.txt
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build stubs/ApiServer/ApiServer.csproj -v q -nologo -clp:'ErrorsOnly;NoSummary'
dotnet build start/Start.csproj -v q -nologo -clp:'ErrorsOnly;NoSummary'

server_log="$(mktemp)"
data="$(mktemp -d)"
dotnet stubs/ApiServer/bin/Debug/net10.0/ApiServer.dll >"$server_log" 2>&1 &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null || true; rm -rf "$data" "$server_log"' EXIT

# Bounded wait for the server to listen (up to 15 s).
for _ in $(seq 1 150); do
  grep -q "listening on" "$server_log" && break
  kill -0 $server 2>/dev/null || { cat "$server_log"; exit 1; }
  sleep 0.1
done
grep -q "listening on" "$server_log" || { echo "the stand-in server did not start"; cat "$server_log"; exit 1; }

dotnet start/bin/Debug/net10.0/Suica.Start.dll --data "$data" "$@"
