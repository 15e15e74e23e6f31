#!/bin/bash
# IXTALIAGuard: the settings program of the GalvaTec (IXTALIA) service; settings in HKLM Software\Drametix\777NETA\IXTALIA.
. "$(dirname "$0")/../tools/env.sh"
EXE="$ROOT/IXTALIAGuard/bin/Debug/net48/IXTALIAGuard.exe"
[ -f "$EXE" ] || dotnet build "$ROOT/IXTALIAGuard/IXTALIAGuard.csproj" -v q
run "$EXE"
