#!/usr/bin/env bash
# Builds everything and runs the tests, with the stand-in servers they need.
set -euo pipefail
cd "$(dirname "$0")"

(cd stubs/mongo && npm ci --no-audit --no-fund)
node stubs/mongo/server.js 27099 & mongo=$!
trap 'kill $mongo 2>/dev/null || true' EXIT

dotnet build Common.sln
dotnet test Common.sln --no-build
