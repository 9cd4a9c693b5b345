#!/usr/bin/env bash
# Stand-in for the Windows domain's directory (issue 9): starts OpenLDAP's slapd in the background
# with slapd.conf, directory.schema and seed.ldif beside this script, its database in
# /tmp/solnelio-directory, listening on ldap://127.0.0.1:389 only, and waits until it answers.
# The library searches LDAP://<domain>, so the domain's name (seed.ldif's "# domain:" line) must
# lead to this machine: unless it resolves already, a hosts entry points it here.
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

if ! getent hosts "$DOMAIN" >/dev/null; then
	echo "127.0.0.1 $DOMAIN" | $SUDO tee -a /etc/hosts >/dev/null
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
