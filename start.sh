#!/usr/bin/env bash
# Starts the SQL Server stand-in (127.0.0.1,14330 over .run/sirket.db), the platform API
# replacement (http://127.0.0.1:5080/) and then the service under mono-service.
# The service's event log is written under .run/eventlog/; stop everything with ./stop.sh.
set -euo pipefail
cd "$(dirname "$0")"
for proje in stubs/SqlServer/SqlServer.csproj stubs/Api/Api.csproj src/Service.Netsis.Britevan.csproj; do
    dotnet build "$proje" -v q -nologo
done
mkdir -p .run/eventlog
export MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$PWD/.run/eventlog"
nohup mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 14330 "$PWD/.run/sirket.db" > .run/sqlserver.log 2>&1 &
echo $! > .run/sqlserver.pid
nohup mono stubs/Api/bin/Debug/net48/Api.exe http://127.0.0.1:5080/ > .run/api.log 2>&1 &
echo $! > .run/api.pid
for port in 14330 5080; do
    for _ in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
done
mono-service -d:"$PWD/src/bin/Debug/net48" -l:"$PWD/.run/service.lock" Service.Netsis.Britevan.exe
echo "started; event log: $PWD/.run/eventlog/Application"
