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

rm -f "$out/results.xml"
xvfb-run -a env MONO_IOMAP=all LANG=de_DE.UTF-8 mono "$out/xunit.console.exe" "$out/FENSALIO.Tests.dll" -parallel none -noshadow -xml "$out/results.xml" 2>&1 | grep -v "Gtk-WARNING\|fallback 'C' locale" || true
# Judged by the runner's results, since Mono may still complain while it shuts the runner down.
total=$(grep -o 'total="[0-9]*"' "$out/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$out/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
errors=$(grep -o 'errors="[0-9]*"' "$out/results.xml" 2>/dev/null | head -1 | tr -dc 0-9)
[ -n "$total" ] || { echo "the test runner wrote no results"; exit 1; }
echo "$((total - failed)) passed, $failed failed"
[ "$total" -gt 0 ] && [ "$failed" -eq 0 ] && [ "${errors:-0}" -eq 0 ]
