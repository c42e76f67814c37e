#!/usr/bin/env bash
# Builds AlriRex and its tests, then runs the tests under Mono and Xvfb.
set -eu
cd "$(dirname "$0")"
dotnet build tests -c Release
cd tests/bin/Release/net48
MONO_IOMAP=all xvfb-run -a mono nunit3-console.exe --inprocess --noresult AlriRex.Tests.dll
