#!/usr/bin/env bash
# Builds both applications, lays the database when it is absent (FRESH_DB=1 lays it anew), then serves
# the web app on 127.0.0.1:8080, the services on 127.0.0.1:8081 and the mail sink on 127.0.0.1:2525
# until it is stopped.
set -e
cd "$(dirname "$0")"
mkdir -p run/tmp
export TMPDIR=$PWD/run/tmp
dotnet build src/services -nologo -v q
app=src/complaint_traking_system
[ -z "$FRESH_DB" ] || rm -f $app/App_Data/cts.db
[ -f $app/App_Data/cts.db ] || cat $app/App_Data/schema.sql $app/App_Data/seed.sql | sqlite3 $app/App_Data/cts.db
trap 'kill $(jobs -p) 2>/dev/null' EXIT
trap exit TERM INT
/usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 > run/mail.log 2>&1 &
fastcgi-mono-server4 /applications=/:$PWD/$app /socket=tcp:127.0.0.1:9080 > run/web.log 2>&1 &
fastcgi-mono-server4 /applications=/:$PWD/src/services /socket=tcp:127.0.0.1:9081 > run/services.log 2>&1 &
nginx -p "$PWD/" -c nginx.conf &
echo "web app http://127.0.0.1:8080/, services http://127.0.0.1:8081/api/..., mail sink 127.0.0.1:2525 (run/mail.log)"
wait
