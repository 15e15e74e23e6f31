#!/bin/bash
# ELDEVO: the control panels (VPIU) window, against the suite's main database.
cd "$(dirname "$0")/.."
. tools/env.sh
EXE="$ROOT/ELDEVO/bin/Debug/net48/ELDEVO.exe"
[ -f "$EXE" ] || dotnet build ELDEVO/ELDEVO.csproj -v q
mkdb "$DATA/777NETA.FDB" db/main.sql
DIR="$(dirname "$EXE")"
dbsettings "Software\\Drametix\\777NETA\\ELDEVO\\$DIR" "$DATA/777NETA.FDB" "$DIR/MBOXServer.exe" MBOXServer.Global
run "$EXE"
