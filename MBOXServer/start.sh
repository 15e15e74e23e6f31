#!/bin/bash
# Starts MBOXServer here: Firebird 3, the MBOX database from db/MBOX.sql under $DATA, the program's settings.
cd "$(dirname "$0")/.."
. tools/env.sh
dotnet build MBOXServer/MBOXServer.csproj -v q -nologo >/dev/null || exit 1
EXE="$ROOT/MBOXServer/bin/Debug/net48/MBOXServer.exe"
mkdb "$DATA/MBOX.FDB" db/MBOX.sql
dbsettings "Software\\Drametix\\777NETA\\MBOXServer\\$(dirname "$EXE")" "$DATA/MBOX.FDB" "$EXE" MBOXServer.Global
run "$EXE"
