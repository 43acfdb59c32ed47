#!/usr/bin/env bash
# Builds the service, the stand-ins and the tests, then runs the tests under Mono.
# The tests start their own SQL Server stand-in (port 14331) and API replacements (5100 and up).
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj -v q -nologo || exit 1
mkdir -p .run/eventlog-tests
export MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$PWD/.run/eventlog-tests"
paketler=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$paketler/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/Service.Netsis.Britevan.Tests.dll -noshadow -parallel none -xml .run/test-results.xml
rc=$?
ozet=$(grep -o '<assembly [^>]*>' .run/test-results.xml 2>/dev/null | head -1)
gecen=$(sed -n 's/.* passed="\([0-9]*\)".*/\1/p' <<<"$ozet")
kalan=$(sed -n 's/.* failed="\([0-9]*\)".*/\1/p' <<<"$ozet")
echo "${gecen:-0} passed, ${kalan:-0} failed"
exit $rc
