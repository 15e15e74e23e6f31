#!/bin/bash
# Builds every part and runs all tests under Mono and Xvfb against the local Firebird 3 server.
set -e
cd "$(dirname "$0")/.."
. tools/env.sh
mkdir -p /tmp/suite-tests && chmod 777 /tmp/suite-tests
dotnet build Suite.slnx -nologo -v q -clp:ErrorsOnly
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
for try in 1 2; do
  export HOME="$(mktemp -d)"          # a registry of its own (Mono keeps HKCU under $HOME/.mono)
  export MONO_REGISTRY_PATH="$HOME/registry"
  timeout 1200 xvfb-run -a mono "$RUNNER" tests/bin/Debug/net48/Tests.dll -parallel none -noshadow "$@" | tee "$HOME/out.txt"
  rc=${PIPESTATUS[0]}
  # now and then Mono fails to open the new virtual display at its first window (the server itself answers), or
  # deadlocks unloading the tests' domain after the last test (a timer thread aborted mid-sort): once more
  [ $rc = 124 ] || grep -q "Could not open display" "$HOME/out.txt" || break
done
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p' "$HOME/out.txt" | tail -1 \
  | while read t e f; do echo "$((t-f)) passed, $((f+e)) failed"; done
exit $rc
