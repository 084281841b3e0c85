#!/usr/bin/env bash
# Installs what is missing (as root), builds Eyecat and its tests, and runs the tests under Mono on Xvfb.
set -eu
cd "$(dirname "$0")"
packages="mono-devel libmono-system-windows-forms4.0-cil xvfb xauth"
if ! dpkg -s $packages > /dev/null 2>&1; then
   apt-get update
   DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi
dotnet build
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" bin/Debug/net48/Eyecat.Tests.dll -parallel none
