#!/bin/sh
# Builds the native stand-ins and every part, then runs all tests under Mono and Xvfb, with the
# run's environment of run.sh and a registry of their own.
set -e
cd "$(dirname "$0")"
dotnet build IFC.slnx -nologo -v q
export MONO_IOMAP=all PATH="$(pwd)/stubs/shell:$PATH"
export MONO_REGISTRY_PATH="$(mktemp -d)"
trap 'rm -rf "$MONO_REGISTRY_PATH"' EXIT
packages=${NUGET_PACKAGES:-$HOME/.nuget/packages}
cd tests/bin/Debug
xvfb-run -a -s "-screen 0 640x480x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests.dll -parallel none -noshadow "$@"
