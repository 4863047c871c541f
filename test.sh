#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Back.Tests.csproj -nologo -v q
runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 -name xunit.console.exe)
status=0
rm -f tests/bin/results.xml
MONO_IOMAP=all xvfb-run -a mono --debug "$runner" tests/bin/Debug/net48/Back.Tests.dll -noshadow -xml tests/bin/results.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as E
a = E.parse("tests/bin/results.xml").getroot().find("assembly")
print("%s passed, %s failed" % (a.get("passed"), int(a.get("failed")) + int(a.get("errors"))))
PY
exit $status
