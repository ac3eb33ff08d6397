#!/usr/bin/env bash
# Builds the program and its tests, runs the tests under Mono inside Xvfb and prints
# "N passed, N failed" as its last line. Exits non-zero when a test fails.
set -e
cd "$(dirname "$0")"
dotnet build tests/DASY.Tests.csproj -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
# A home of its own, so that what Mono's file dialogs remember of earlier sessions stays out.
home=$(mktemp -d)
export HOME="$home"
set +e
(cd tests/bin/Debug/net48 && xvfb-run -a mono "$runner" DASY.Tests.dll -noshadow -parallel none "$@") 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
set -e
summary=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" "$log" | tail -1)
rm -rf "$log" "$home"
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
if [ -z "$summary" ]; then total=0; errors=1; failed=0; skipped=0; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ "$((failed + errors))" -eq 0 ]
