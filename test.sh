#!/usr/bin/env bash
# The test command: installs and starts what the tests need (DynamoDB, served by dynalite on 127.0.0.1), builds the
# game, its stand-ins and the tests, and runs every test.
set -euo pipefail
cd "$(dirname "$0")"
(cd db && npm ci --no-audit --no-fund --silent)
port="${DYNAMODB_PORT:-8765}"
node db/server.js "$port" > /tmp/battleking-dynamodb-$port.log 2>&1 &
db=$!
trap 'kill $db' EXIT
until grep -q ready /tmp/battleking-dynamodb-$port.log; do sleep 0.2; kill -0 $db; done
DYNAMODB_ENDPOINT="http://127.0.0.1:$port" dotnet test tests/Tests.csproj
