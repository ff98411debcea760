#!/usr/bin/env bash
# Runs a command (the tests, the example) with the stand-ins started by SqlServer/start.sh and the
# variables they need, stops them afterwards and exits with the command's exit code.
here=$(cd "$(dirname "$0")" && pwd)
bash "$here/SqlServer/start.sh" || exit 1
. "${CYDANIX_STUBS:-${TMPDIR:-/tmp}/cydanix-stubs}/env"
"$@"
status=$?
bash "$here/SqlServer/stop.sh"
exit $status
