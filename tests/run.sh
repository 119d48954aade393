#!/bin/bash
# Builds the program and its tests, then runs the tests under Mono and Xvfb as a new user
# (HOME is a new empty folder, so the trial count starts afresh and nothing of the real user is touched).
set -eo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/DietOrganizer.Tests/DietOrganizer.Tests.csproj -c Release -nologo
runner=$(echo ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp)
HOME=$(mktemp -d) MONO_IOMAP=all xvfb-run -a mono "$runner" \
  tests/DietOrganizer.Tests/bin/Release/net48/DietOrganizer.Tests.dll -noappdomain | tee "$out"
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p' "$out" \
  | awk '{print $1-$2-$3 " passed, " $2+$3 " failed"}'
