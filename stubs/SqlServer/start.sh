#!/bin/bash
# Stand-in for Microsoft SQL Server, written for this project's tests and example.
# Installs and starts PostgreSQL, re-creates database `logistics` from the repo's db/*.sql,
# builds the stand-in and (re)starts it on 127.0.0.1:$TDS_PORT (default 14330).
# PG_DATABASE names the database (default logistics), so that several checkouts can run side by side.
# Run as root; idempotent. Log and pid file: stubs/SqlServer/standin.log, standin.pid.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
repo="$(cd "$here/../.." && pwd)"
port="${TDS_PORT:-14330}"
db="${PG_DATABASE:-logistics}"
export PG_CONNECTION="${PG_CONNECTION:-Host=127.0.0.1;Port=5432;Database=$db;Username=postgres;Password=postgres}"
log="$here/standin.log"
pidfile="$here/standin.pid"
export PGPASSWORD=postgres PGOPTIONS='-c client_min_messages=warning'
pgsql() { psql -h 127.0.0.1 -p 5432 -U postgres -qX -v ON_ERROR_STOP=1 "$@"; }

if ! command -v pg_ctlcluster >/dev/null || ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
if [ -z "$(pg_lsclusters -h)" ]; then
    pg_createcluster "$(ls /usr/lib/postgresql | sort -V | tail -1)" main >/dev/null
fi
read -r ver cluster _ < <(pg_lsclusters -h | head -1)
if ! pg_lsclusters -h | head -1 | grep -q online; then
    pg_ctlcluster "$ver" "$cluster" start
fi
for _ in $(seq 60); do pg_isready -q -h 127.0.0.1 -p 5432 && break; sleep 1; done
# The stand-in logs in over TCP as postgres/postgres (see PG_CONNECTION in Program.cs).
runuser -u postgres -- psql -qX -c "ALTER USER postgres PASSWORD 'postgres'"

# Build first, so that a broken build leaves a running stand-in alone.
dotnet build "$here/SqlServer.csproj" -c Release -nologo -v q -clp:NoSummary
dll="$here/bin/Release/net10.0/SqlServerStandIn.dll"

if [ -f "$pidfile" ]; then
    old="$(cat "$pidfile")"
    if grep -qs SqlServerStandIn "/proc/$old/cmdline"; then
        kill "$old"
        for _ in $(seq 50); do kill -0 "$old" 2>/dev/null || break; sleep 0.2; done
    fi
    rm -f "$pidfile"
fi

pgsql -d postgres -c "DROP DATABASE IF EXISTS $db WITH (FORCE)"
pgsql -d postgres -c "CREATE DATABASE $db ENCODING 'UTF8' TEMPLATE template0"
for f in "$repo"/db/*.sql; do
    [ -e "$f" ] || continue
    pgsql -d "$db" -f "$f" || { echo "start.sh: $f failed" >&2; exit 1; }
done

nohup dotnet "$dll" --port "$port" >"$log" 2>&1 </dev/null &
echo $! >"$pidfile"
for _ in $(seq 120); do
    if (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; then
        echo "SQL Server stand-in running on 127.0.0.1,$port (pid $(cat "$pidfile"), log $log)"
        exit 0
    fi
    kill -0 "$(cat "$pidfile")" 2>/dev/null || break
    sleep 0.5
done
echo "start.sh: the SQL Server stand-in did not start; its log:" >&2
cat "$log" >&2
exit 1
