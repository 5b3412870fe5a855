#!/usr/bin/env bash
# Builds the program and runs it as a user does, against files served on 127.0.0.1.
set -u
cd "$(dirname "$0")"
dotnet build src -nologo -v q || exit 1
port=8765 app=src/bin/Debug/net10.0/HttpClient dir=$(mktemp -d)
url=http://127.0.0.1:$port pass=0 fail=0
head -c 5000 /dev/urandom > "$dir/data.bin"
python3 -m http.server $port -b 127.0.0.1 -d "$dir" >/dev/null 2>&1 &
server=$!
trap 'kill $server; rm -rf "$dir"' EXIT
for i in $(seq 100); do (: >/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
check() { if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1: $out"; fi; }

out=$($app "$dir/out.bin" $url/data.bin); rc=$?
check download '[ $rc = 0 ] && [ "$out" = Success ] && cmp -s "$dir/data.bin" "$dir/out.bin"'
out=$($app "$dir/none.bin" $url/none.bin); rc=$?
check 404 '[ $rc = 0 ] && [[ $out == Error:*404* ]] && [ ! -e "$dir/none.bin" ]'
out=$($app "$dir/out.bin" 2>&1); rc=$?
check one-argument '[ $rc != 0 ] && [[ $out == *"Expected a file path and a URL."* ]]'
out=$($app 2>&1); rc=$?
check no-argument '[ $rc != 0 ] && [[ $out == *"Value cannot be an empty collection."* ]]'

echo "$pass passed, $fail failed"
[ $fail = 0 ]
