#!/usr/bin/env bash
# Stops the service (its OnStop runs), then the platform API replacement and the SQL Server stand-in.
cd "$(dirname "$0")"
for dosya in .run/service.lock .run/api.pid .run/sqlserver.pid; do
    if [ -f "$dosya" ]; then
        kill "$(cat "$dosya")" 2>/dev/null
        rm -f "$dosya"
        sleep 1
    fi
done
echo stopped
