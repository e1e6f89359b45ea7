#!/usr/bin/env bash
# Compila tudo (QuadaBex, DorvaRia, os stand-ins de stubs/ e os testes) e roda os testes sob Mono e Xvfb.
# Precisa do Firebird 3 rodando em 127.0.0.1:3050 (SYSDBA/masterkey) e do python3-aiosmtpd do Debian (ver .ci/run).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build QuadaBex.slnx -c Release
pacotes=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
MONO_IOMAP=all xvfb-run -a mono "$pacotes/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/QuadaBex.Tests/bin/Release/net48/QuadaBex.Tests.dll -noshadow
