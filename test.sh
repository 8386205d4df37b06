#!/usr/bin/env bash
# Builds everything and runs all tests under Mono; starts Xvfb when DISPLAY is unset.
set -e
cd "$(dirname "$0")"
if [ -z "$DISPLAY" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" "$0" "$@"
fi
dotnet build tests/ConfigTool.Tests/ConfigTool.Tests.csproj -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
cd "tests/ConfigTool.Tests/bin${BUILD_SLOT:+.$BUILD_SLOT}/Debug/net48"
log=$(mktemp)
set +e
MONO_IOMAP=all mono "$runner" ConfigTool.Tests.dll -noshadow "$@" | tee "$log"
rc=${PIPESTATUS[0]}
sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p' "$log" |
  awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
exit $rc
