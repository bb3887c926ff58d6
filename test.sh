#!/usr/bin/env bash
# Builds the project and its tests, then runs the tests under Mono with the xunit console runner.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/Ixlelin.MOM.Tests/Ixlelin.MOM.Tests.csproj -nologo -v q
PACKAGES=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
LOG=$(mktemp)
mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/Ixlelin.MOM.Tests/bin/Debug/net48/Ixlelin.MOM.Tests.dll -noshadow | tee "$LOG"
# the summary as one plain line: N passed, N failed
awk -F'[:,] *' '/Total:/ { print "tests: " ($2 - $4 - $6 - $8) " passed, " ($4 + $6) " failed, " $8 " skipped" }' "$LOG"
rm -f "$LOG"
