#!/bin/bash
# GalvaTec: the IXTALIA server, a Windows service, run here under mono-service.
# Settings go to HKLM\Software\Drametix\777NETA\IXTALIA (Mono's LocalMachine registry; MONO_REGISTRY_PATH moves it);
# the first start writes them, later starts keep what IXTALIAGuard saved.
# The service logs to bin/Debug/net48/GalvaTec.log. Stop it with: kill $(cat "$DATA/GalvaTec.lock")
cd "$(dirname "$0")"
. ../tools/env.sh
EXE="$PWD/bin/Debug/net48/GalvaTec.exe"
[ -f "$EXE" ] || dotnet build GalvaTec.csproj -v q
mkdb "$DATA/777NETA.FDB" ../db/main.sql
mkdir -p "$DATA/backup"
regnew "HKLM\\Software\\Drametix\\777NETA\\IXTALIA" dbPath &&
  csharp -r:"$EXE" -e "var p = new GalvaTec.vmParam(); p.loadParams(); p.dbPath = \"localhost:$DATA/777NETA.FDB\"; p.dbUser = \"SYSDBA\"; p.dbPass = \"masterkey\"; p.gbak = \"$(command -v gbak)\"; p.BackupFolder = \"$DATA/backup\"; p.saveParams();" >/dev/null
mono-service -l:"$DATA/GalvaTec.lock" -d:"$(dirname "$EXE")" "$EXE"
