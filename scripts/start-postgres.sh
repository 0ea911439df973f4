#!/usr/bin/env bash
# Starts a throwaway PostgreSQL 15 cluster for 001 and 006 (and their tests): user postgres, trust auth,
# listening on 127.0.0.1:55432 only. Idempotent: with the server already up it just succeeds.
# Needs the Debian package postgresql-15; run as root.
set -euo pipefail
BIN=/usr/lib/postgresql/15/bin
DATA=${PGDATA_DIR:-/tmp/enterprise-pg}
PORT=55432

if "$BIN/pg_isready" -q -h 127.0.0.1 -p "$PORT"; then
    echo "PostgreSQL already running on 127.0.0.1:$PORT"
    exit 0
fi
if [ ! -s "$DATA/PG_VERSION" ]; then
    mkdir -p "$DATA"
    chown postgres:postgres "$DATA"
    runuser -u postgres -- "$BIN/initdb" --auth=trust --username=postgres -D "$DATA" >/dev/null
fi
runuser -u postgres -- "$BIN/pg_ctl" -D "$DATA" -l "$DATA.log" -w \
    -o "-c listen_addresses=127.0.0.1 -p $PORT -k $DATA" start >/dev/null
echo "PostgreSQL running on 127.0.0.1:$PORT (data in $DATA)"
