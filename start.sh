#!/bin/bash
# Buduje stronę i podaje ją pod http://127.0.0.1:8080/: fastcgi-mono-server4 za nginx.
# Działa na pierwszym planie; Ctrl-C albo sygnał do jego grupy procesów zatrzymuje oba serwery.
set -e
cd "$(dirname "$0")"
dotnet build src
mkdir -p run
trap 'trap - EXIT INT TERM; kill 0' EXIT INT TERM
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/" -c nginx.conf &
wait
