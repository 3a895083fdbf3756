#!/bin/bash
# Starts the job API stand-in and the phone, which starts the app at its launcher; commands on standard input.
set -euo pipefail
cd "$(dirname "$0")/.."
port=${PORT:-5080}
dotnet build -v q stubs/JobApi/JobApi.csproj >/dev/null
dotnet build -v q stubs/Device/Device.csproj >/dev/null
dotnet stubs/JobApi/bin/Debug/net10.0/JobApi.dll --port "$port" >/dev/null &
api=$!
trap 'kill $api' EXIT
sleep 1
JOBAPP_API_URL="http://127.0.0.1:$port/v3/de/jobapp" dotnet stubs/Device/bin/Debug/net10.0/Device.dll "$@"
