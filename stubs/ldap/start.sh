#!/bin/bash
# Stand-in for Active Directory's LDAP: starts Debian's slapd on ldap://127.0.0.1:13890/ only.
# Idempotent: when the stand-in already answers, it does nothing. Otherwise it makes a fresh data
# folder (bin/ldap, or $LDAP_STUB_DATA), writes slapd.conf there from the template, loads
# seed.ldif, the computer account of this machine (<HOST>$, from its host name, made here) and
# seed-lds.ldif with slapadd, starts slapd and waits until it answers. stop.sh stops it.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
ROOT=$(cd "$HERE/../.." && pwd)
DATA=${LDAP_STUB_DATA:-$ROOT/bin/ldap}
URL=ldap://127.0.0.1:13890/
DOMAIN="DC=dirsync,DC=test"
LDS="CN=DirSyncLds,DC=lds,DC=test"

answers() {
    ldapsearch -x -LLL -H "$URL" -b "" -s base forestFunctionality 2>/dev/null | grep -q '^forestFunctionality:'
}

if answers; then
    echo "LDAP stand-in already answers on $URL"
    exit 0
fi

if [ -f "$DATA/slapd.pid" ] && kill -0 "$(cat "$DATA/slapd.pid")" 2>/dev/null; then
    kill "$(cat "$DATA/slapd.pid")" 2>/dev/null || true
    sleep 1
fi
rm -rf "$DATA"
mkdir -p "$DATA/domain" "$DATA/lds"
sed -e "s|@STUBDIR@|$HERE|g" -e "s|@DATADIR@|$DATA|g" "$HERE/slapd.conf" > "$DATA/slapd.conf"

# The computer account, named as Environment.MachineName gives it (the short host name). Its
# objectGUID is the MD5 of the name, so it stays the same from one start to the next; its
# objectSid is the domain's SID (seed.ldif) plus RID 1105. Its uSNChanged is the RootDSE's
# highestCommittedUSN.
HOST=$(hostname -s | tr '[:lower:]' '[:upper:]')
hex2b64() { printf "$(echo "$1" | sed 's/../\\x&/g')" | base64 -w0; }
GUID_HEX=$(printf '%s' "$HOST" | md5sum | cut -c1-32)
SID_HEX=0105000000000005150000004bb8f2464b3f938342f7deb451040000
COMPUTER_DN="CN=$HOST,CN=Computers,$DOMAIN"
cat > "$DATA/computer.ldif" <<LDIF
dn: $COMPUTER_DN
objectClass: top
objectClass: user
objectClass: computer
cn: $HOST
sAMAccountName: $HOST\$
dNSHostName: $(hostname -s).dirsync.test
userAccountControl: 4096
distinguishedName: $COMPUTER_DN
objectCategory: CN=Computer,CN=Schema,CN=Configuration,$DOMAIN
objectGUID:: $(hex2b64 "$GUID_HEX")
objectSid:: $(hex2b64 "$SID_HEX")
uSNCreated: 12700
uSNChanged: 12700
whenCreated: 20260101120000.0Z
whenChanged: 20260101120000.0Z
LDIF

slapadd -q -f "$DATA/slapd.conf" -b "$DOMAIN" -l "$HERE/seed.ldif"
slapadd -q -f "$DATA/slapd.conf" -b "$DOMAIN" -l "$DATA/computer.ldif"
slapadd -q -f "$DATA/slapd.conf" -b "$LDS" -l "$HERE/seed-lds.ldif"

slapd -f "$DATA/slapd.conf" -h "$URL"

for i in $(seq 1 50); do
    if answers; then
        echo "LDAP stand-in answers on $URL (computer account $HOST\$, data in $DATA)"
        exit 0
    fi
    sleep 0.2
done
echo "LDAP stand-in did not answer on $URL" >&2
exit 1
