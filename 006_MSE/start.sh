#!/bin/bash
# MSE: turns on or off the list of programs allowed to run, behind a system user's password from the main database.
. "$(dirname "$0")/../tools/env.sh"
DIR="$ROOT/006_MSE/bin/Debug/net48"
[ -f "$DIR/MSE.exe" ] || dotnet build "$ROOT/006_MSE/MSE.csproj" -v q
mkdb "$DATA/777NETA.FDB" "$ROOT/db/main.sql"
KEY="Software\\Drametix\\777NETA\\MSE\\$DIR"
if regnew "$KEY" dbPath; then
  regset "$KEY" dbUser SYSDBA dbPath "localhost:$DATA/777NETA.FDB"
  csharp -r:"$DIR/MBOXServer.exe" -e 'MBOXServer.Global.WritePassToReg("masterkey", "5");' >/dev/null
fi
run "$DIR/MSE.exe"
