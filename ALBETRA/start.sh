#!/bin/bash
# Starts ALBETRA (main window + settings dialog) against the local main database $DATA/777NETA.FDB.
# The first start writes dbPath, dbUser and the password; later starts keep what the dialog saved.
set -e
cd "$(dirname "$0")"
. ../tools/env.sh
BIN="$PWD/bin/Debug/net48"
[ -f "$BIN/ALBETRA.exe" ] || dotnet build ALBETRA.csproj -v q -nologo
mkdb "$DATA/777NETA.FDB" "$ROOT/db/main.sql"
dbsettings "Software\\Drametix\\777NETA\\ALBETRA\\$BIN" "$DATA/777NETA.FDB" "$BIN/VALNOTRA.exe" VALNOTRA.Global
run "$BIN/ALBETRA.exe"
