#!/usr/bin/env bash
# Builds the program and starts it under Mono from its output folder (Settings.xml and
# DASY.log live there). Without a display, run it as: xvfb-run -a ./start.sh
set -e
cd "$(dirname "$0")"
dotnet build DASY.csproj -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH"
cd bin/Debug/net48
exec mono DASY.exe "$@"
