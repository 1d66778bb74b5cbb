#!/usr/bin/env bash
# Starts the app on the stand-in phone: Azurite and the geocoder stand-in on 127.0.0.1 in the
# background, the settings pointing at them, then the phone in the foreground.
# Usage: ./start.sh [DATA_FOLDER] [--gps off]
set -euo pipefail
cd "$(dirname "$0")"
data="${1:-$PWD/.phone-data}"
shift || true
mkdir -p "$data" "$data/.azurite"
dotnet build stubs/phone/phone.csproj -v q -nologo > /dev/null
dotnet build stubs/geocoder/geocoder.csproj -v q -nologo > /dev/null
pids=()
trap 'kill "${pids[@]}" 2> /dev/null || true' EXIT
if ! (exec 3<> /dev/tcp/127.0.0.1/10000) 2> /dev/null; then
    node_modules/.bin/azurite-blob --blobHost 127.0.0.1 --blobPort 10000 --location "$data/.azurite" \
        --silent --skipApiVersionCheck --loose > /dev/null &
    pids+=($!)
fi
mono stubs/geocoder/bin/Debug/net48/geocoder.exe stubs/geocoder/gazetteer.tsv 8095 > /dev/null &
pids+=($!)
sleep 2
export MAPRACE_STORAGE_CONNECTION_STRING="UseDevelopmentStorage=true"
export MAPRACE_GEOCODE_URL="http://127.0.0.1:8095/maps/api/geocode/json"
HOME="$data" mono stubs/phone/bin/Debug/net48/phone.exe "$@"
