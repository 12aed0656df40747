#!/usr/bin/env bash
# Builds everything and runs the tests, with the servers they need: the MongoDB stand-in, a real
# FTP server (npm's ftp-srv) and Debian's Chromium with its ChromeDriver.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v chromium >/dev/null || ! command -v chromedriver >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq chromium chromium-driver >/dev/null
fi
(cd stubs/mongo && npm ci --no-audit --no-fund)
(cd tests/ftp && npm ci --no-audit --no-fund)

ftproot=$(mktemp -d)
node stubs/mongo/server.js 27099 & mongo=$!
node tests/ftp/server.js 27121 "$ftproot" evrifen evrifen-ftp & ftp=$!
trap 'kill $mongo $ftp 2>/dev/null || true; rm -rf "$ftproot" "${log:-}"' EXIT

dotnet build Common.sln
log=$(mktemp)
dotnet test Common.sln --no-build | tee "$log"
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+).*/tests: \2 passed, \1 failed/p' "$log" | tail -1
