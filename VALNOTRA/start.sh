#!/bin/bash
# VALNOTRA: the script editor and runner, against the local main database.
source "$(dirname "${BASH_SOURCE[0]}")/../tools/env.sh"
EXE="$ROOT/VALNOTRA/bin/Debug/net48/VALNOTRA.exe"
dotnet build "$ROOT/VALNOTRA/VALNOTRA.csproj" -v q -nologo >/dev/null || exit 1
mkdb "$DATA/777NETA.FDB" "$ROOT/db/main.sql" || exit 1
dbsettings "Software\\Drametix\\777NETA\\VALNOTRA\\$(dirname "$EXE")" "$DATA/777NETA.FDB" "$EXE" VALNOTRA.Global
run "$EXE" "$@"
