#!/bin/bash
# Starts UDB here: Firebird 3, the main database from db/main.sql under $DATA, the program's settings.
# Update scripts <ver>.sql are read from the exe's folder (UDB/bin/Debug/net48); none ship.
cd "$(dirname "$0")/.."
. tools/env.sh
dotnet build UDB/UDB.csproj -v q -nologo >/dev/null || exit 1
EXE="$ROOT/UDB/bin/Debug/net48/UDB.exe"
mkdb "$DATA/777NETA.FDB" db/main.sql
dbsettings "Software\\Drametix\\777NETA\\UDB\\$(dirname "$EXE")" "$DATA/777NETA.FDB" "$(dirname "$EXE")/MBOXServer.exe" MBOXServer.Global
run "$EXE"
