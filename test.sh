#!/bin/sh
# builds every project, then runs all the tests under Mono; exits non-zero when the build or a test fails
set -e
cd "$(dirname "$0")"
dotnet build ZenviRio.slnx -c Release -nologo -v q
PACKAGES="${NUGET_PACKAGES:-$HOME/.nuget/packages}"
# the stand-in Windows functions and an event log of the tests' own
export LD_LIBRARY_PATH="$PWD/tests/bin/Release/net48" MONO_EVENTLOG_TYPE="local:$(mktemp -d)"

# as root, the tests run in a network namespace of their own, whose default gateway is a host of theirs where nothing
# answers, so that the program's router check reaches no other machine
RUN=""
if [ "$(id -u)" = 0 ] && command -v ip >/dev/null; then
    ip netns del zenvirio-test 2>/dev/null || true
    ip link del zrt-gateway 2>/dev/null || true
    ip netns add zenvirio-test
    ip link add zrt-gateway type veth peer name zrt-pc
    ip link set zrt-pc netns zenvirio-test
    ip addr add 198.51.100.1/24 dev zrt-gateway && ip link set zrt-gateway up
    ip netns exec zenvirio-test sh -c 'ip addr add 198.51.100.2/24 dev zrt-pc && ip link set zrt-pc up && ip link set lo up && ip route add default via 198.51.100.1'
    RUN="ip netns exec zenvirio-test"
fi
STATUS=0
$RUN xvfb-run -a -s "-screen 0 1280x800x24" mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Release/net48/ZenviRio.Tests.dll -noshadow "$@" || STATUS=$?
if [ -n "$RUN" ]; then
    ip netns del zenvirio-test
    ip link del zrt-gateway 2>/dev/null || true
fi
exit $STATUS
