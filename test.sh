#!/usr/bin/env bash
# Serves the site with start.sh and checks the redirector's jobs over HTTP.
cd "$(dirname "$0")"
setsid bash start.sh & pid=$!
trap 'kill -- -$pid' EXIT
h=http://127.0.0.1:8080 u=$h/redirectorpage.aspx p=0 f=0
for i in {1..60}; do curl -sf $u >/dev/null && break; kill -0 $pid && sleep 2 || break; done
t() { # $1 name, $2 query, $3 status, $4 Location ('' for none), $5 y when the Sorry text shows
  r=$(curl -si "$u$2" | tr -d '\r') s=n
  [[ $r == *"Sorry, you can't go to this page direct"* ]] && s=y
  if [[ $r == "HTTP/1.1 $3"* && $(sed -n 's/^Location: //p' <<<"$r") == "$4" && $s == $5 ]]
  then p=$((p+1)); else f=$((f+1)); echo "FAIL: $1"; fi
}
t 'job 1: on to a page of this site' '?PURL=/home.aspx&droff=1' 302 /home.aspx n
t 'job 2: a direct visit' '' 200 '' y
t 'an absolute address on this host and port' "?PURL=$h/x&droff=1" 302 $h/x n
for q in PURL=/home.aspx 'PURL=http://other.invalid:8080/x&droff=1' "PURL=http://127.0.0.1:8081/x&droff=1" \
  "PURL=ftp://127.0.0.1:8080/x&droff=1" 'PURL=&droff=1'; do t "refused: $q" "?$q" 200 '' n; done
echo "$p passed, $f failed"
((f == 0))
