#!/usr/bin/env bash
# The start command: DynamoDB (dynalite on 127.0.0.1, started once and left running for later starts), then the
# Player on a scene (default LoginScene), reading its commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
port="${DYNAMODB_PORT:-8000}"
if ! (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
    [ -d db/node_modules ] || (cd db && npm ci --no-audit --no-fund --silent)
    nohup node db/server.js "$port" > /tmp/battleking-dynamodb-$port.log 2>&1 &
    until grep -q ready /tmp/battleking-dynamodb-$port.log 2>/dev/null; do sleep 0.2; done
fi
export DYNAMODB_ENDPOINT="${DYNAMODB_ENDPOINT:-http://127.0.0.1:$port}"
exec dotnet run --project stubs/Player -- "${1:-LoginScene}"
