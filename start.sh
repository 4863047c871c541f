#!/usr/bin/env bash
# Builds and starts the program under Mono (under Xvfb when there is no display), with the
# licence stand-in running and the LicenceServer setting pointed at it. Arguments go to the
# program (the restart arguments: account and md5 in hex).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/Back.csproj -nologo -v q
dotnet build stubs/Stubs.csproj -nologo -v q
exe=src/bin/Debug/net48/Back.exe
sed -i 's#key="LicenceServer" value="[^"]*"#key="LicenceServer" value="http://127.0.0.1:8089/licence.ashx"#' "$exe.config"
mono stubs/bin/Debug/net48/Stubs.exe licence 8089 &
trap 'kill $! 2>/dev/null' EXIT
if [ -n "${DISPLAY:-}" ]; then
  MONO_IOMAP=all mono "$exe" "$@"
else
  MONO_IOMAP=all xvfb-run -a mono "$exe" "$@"
fi
