#!/usr/bin/env bash
# Stand-in for the serial line and the device at its other end: builds ptyserial.so,
# starts a loopback at /tmp/ttyFP (socat with cat at the other end: every byte sent
# comes back), runs the command given with the library preloaded, stops the loopback
# and exits with the command's code.   Use: bash stubs/linea.sh COMMAND [ARGS...]
here=$(cd "$(dirname "$0")" && pwd)
gcc -shared -fPIC -o "$here/ptyserial.so" "$here/ptyserial.c" -ldl || exit 1
rm -f /tmp/ttyFP
socat pty,raw,echo=0,link=/tmp/ttyFP exec:cat,pty,raw,echo=0 &
socat_pid=$!
for i in $(seq 50); do [ -e /tmp/ttyFP ] && break; sleep 0.1; done
LD_PRELOAD="$here/ptyserial.so" "$@"
code=$?
kill $socat_pid
exit $code
