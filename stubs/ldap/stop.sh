#!/bin/bash
# Stand-in for Active Directory's LDAP: stops the slapd that start.sh started (by the pid in its
# data folder, bin/ldap or $LDAP_STUB_DATA) and waits until it has exited.
HERE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(cd "$HERE/../.." && pwd)
DATA=${LDAP_STUB_DATA:-$ROOT/bin/ldap}
[ -f "$DATA/slapd.pid" ] || exit 0
PID=$(cat "$DATA/slapd.pid")
kill "$PID" 2>/dev/null || exit 0
for i in $(seq 1 50); do
    kill -0 "$PID" 2>/dev/null || exit 0
    sleep 0.2
done
echo "slapd ($PID) did not stop" >&2
exit 1
