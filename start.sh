#!/bin/bash
# Builds the program if needed and starts it under Mono (German culture, backslash paths mapped).
# Needs the Debian packages that test.sh installs, and an X display (DISPLAY).
set -e
cd "$(dirname "$0")"
[ -f src/bin/Release/FENSALIO.exe ] || dotnet build src -c Release -nologo -v q
cd src/bin/Release
exec env MONO_IOMAP=all LANG=de_DE.UTF-8 mono FENSALIO.exe "$@"
