#!/usr/bin/env bash
# Builds, lays a fresh database, starts both applications and the mail sink (run.sh), runs the tests,
# then stops what it started.
cd "$(dirname "$0")"
mkdir -p run
FRESH_DB=1 ./run.sh > run/run.log 2>&1 &
server=$!
for url in http://127.0.0.1:8080/ http://127.0.0.1:8081/api/SignUp; do
  for i in $(seq 1 120); do
    curl -s -o /dev/null -m 120 -f "$url" && break
    sleep 2
  done
done
dotnet test tests
status=$?
kill $server
wait $server 2>/dev/null
exit $status
