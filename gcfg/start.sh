#!/bin/bash
# gcfg: the key library has no program of its own; this starts its short example (API version, key list, cell read, blocks).
. "$(dirname "$0")/../tools/env.sh"
EXE="$ROOT/gcfg/example/bin/Debug/net48/gcfgExample.exe"
[ -f "$EXE" ] || dotnet build "$ROOT/gcfg/example/gcfgExample.csproj" -v q
mono "$EXE"
