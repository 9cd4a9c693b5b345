#!/usr/bin/env bash
# Stand-in for the Windows domain's directory (issue 9): starts OpenLDAP's slapd in the background
# with slapd.conf, directory.schema and seed.ldif beside this script, its database in
# /tmp/solnelio-directory, listening on ldap://127.0.0.1:389 only, and waits until it answers.
# The library searches LDAP://<domain>, so the domain's name (seed.ldif's "# domain:" line) must
# lead to this machine: unless it resolves already to the domain's DNS name (from the base DN), a
# hosts entry points both names here, the DNS name first, as a domain's DNS gives it.
# The test command runs this before the tests. Run again, it leaves a slapd that answers with the
# same seed as it is, and restarts one that it started with another seed.
set -euo pipefail
cd "$(dirname "$0")"
SUDO=; [ "$(id -u)" = 0 ] || SUDO=sudo
RUN=/tmp/solnelio-directory
URI=ldap://127.0.0.1:389
BASE=$(sed -n 's/^defaultsearchbase[[:space:]]*"\(.*\)"/\1/p' slapd.conf)
DOMAIN=$(sed -n 's/^# domain: //p' seed.ldif)

answers() { ldapsearch -x -LLL -H "$URI" -b "$BASE" -s base dn >/dev/null 2>&1; }

DNSNAME=$(echo "$BASE" | sed 's/DC=//g; s/,/./g')

if [ "$(getent hosts "$DOMAIN" | awk '{print $2}')" != "$DNSNAME" ]; then
	# An entry naming the domain alone, as earlier runs wrote it, is dropped; /etc/hosts is
	# rewritten in place, since it may be mounted.
	HOSTS=$(grep -v "^127\.0\.0\.1[[:space:]]\+$DOMAIN\$" /etc/hosts || true)
	printf '%s\n127.0.0.1 %s %s\n' "$HOSTS" "$DNSNAME" "$DOMAIN" | $SUDO tee /etc/hosts >/dev/null
fi

if answers && cmp -s seed.ldif "$RUN/seed.ldif"; then
	exit 0
fi
if [ -f "$RUN/slapd.pid" ]; then
	$SUDO kill "$(cat "$RUN/slapd.pid")" 2>/dev/null || true
	for _ in $(seq 1 50); do
		ldapsearch -x -LLL -H "$URI" -s base -b "" dn >/dev/null 2>&1 || break
		sleep 0.2
	done
fi
if ldapsearch -x -LLL -H "$URI" -s base -b "" dn >/dev/null 2>&1; then
	echo "start.sh: another LDAP server holds $URI (the system's slapd service?); stop it first" >&2
	exit 1
fi

$SUDO rm -rf "$RUN"
$SUDO mkdir -p "$RUN/db"
$SUDO slapadd -q -f slapd.conf -l seed.ldif
$SUDO cp seed.ldif "$RUN/seed.ldif"
$SUDO slapd -f slapd.conf -h "$URI"

for _ in $(seq 1 50); do
	if answers; then
		exit 0
	fi
	sleep 0.2
done
echo "start.sh: slapd did not answer at $URI" >&2
exit 1
