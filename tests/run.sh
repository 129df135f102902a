#!/usr/bin/env bash
# Builds the whole solution and runs all tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build DorvoZa.slnx -nologo -v q
# A PDF printer (CUPS), so that PrintDocument runs under Mono in FcImage's print test.
pgrep -x cupsd >/dev/null || cupsd
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_noopt.ppd 2>/dev/null
lpadmin -d PDF
runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 -name xunit.console.exe | head -n 1)
log=$(mktemp)
set +e
MONO_IOMAP=all xvfb-run -a mono "$runner" tests/DorvoZa.Tests/bin/Debug/net48/DorvoZa.Tests.dll | tee "$log"
rc=${PIPESTATUS[0]}
set -e
line=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -n 1)
if [ -n "$line" ]; then
  read -r total errors failed skipped <<<"$(echo "$line" | tr -dc '0-9 ' | tr -s ' ')"
  echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
fi
exit "$rc"
