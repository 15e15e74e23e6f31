#!/bin/bash
# ELDEVO: the control panels (VPIU) window, against the suite's main database.
cd "$(dirname "$0")/.."
. tools/env.sh
EXE="$ROOT/013_ELDEVO/bin/Debug/net48/ELDEVO.exe"
[ -f "$EXE" ] || dotnet build 013_ELDEVO/ELDEVO.csproj -v q
mkdb "$DATA/777NETA.FDB" db/main.sql
DIR="$(dirname "$EXE")"
KEY="Software\\Drametix\\777NETA\\ELDEVO\\$DIR"
if regnew "$KEY" dbPath; then
  regset "$KEY" dbPath "localhost:$DATA/777NETA.FDB" dbUser SYSDBA
  csharp -r:"$DIR/MBOXServer.exe" -e 'MBOXServer.Global.WritePassToReg("masterkey", "5");' >/dev/null
fi
run "$EXE"
