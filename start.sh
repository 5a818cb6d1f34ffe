#!/usr/bin/env bash
# Builds the page, then serves src/ at http://127.0.0.1:8080/ until stopped.
cd "$(dirname "$0")" && dotnet build -v q -nologo || exit 1
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
exec nginx -p "$PWD" -c nginx.conf
