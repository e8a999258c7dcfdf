#!/usr/bin/env bash
# Compila a solução e roda todos os testes no banco repositorio_teste, recriado do db/schema.sql.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
source db/postgres.sh
inicia_postgres
cria_banco repositorio_teste recriar
dotnet build Repositorio.sln -nologo -v q
dotnet test tests/Repositorio.Tests.csproj --no-build -nologo
