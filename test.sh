#!/bin/bash
# Installs what is missing (Debian packages), builds the program and its tests, starts the
# receiver stand-in and runs the tests with xunit's console runner under Mono and Xvfb.
set -e
cd "$(dirname "$0")"
packages="mono-devel libmono-system-windows-forms4.0-cil libmono-system-web4.0-cil xvfb xauth ffmpeg mencoder libmediainfo0v5 vsftpd inetutils-telnetd openbsd-inetd dvdauthor"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

dotnet build tests/FENSALIO.Tests -c Release -nologo -v q
out=tests/FENSALIO.Tests/bin/Release
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/* "$out/"

stubs/receiver.sh start
trap 'stubs/receiver.sh stop' EXIT

set +e
xvfb-run -a env MONO_IOMAP=all LANG=de_DE.UTF-8 mono "$out/xunit.console.exe" "$out/FENSALIO.Tests.dll" -parallel none -noshadow -xml "$out/results.xml" 2>&1 | grep -v "Gtk-WARNING\|fallback 'C' locale"
status=${PIPESTATUS[0]}
set -e
total=$(grep -o 'total="[0-9]*"' "$out/results.xml" | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$out/results.xml" | head -1 | tr -dc 0-9)
echo "$((total - failed)) passed, $failed failed"
exit $status
