#!/bin/sh
# Builds every part and runs all tests under Mono.
set -e
cd "$(dirname "$0")"
dotnet build IFC.slnx -nologo -v q
export MONO_IOMAP=all
packages=${NUGET_PACKAGES:-$HOME/.nuget/packages}
cd tests/bin/Debug
xvfb-run -a -s "-screen 0 640x480x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests.dll -parallel none "$@"
