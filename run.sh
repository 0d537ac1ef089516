#!/bin/sh
# Starts a program as on the instrument:  ./run.sh <program> [args]  (IFCBootLoader, IFCApplication,
# IFCSoftwareUpdater, IFCFirmwareUpdater; build first with ./test.sh). The run's folder ($IFC_RUN,
# default ./run) holds "Hard Disk" (the instrument's disk), "Hard Disk2" (the USB key: inserted
# while that folder exists) and registry (MONO_REGISTRY_PATH). /Hard Disk and /Hard Disk2 become
# links to them, so MONO_IOMAP=all maps the programs' \Hard Disk\... paths there. Every built
# program is installed (files newer than the installed ones) in \Hard Disk\IFC\<program>\ and
# started from there; stubs/shell (cmd, explorer.exe) comes first on PATH. Windows show on
# $DISPLAY, e.g. under  xvfb-run -a -s "-screen 0 640x480x24" ./run.sh IFCBootLoader
set -e
root=$(cd "$(dirname "$0")" && pwd)
run=$(mkdir -p "${IFC_RUN:-$root/run}" && cd "${IFC_RUN:-$root/run}" && pwd)
prog=$1
shift
mkdir -p "$run/Hard Disk/IFC" "$run/registry"
for disk in "Hard Disk" "Hard Disk2"; do
	if [ -e "/$disk" ] && [ ! -L "/$disk" ]; then
		echo "run.sh: /$disk exists and is not a link" >&2
		exit 1
	fi
	ln -sfn "$run/$disk" "/$disk"
done
for exe in "$root"/IFC*/bin/Debug/*.exe; do
	[ -f "$exe" ] || continue
	mkdir -p "$run/Hard Disk/IFC/$(basename "$exe" .exe)"
	cp -ru "$(dirname "$exe")/." "$run/Hard Disk/IFC/$(basename "$exe" .exe)/"
done
# The main program's shipped data, IFCApplication/data, becomes \Hard Disk\IFC on the run's first
# start, with use_simulation.txt (the main program runs its simulation); the registry values of
# IFCApplication/registry.txt (name, Mono's type, value) are seeded where the run has none. Later
# starts keep the run's own changes.
if [ ! -d "$run/Hard Disk/IFC/Configuration" ]; then
	cp -r "$root/IFCApplication/data/." "$run/Hard Disk/IFC/"
	mkdir -p "$run/Hard Disk/IFC/Scripts/Library" "$run/Hard Disk/IFC/Bitmaps"
	touch "$run/Hard Disk/use_simulation.txt"
fi
# IFC_BOARD=1 takes the flag away: the main program runs its real controller on the simulated board.
[ -z "$IFC_BOARD" ] || rm -f "$run/Hard Disk/use_simulation.txt"
key="$run/registry/LocalMachine/software/pelmemex/ifcapplication"
mkdir -p "$key"
[ -f "$key/values.xml" ] || printf '<values>\n</values>\n' >"$key/values.xml"
while read -r name type value; do
	grep -q "name=\"$name\"" "$key/values.xml" ||
		sed -i "s|</values>|<value name=\"$name\" type=\"$type\">$value</value>\n&|" "$key/values.xml"
done <"$root/IFCApplication/registry.txt"
# As the instrument's shell, a window manager (matchbox, when installed) shows each program's form
# full-screen at 0,0; without one Mono places it at 22,22. One already running keeps the display.
if [ -n "$DISPLAY" ] && command -v matchbox-window-manager >/dev/null; then
	matchbox-window-manager -use_titlebar no >/dev/null 2>&1 &
fi
export MONO_IOMAP=all MONO_REGISTRY_PATH="$run/registry" PATH="$root/stubs/shell:$PATH"
cd "/Hard Disk/IFC/$prog"
exec mono "$prog.exe" "$@"
