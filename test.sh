#!/usr/bin/env bash
# The test command: builds the game, its stand-ins and the tests, and runs every test.
set -euo pipefail
cd "$(dirname "$0")"
dotnet test tests/Tests.csproj
