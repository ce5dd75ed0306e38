#!/bin/bash
# Builds the whole solution, starts the stand-ins the tests need, runs every test project.
set -e
cd "$(dirname "$0")/.."
ROOT=$PWD
dotnet build DirSync.sln -nologo -v q
export MONO_IOMAP=all
export MONO_EVENTLOG_TYPE=local:$ROOT/bin/eventlog
mkdir -p "$ROOT/bin/eventlog/Calranex Directory Connector"
STUBS=()
cleanup() { for p in "${STUBS[@]}"; do kill "$p" 2>/dev/null || true; done; [ -f stubs/ldap/stop.sh ] && bash stubs/ldap/stop.sh || true; }
trap cleanup EXIT
# Active Directory's LDAP stand-in (slapd on 127.0.0.1:13890)
if [ -f stubs/ldap/start.sh ]; then bash stubs/ldap/start.sh; fi
# Cloud sync service stand-in (127.0.0.1:18080)
if [ -f bin/stubs/CloudServiceStub.exe ]; then
  mono bin/stubs/CloudServiceStub.exe 18080 example-org admin@example.test admin-secret bin/stubs/packages > bin/stubs/CloudServiceStub.log 2>&1 &
  STUBS+=($!)
  for i in $(seq 60); do curl -s -o /dev/null http://127.0.0.1:18080/SynchronizationService-v1_0/ && break; sleep 0.5; done
fi
set -o pipefail
# -noreset: the X server must not reset between test processes (a reset refuses connections meanwhile).
xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" dotnet test DirSync.sln --no-build -nologo 2>&1 | tee bin/test-output.txt
# One plain closing line over all test projects.
grep -oE "(Passed|Failed)! +- Failed: +[0-9]+, Passed: +[0-9]+" bin/test-output.txt | sed -E 's/.*Failed: *([0-9]+), Passed: *([0-9]+).*/\2 \1/' \
  | awk '{p+=$1; f+=$2} END {print p " passed, " f " failed"}'
