#!/usr/bin/env bash
# IxraDex: ./run.sh test  -> install, start MariaDB, load the schema, build, run the tests
#          ./run.sh start -> the same setup, then the program (on $DISPLAY, or under Xvfb)
set -euo pipefail
cd "$(dirname "$0")"
mode="${1:-start}"

need=()
for p in mono-complete mariadb-server xvfb fonts-wqy-microhei locales; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
# the programs run under zh_CN.UTF-8; without that locale Mono falls back to US-ASCII
if ! locale -a | grep -qix 'zh_CN.utf8'; then
  sed -i 's/^# *zh_CN.UTF-8 UTF-8/zh_CN.UTF-8 UTF-8/' /etc/locale.gen
  grep -qx 'zh_CN.UTF-8 UTF-8' /etc/locale.gen || echo 'zh_CN.UTF-8 UTF-8' >> /etc/locale.gen
  locale-gen >/dev/null
fi

mysqladmin ping >/dev/null 2>&1 || service mariadb start >/dev/null
mysql -e "CREATE DATABASE IF NOT EXISTS ixradex CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
          CREATE USER IF NOT EXISTS 'ixradex'@'localhost' IDENTIFIED BY 'ixradex';
          GRANT ALL ON ixradex.* TO 'ixradex'@'localhost';"
mysql --default-character-set=utf8mb4 ixradex < db/schema.sql

export LANG=zh_CN.UTF-8 PATH="$PWD/stubs:$PATH"
case "$mode" in
  test)
    dotnet build -nologo -v q tests/IxraDex.Tests.csproj
    runner="$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3" -name xunit.console.exe -path '*/tools/net48/*' | head -n 1)"
    xvfb-run -a -s "-screen 0 1920x1080x24" mono "$runner" tests/bin/Debug/net48/IxraDex.Tests.dll -parallel none
    ;;
  start)
    dotnet build -nologo -v q src/IxraDex.csproj
    cd src/bin/Debug/net48
    if [ -n "${DISPLAY:-}" ]; then mono IxraDex.exe
    else xvfb-run -a -s "-screen 0 1920x1080x24" mono IxraDex.exe; fi
    ;;
  *) echo "usage: $0 test|start" >&2; exit 2 ;;
esac
