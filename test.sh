#!/usr/bin/env bash
# Builds the updater and its tests, then runs them under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null; then
    apt-get update
    apt-get install -y mono-devel libmono-system-windows-forms4.0-cil xvfb xauth
fi
dotnet build tests/update.Tests.csproj
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/bin/Debug/net48/update.Tests.dll
