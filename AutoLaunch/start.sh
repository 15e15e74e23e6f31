#!/bin/bash
# AutoLaunch: counts down Delay seconds, then starts the programs App1..App7 one after another and closes.
# start.sh [PROGRAM...] writes the given programs as App1..App7 (with the shortest delays) before the start;
# without arguments the stored settings are used (Ctrl+Alt+Enter in the window opens them).
cd "$(dirname "$0")/.."
source tools/env.sh
DIR="$ROOT/AutoLaunch/bin/Debug/net48"
[ -f "$DIR/AutoLaunch.exe" ] || dotnet build AutoLaunch/AutoLaunch.csproj -v q
if [ $# -gt 0 ]; then
  set -- "$@" "" "" "" "" "" "" ""
  regset "Software\\Drametix\\777NETA\\AutoLaunch\\$DIR" Delay 10 DelayApp 5 \
    App1 "$1" App2 "$2" App3 "$3" App4 "$4" App5 "$5" App6 "$6" App7 "$7"
fi
run "$DIR/AutoLaunch.exe"
