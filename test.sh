#!/bin/bash
# Installs what is missing, builds the library, starts the SQL Server stand-in over a fresh
# PostgreSQL database (stubs/SqlServer/start.sh) and runs the tests.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel >/dev/null
fi
dotnet build Logistics.sln -nologo -v q
bash stubs/SqlServer/start.sh
dotnet test tests/Logistics.Tests --no-build -nologo | tee /tmp/logistics-test.out
status=${PIPESTATUS[0]}
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\2 passed, \1 failed, \3 skipped/p' /tmp/logistics-test.out
exit $status
