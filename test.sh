#!/usr/bin/env bash
# Starts the site (start.sh), runs the xunit tests against it over SOAP and prints "N passed, N failed" last.
set -uo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
bash "$ROOT/start.sh" || { echo "0 passed, 1 failed"; exit 1; }
dotnet test "$ROOT/tests/ConexaoNfe4.Tests" -nologo 2>&1 | tee "$ROOT/.run/test.log"
rc=${PIPESTATUS[0]}
resumo=$(grep -E "Failed: +[0-9]+, Passed: +[0-9]+" "$ROOT/.run/test.log" | tail -1)
failed=$(sed -E 's/.*Failed: +([0-9]+).*/\1/' <<< "$resumo")
passed=$(sed -E 's/.*Passed: +([0-9]+).*/\1/' <<< "$resumo")
[ "$rc" -ne 0 ] && [ "${failed:-0}" = 0 ] && failed=1
echo "${passed:-0} passed, ${failed:-0} failed"
exit "$rc"
