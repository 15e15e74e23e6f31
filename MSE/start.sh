#!/bin/bash
# MSE: turns on or off the list of programs allowed to run, behind a system user's password from the main database.
. "$(dirname "$0")/../tools/env.sh"
DIR="$ROOT/MSE/bin/Debug/net48"
[ -f "$DIR/MSE.exe" ] || dotnet build "$ROOT/MSE/MSE.csproj" -v q
mkdb "$DATA/777NETA.FDB" "$ROOT/db/main.sql"
dbsettings "Software\\Drametix\\777NETA\\MSE\\$DIR" "$DATA/777NETA.FDB" "$DIR/MBOXServer.exe" MBOXServer.Global
run "$DIR/MSE.exe"
