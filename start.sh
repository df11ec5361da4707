#!/bin/bash
cd "$(dirname "$0")"
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p "$PWD/" -c nginx.conf -g 'daemon off;'
