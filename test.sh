#!/bin/sh
# builds every project, then runs all the tests under Mono; exits non-zero when the build or a test fails
set -e
cd "$(dirname "$0")"
dotnet build ZenviRio.slnx -c Release -nologo -v q
PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
xvfb-run -a mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/ZenviRio.Tests.dll "$@"
