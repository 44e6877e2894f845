#!/bin/bash
# start.sh - starts the stand-in for the evverenPod instrument, written for this project.
#
# Builds evverenPod.c (the instrument's protocol on stdin/stdout) and ptyioctl.c (the
# LD_PRELOAD library Mono's SerialPort needs to open a pseudo-terminal) into build/, and
# puts the instrument behind a serial port: socat makes a pty, links it to
# /dev/ttyUSB<n>, and runs the program on the other side.
#
# Usage:
#   start.sh [n]         start on /dev/ttyUSB<n>; without n: $EVVERENPOD_PORT, or else the
#                        first free number from 77 up. n may also be the path /dev/ttyUSB<n>.
#   start.sh stop [n]    stop the one on /dev/ttyUSB<n> (all started here without n)
#
# Prints on stdout: the port name, the LD_PRELOAD line to start the program with, and how
# to stop it, e.g.
#   /dev/ttyUSB77
#   export LD_PRELOAD=/work/main/stubs/evverenPod/build/libptyioctl.so
#   # stop: /work/main/stubs/evverenPod/start.sh stop 77   (socat pid 1234)
# The EVVERENPOD_* variables of evverenPod.c (version, pacing, the uploaded image's CRC
# file) are passed on to the instrument. Its log is build/ttyUSB<n>.log.

set -euo pipefail

here=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
build=$here/build

port_number() {
	local n=${1#/dev/ttyUSB}
	if [[ ! $n =~ ^[0-9]+$ ]]; then
		echo "start.sh: not a port number: $1" >&2
		exit 2
	fi
	echo "$n"
}

stop_one() {
	local pidfile=$1 n pid i
	n=$(basename "$pidfile" .pid)
	n=${n#ttyUSB}
	pid=$(cat "$pidfile" 2>/dev/null || true)
	if [[ -n $pid ]] && kill -0 "$pid" 2>/dev/null; then
		kill "$pid"
		for ((i = 0; i < 50; i++)); do
			kill -0 "$pid" 2>/dev/null || break
			sleep 0.1
		done
		echo "stopped the evverenPod stand-in on /dev/ttyUSB$n (socat pid $pid)"
	else
		echo "no evverenPod stand-in running on /dev/ttyUSB$n"
	fi
	rm -f "$pidfile"
	# socat removes its link when it ends; a link left by a killed one points nowhere
	if [[ -L /dev/ttyUSB$n && ! -e /dev/ttyUSB$n ]]; then
		rm -f "/dev/ttyUSB$n"
	fi
}

if [[ ${1:-} == stop ]]; then
	if [[ -n ${2:-} ]]; then
		stop_one "$build/ttyUSB$(port_number "$2").pid"
	else
		shopt -s nullglob
		for f in "$build"/ttyUSB*.pid; do
			stop_one "$f"
		done
	fi
	exit 0
fi

for tool in gcc socat; do
	if ! command -v "$tool" >/dev/null; then
		echo "start.sh: $tool is missing (apt-get install -y $tool)" >&2
		exit 1
	fi
done

# Build (into temporary names first, so a running instrument is never half-overwritten).
mkdir -p "$build"
gcc -std=c11 -O2 -Wall -Wextra -o "$build/evverenPod.new" "$here/evverenPod.c" -lm
gcc -O2 -Wall -Wextra -shared -fPIC -o "$build/libptyioctl.so.new" "$here/ptyioctl.c" -ldl
mv -f "$build/evverenPod.new" "$build/evverenPod"
mv -f "$build/libptyioctl.so.new" "$build/libptyioctl.so"

# A port that is taken: a device or a live link. A link left pointing nowhere is free.
taken() {
	[[ -e /dev/ttyUSB$1 ]]
}

wanted=${1:-${EVVERENPOD_PORT:-}}
if [[ -n $wanted ]]; then
	n=$(port_number "$wanted")
	if taken "$n"; then
		echo "start.sh: /dev/ttyUSB$n is already there (stop it with: $0 stop $n)" >&2
		exit 1
	fi
else
	n=77
	while taken "$n"; do
		n=$((n + 1))
	done
fi
port=/dev/ttyUSB$n
[[ -L $port ]] && rm -f "$port"

pidfile=$build/ttyUSB$n.pid
log=$build/ttyUSB$n.log
rm -f "$pidfile"

# The pty end raw, without echo, so that the firmware upload's bytes pass unchanged; the
# program's end is socat's default for EXEC, a socket pair, which is binary-clean anyway.
# setsid: the instrument stays when the shell that started it goes.
setsid bash -c 'echo $$ >"$1"; exec socat -d PTY,link="$2",raw,echo=0 EXEC:"$3"' \
	start-evverenPod "$pidfile" "$port" "$build/evverenPod" </dev/null >"$log" 2>&1 &

for ((i = 0; i < 100; i++)); do
	[[ -e $port && -s $pidfile ]] && break
	sleep 0.05
done
pid=$(cat "$pidfile" 2>/dev/null || true)
if [[ ! -e $port ]] || ! kill -0 "$pid" 2>/dev/null; then
	echo "start.sh: socat did not make $port; its log ($log):" >&2
	cat "$log" >&2
	exit 1
fi

echo "$port"
echo "export LD_PRELOAD=$build/libptyioctl.so"
echo "# stop: $here/start.sh stop $n   (socat pid $pid, log $log)"
