#!/bin/bash
cd "$(dirname "$0")"
pass=0 fail=0 tmp=$(mktemp -d)
check() { if eval "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAILED: $1"; fi; }
post() { printf %s "$1" > $tmp/doc; curl -s -o /dev/null -w '%{http_code}' -F "file=@$tmp/doc;filename=$2" "http://127.0.0.1:8080/SaveFileHandle.ashx?filepath=$3"; }
setsid ./start.sh > $tmp/log 2>&1 &
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/SaveFileHandle.ashx && break; sleep 1; done
mkdir src/test-files
check "upload" '[ "$(post one "C:\docs\a.doc" test-files)" = 200 ] && [ "$(cat src/test-files/a.doc)" = one ]'
check "replace" '[ "$(post two a.doc test-files)" = 200 ] && [ "$(cat src/test-files/a.doc)" = two ] && [ ! -e src/test-files/a.doc.bak ]'
check "nameless file" '[ "$(post three "" test-files)" = 200 ] && [ "$(cat src/test-files/defaultFileName.doc)" = three ]'
before=$(ls -R src)
check "missing folder" '[ "$(post four b.doc missing)" = 500 ] && [ "$(ls -R src)" = "$before" ]'
check "server page" '[ "$(post five a.aspx test-files)" = 403 ]'
kill -- -$!
rm -rf src/test-files $tmp
echo "$pass passed, $fail failed"
[ $fail = 0 ]
