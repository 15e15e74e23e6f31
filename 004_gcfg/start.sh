#!/bin/bash
# 004_gcfg: the key library has no program of its own; this starts its short example (API version, key list, cell read, blocks).
. "$(dirname "$0")/../tools/env.sh"
EXE="$ROOT/004_gcfg/example/bin/Debug/net48/gcfgExample.exe"
[ -f "$EXE" ] || dotnet build "$ROOT/004_gcfg/example/gcfgExample.csproj" -v q
mono "$EXE"
