#!/usr/bin/env bash
# Installs what is missing, builds both parts and runs all tests under Mono.
set -eu
cd "$(dirname "$0")"
need=""
for p in mono-devel mono-runtime libmono-system-windows-forms4.0-cil libmono-i18n-cjk4.0-cil \
         libmono-system-io-compression-filesystem4.0-cil libmono-system-xml-linq4.0-cil xvfb xauth \
         espeak-ng gcc libc6-dev; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends $need
fi
dotnet build tests/Tests.csproj -c Release -nologo -v q
dotnet build example/Example.csproj -c Release -nologo -v q
export MONO_IOMAP=all
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
  tests/bin/Release/net48/Tests.dll -noshadow "$@"
