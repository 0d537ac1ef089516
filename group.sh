#!/bin/sh
# Starts one instrument of a group of two on this machine (as root):  ./group.sh master|worker
# The master runs in network namespace ifc-master, the worker in ifc-worker, joined by a veth pair
# (10.77.0.1/24 and 10.77.0.2/24): their group messages go to the pair's broadcast 10.77.0.255:9050
# (UDPGroupAddress) and nowhere else. Each has its own run folder, group/<role> (serial number
# IFC-0001 or IFC-0002), and, in a mount namespace of its own, its own root: a tmpfs holding the
# machine's top folders (bind mounts) and links, where run.sh links /Hard Disk without touching the
# machine's link. Windows show on $DISPLAY; e.g. under  xvfb-run -a -s "-screen 0 640x480x24"
set -e
root=$(cd "$(dirname "$0")" && pwd)
role=$1
case $role in master) serial=IFC-0001 ;; worker) serial=IFC-0002 ;; *) echo "usage: $0 master|worker" >&2; exit 2 ;; esac
if ! ip netns list | grep -q '^ifc-master'; then
	ip netns add ifc-master
	ip netns add ifc-worker
	ip link add ifc-master type veth peer name ifc-worker
	ip link set ifc-master netns ifc-master
	ip link set ifc-worker netns ifc-worker
	ip -n ifc-master addr add 10.77.0.1/24 broadcast 10.77.0.255 dev ifc-master
	ip -n ifc-worker addr add 10.77.0.2/24 broadcast 10.77.0.255 dev ifc-worker
	for ns in ifc-master ifc-worker; do
		ip -n $ns link set lo up
		ip -n $ns link set $ns up
	done
fi
key="$root/group/$role/registry/LocalMachine/software/pelmemex/ifcapplication"
mkdir -p "$key" "$root/group/$role/root"
[ -f "$key/values.xml" ] || printf '<values>\n<value name="InstrumentSerialNumber" type="string">%s</value>\n<value name="UDPGroupAddress" type="string">10.77.0.255</value>\n</values>\n' $serial >"$key/values.xml"
exec ip netns exec ifc-$role unshare -m sh -c '
r=$1/root
mount -t tmpfs ifc "$r"
for e in /*; do
	if [ -L "$e" ]; then cp -P "$e" "$r/"; elif [ -d "$e" ]; then mkdir "$r$e" && mount --rbind "$e" "$r$e"; fi
done
exec chroot "$r" env IFC_RUN="$1" "$2/run.sh" IFCApplication' sh "$root/group/$role" "$root"
