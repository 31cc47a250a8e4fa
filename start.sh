#!/bin/bash
# Builds NChat, creates its database from the schema when missing, and serves the site at
# http://127.0.0.1:8080/Default.aspx: fastcgi-mono-server4 on 127.0.0.1:9000 behind nginx.
# Stop it with: kill $(cat obj/*.pid)
set -e
cd "$(dirname "$0")"
dotnet build NChat.Web -nologo -v q
web=$PWD/NChat.Web
[ -f $web/App_Data/NChat.db ] || sqlite3 $web/App_Data/NChat.db <$web/App_Data/NChat.sql
mkdir -p obj
fastcgi-mono-server4 /applications=/:$web /socket=tcp:127.0.0.1:9000 >obj/fastcgi.log 2>&1 &
echo $! >obj/fastcgi.pid
nginx -p "$PWD/" -c nginx.conf
until (echo >/dev/tcp/127.0.0.1/9000) 2>/dev/null; do sleep 1; done
