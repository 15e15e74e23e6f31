# Sourced by the start scripts and the test command: brings up the local Firebird 3 server
# (SYSDBA / masterkey, the default the programs read) and offers helpers for databases and registry values.
export MONO_IOMAP=all
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
DATA="${SUITE_DATA:-/var/tmp/suite}"
mkdir -p "$DATA" && chmod 777 "$DATA"

pgrep -x firebird >/dev/null || /usr/sbin/fbguard -daemon -forever
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 0.2; done
if ! gsec -user SYSDBA -password masterkey -display SYSDBA >/dev/null 2>&1; then
  . /etc/firebird/3.0/SYSDBA.password
  gsec -user SYSDBA -password "$ISC_PASSWORD" -modify SYSDBA -pw masterkey
fi

# mkdb FILE SCHEMA...: creates the database FILE from the schema scripts unless it exists.
mkdb() {
  local f="$1"; shift
  [ -f "$f" ] && return 0
  { echo "create database 'localhost:$f' user 'SYSDBA' password 'masterkey' default character set UTF8;"; cat "$@"; echo "commit;"; } \
    | isql-fb -q -bail -user SYSDBA -password masterkey
}

# regset KEY NAME VALUE [NAME VALUE...]: writes string values under HKCU\KEY (HKLM\... when KEY starts with HKLM\).
regset() {
  local key="$1" hive="CurrentUser" code=""; shift
  case "$key" in HKLM\\*) hive="LocalMachine"; key="${key#HKLM\\}";; esac
  while [ $# -ge 2 ]; do code="$code k.SetValue(\"$1\", \"$2\");"; shift 2; done
  csharp -e "var k = Microsoft.Win32.Registry.$hive.CreateSubKey(\"${key//\\/\\\\}\"); $code k.Close();" >/dev/null
}

# regnew KEY NAME: true while HKCU\KEY (HKLM\... as for regset) has no value NAME, i.e. at a program's first start;
# the start scripts write their settings only then, so later starts keep what the program's dialog saved.
regnew() {
  local key="$1" hive="CurrentUser"
  case "$key" in HKLM\\*) hive="LocalMachine"; key="${key#HKLM\\}";; esac
  [ "$(csharp -e "var k = Microsoft.Win32.Registry.$hive.OpenSubKey(\"${key//\\/\\\\}\"); print(k == null || k.GetValue(\"$2\") == null);")" = True ]
}

# dbsettings KEY DB ASSEMBLY GLOBAL: a program's database settings, each written only while it is not there yet:
# dbPath localhost:DB and dbUser SYSDBA under HKCU\KEY, and the password masterkey through the program's own
# GLOBAL.WritePassToReg (HKCU Software\ODBC\5, which every program of type 5 reads).
dbsettings() {
  regnew "$1" dbPath && regset "$1" dbPath "localhost:$2" dbUser SYSDBA
  regnew 'Software\ODBC\5' 5 && csharp -r:"$3" -e "$4.WritePassToReg(\"masterkey\", \"5\");" >/dev/null
  return 0
}

# run EXE [ARGS]: starts a Windows Forms program under Mono, on the X display or else on a virtual one.
run() {
  if [ -n "$DISPLAY" ]; then mono "$@"; else xvfb-run -a mono "$@"; fi
}
