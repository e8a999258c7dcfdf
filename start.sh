#!/usr/bin/env bash
# Compila, sobe o PostgreSQL local (banco repositorio, mantido entre as execuções) e inicia o
# serviço TaltaRix no mono-service, com o log de eventos numa pasta do checkout.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
source db/postgres.sh
inicia_postgres
cria_banco repositorio
dotnet build Repositorio.sln -nologo -v q
inicia_servidores

SERVICO="$(pwd)/.servico"
export MONO_EVENTLOG_TYPE="local:$(pwd)/.eventlog"
mkdir -p "$SERVICO" "$(pwd)/.eventlog"
if [ -f "$SERVICO/TaltaRix.lock" ]; then
    if kill -0 "$(cat "$SERVICO/TaltaRix.lock")" 2>/dev/null; then
        echo "O serviço já está rodando (pid $(cat "$SERVICO/TaltaRix.lock"))."
        exit 0
    fi
    rm -f "$SERVICO/TaltaRix.lock"
fi
BIN="$(pwd)/TaltaRix/bin/Debug/net48"
mono-service -l:"$SERVICO/TaltaRix.lock" -d:"$BIN" -m:TaltaRix "$BIN/TaltaRix.exe"
sleep 2

echo "Serviço TaltaRix iniciado (pid $(cat "$SERVICO/TaltaRix.lock"))."
echo "Arquivo de trava:  $SERVICO/TaltaRix.lock"
echo "Log de eventos:    $(pwd)/.eventlog/TaltaRix"
echo "Para parar:        kill -TERM \$(cat $SERVICO/TaltaRix.lock)"
echo "Servidores substitutos (licenças, banco, PEF) em http://127.0.0.1:55480/ (pid $(cat "$SERVICO/Servidores.pid"));"
echo "para parar:        kill \$(cat $SERVICO/Servidores.pid)"
