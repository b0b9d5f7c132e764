#!/bin/bash
# Runs the example against the SQL Server stand-in: installs Mono if missing, starts the
# stand-in over a fresh PostgreSQL database, builds the example and runs it.
set -e
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel >/dev/null
fi
bash stubs/SqlServer/start.sh
dotnet build examples/Logistics.Example -nologo -v q -clp:NoSummary
mono examples/Logistics.Example/bin/Debug/net48/Logistics.Example.exe
