#!/bin/sh
# builds every project, then runs all the tests under Mono; exits non-zero when the build or a test fails
set -e
cd "$(dirname "$0")"
dotnet build ZenviRio.slnx -c Release -nologo -v q
PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
# the stand-in Windows functions and an event log of the tests' own
export LD_LIBRARY_PATH="$PWD/tests/bin/Release/net48" MONO_EVENTLOG_TYPE="local:$(mktemp -d)"
xvfb-run -a -s "-screen 0 1280x800x24" mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/ZenviRio.Tests.dll -noshadow "$@"
