#!/bin/bash
# RPM: the replication manager (tray window). Pushes the local (master) main database, branch code 1,
# to two branch databases of the same schema (codes 2 and 3, profiles "2" and "3"); links to the SS server
# on 127.0.0.1:1050 when one runs.
. "$(dirname "$0")/../tools/env.sh"
BIN="$ROOT/RPM/bin/Debug/net48"
EXE="$BIN/RPM.exe"
[ -f "$EXE" ] || dotnet build "$ROOT/RPM/RPM.csproj" -v q
MASTER="$DATA/777NETA.FDB"
mkdb "$MASTER" "$ROOT/db/main.sql"
KEY="Software\\Drametix\\777NETA\\RPM\\$BIN"
if regnew "$KEY" dbPath; then       # the first start; later starts keep what the dialogs saved
  isql-fb -q -user SYSDBA -password masterkey "localhost:$MASTER" <<'SQL'
update sys_config set sys_config_txt_value = '1' where sys_config_name in ('FILIAL_CODE', 'USE_REPL');
update sys_config set sys_config_txt_value = '_0110000000000000000000000000000000000000' where sys_config_name = 'USE_REPL_FILIALS';
commit;
SQL
  regset "$KEY" IPAddress 127.0.0.1 IPPort 1050 IPCode RPM1
  PASS=$(csharp -r:"$BIN/VALNOTRA.exe" -r:"$EXE" -e 'string p = ""; RPM.Global.CryptData("masterkey", ref p); print(p);' | head -1)
  for n in 2 3; do
    regset "$KEY\\Profiles\\$n" dbPath "localhost:$DATA/rpm-branch$n.fdb" dbUser SYSDBA dbPass "$PASS" Used True
  done
fi
dbsettings "$KEY" "$MASTER" "$BIN/VALNOTRA.exe" VALNOTRA.Global
for n in 2 3; do
  [ -f "$DATA/rpm-branch$n.fdb" ] && continue
  mkdb "$DATA/rpm-branch$n.fdb" "$ROOT/db/main.sql"
  echo "update sys_config set sys_config_txt_value = '$n' where sys_config_name = 'FILIAL_CODE'; commit;" \
    | isql-fb -q -user SYSDBA -password masterkey "localhost:$DATA/rpm-branch$n.fdb"
done
cd "$BIN" && run "$EXE"
