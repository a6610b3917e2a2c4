#!/bin/bash
# Builds and starts the server, then checks each route with curl.
dotnet build src || exit 1
dotnet src/bin/Debug/net10.0/App.dll >/dev/null & trap "kill $!" EXIT
u=http://localhost:8080 p=0 f=0
curl -s -o /dev/null --retry 30 --retry-connrefused --retry-delay 1 $u/
t() { if curl -s "${@:3}" "$u$1" | grep -q "$2"; then p=$((p+1)); else f=$((f+1)); echo "FAIL $1"; fi; }
t /reverse/ab/c '^c/ba$'
curl -s -o /dev/null $u/slow/3 &
t /time "$(date +%Y)" -m 2
t /add/3/4 '^7$'
t /pets/3 '^[a-z]*, [a-z]*, [a-z]*$'
t '/template1?name=%3Cb%3E' '<h1>Hello &lt;b&gt;</h1>'
t /imgupload 'Received 3 bytes' --data-binary abc
t /imgdownload '^abcimage/jpeg$' -w %{content_type}
t /slow/1 'Waited 1'
t /cookieset/abc 'Set-Cookie: cookie=abc; Path=/' -i
t /cookieshow 'cookie=abc' -b cookie=abc
t /headers 'X-A: 1' -H 'X-A: 1'
t '/nameargs/bob?a=1' '^bob<br>a: 1$'
t /assert '500$' -w %{http_code}
t /unicode1 'é'
t /unicode2 '你好.*😀'
t /login 'Logged in as ann' -d 'user=ann&password=pw'
t /login '<form' -d 'user=ann'
t /index.html 'href="/add/3/4"'
t / 'href="/time"'
t /add/1/2/3 '404$' -w %{http_code}
echo "$p passed, $f failed"
((f == 0))
