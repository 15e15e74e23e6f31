#!/bin/bash
# 009_VALNOTRA: the script editor and runner, against the local main database.
source "$(dirname "${BASH_SOURCE[0]}")/../tools/env.sh"
EXE="$ROOT/009_VALNOTRA/bin/Debug/net48/VALNOTRA.exe"
dotnet build "$ROOT/009_VALNOTRA/VALNOTRA.csproj" -v q -nologo >/dev/null || exit 1
mkdb "$DATA/777NETA.FDB" "$ROOT/db/main.sql" || exit 1
KEY="Software\\Drametix\\777NETA\\VALNOTRA\\$(dirname "$EXE")"
if regnew "$KEY" dbPath; then
  regset "$KEY" dbPath "localhost:$DATA/777NETA.FDB" dbUser SYSDBA
  csharp -r:"$EXE" -e 'VALNOTRA.Global.WritePassToReg("masterkey", "5");' >/dev/null
fi
run "$EXE" "$@"
