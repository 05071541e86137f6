#!/usr/bin/env bash
# Builds and starts eStore on http://127.0.0.1:8080/ (PostgreSQL, the SQL Server stand-in, fastcgi-mono-server4, nginx).
# `bash run.sh test` runs the tests against it instead, then stops all it started.
set -eu
cd "$(dirname "$0")"
R=$PWD T=/tmp/estore-run
need=
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql; do dpkg -s $p >/dev/null 2>&1 || need="$need $p"; done
[ -z "$need" ] || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null; }
[ -d node_modules ] || npm install --no-audit --no-fund --silent
dotnet build src/eStore.csproj -v q -nologo
dotnet build stubs/TdsServer -v q -nologo -o stubs/TdsServer/bin

stop() { set +e; kill $(jobs -p) 2>/dev/null; wait 2>/dev/null; runuser -u postgres -- pg_ctl -D $T/pg -m fast stop >/dev/null; }
trap stop EXIT
rm -rf $T && mkdir -p $T && chown postgres $T
runuser -u postgres -- initdb -D $T/pg -A trust >/dev/null
runuser -u postgres -- pg_ctl -D $T/pg -l $T/pg.log -o "-k $T -p 5433 -c listen_addresses=''" -w start >/dev/null
psql -q -h $T -p 5433 -U postgres -v ON_ERROR_STOP=1 -f db/schema.sql
dotnet stubs/TdsServer/bin/TdsServer.dll 14330 "Host=$T;Port=5433;Username=postgres;Database=postgres" &
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:$R/src /socket=tcp:127.0.0.1:9001 >$T/mono.log 2>&1 &
sed "s#ROOT#$R#g; s#TMP#$T#g" nginx.conf >$T/nginx.conf
nginx -c $T/nginx.conf &
curl -sf -o /dev/null --retry 90 --retry-connrefused --retry-delay 1 http://127.0.0.1:8080/login.aspx
if [ "${1:-}" = test ]; then
  dotnet test tests/eStore.Tests -nologo
else
  echo "eStore: open http://127.0.0.1:8080/login.aspx (Ctrl-C stops it)"
  wait
fi
