#!/usr/bin/env bash
# The start command: the Player on a scene (default LoginScene), reading its commands from standard input.
set -euo pipefail
cd "$(dirname "$0")"
exec dotnet run --project stubs/Player -- "${1:-LoginScene}"
