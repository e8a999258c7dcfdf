#!/usr/bin/env bash
# Compila a solução e roda todos os testes no banco repositorio_teste, recriado do db/schema.sql.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
source db/postgres.sh
inicia_postgres
cria_banco repositorio_teste recriar
dotnet build Repositorio.sln -nologo -v q
[ -f .servico/Servidores.pid ] && kill -0 "$(cat .servico/Servidores.pid)" 2>/dev/null || trap 'kill "$(cat .servico/Servidores.pid)" 2>/dev/null || true' EXIT
inicia_servidores
dotnet test tests/Repositorio.Tests.csproj --no-build -nologo
