# Funções do PostgreSQL local (porta 55432, pasta /tmp/repositorio-pg, fora do checkout para que o
# usuário postgres a alcance), usadas por test.sh e start.sh.
PG_DIR=/tmp/repositorio-pg
PG_PORTA=55432

como_postgres() {
    if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi
}

inicia_postgres() {
    if [ ! -f "$PG_DIR/PG_VERSION" ]; then
        mkdir -p "$PG_DIR"
        [ "$(id -u)" = 0 ] && chown postgres "$PG_DIR"
        como_postgres initdb -D "$PG_DIR" -U postgres -A trust -E UTF8 >/dev/null
    fi
    if ! como_postgres pg_ctl -D "$PG_DIR" status >/dev/null 2>&1; then
        como_postgres pg_ctl -D "$PG_DIR" -l "$PG_DIR/log" -o "-c listen_addresses=127.0.0.1 -p $PG_PORTA -k $PG_DIR" -w start >/dev/null
    fi
}

psql_local() {
    PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -p "$PG_PORTA" -U postgres -v ON_ERROR_STOP=1 -q "$@"
}

# cria_banco NOME [recriar]: cria o papel e o banco com o esquema; com "recriar", apaga antes.
cria_banco() {
    psql_local -d postgres -tAc "select 1 from pg_roles where rolname = 'repositorio'" | grep -q 1 ||
        psql_local -d postgres -c "create role repositorio login password 'repositorio'"
    if [ "${2:-}" = recriar ]; then
        psql_local -d postgres -c "drop database if exists $1"
    fi
    if ! psql_local -d postgres -tAc "select 1 from pg_database where datname = '$1'" | grep -q 1; then
        psql_local -d postgres -c "create database $1 owner repositorio"
        psql_local -d "$1" -U repositorio -f db/schema.sql >/dev/null
    fi
}

# Servidores substitutos (stubs/Servidores): licenças, API do banco e PEF, na porta 55480.
inicia_servidores() {
    if [ -f .servico/Servidores.pid ] && kill -0 "$(cat .servico/Servidores.pid)" 2>/dev/null; then return; fi
    mkdir -p .servico
    mono stubs/Servidores/bin/Debug/net48/Servidores.exe 55480 > .servico/Servidores.log 2>&1 &
    echo $! > .servico/Servidores.pid
    for _ in $(seq 1 50); do
        grep -q "Servidores substitutos" .servico/Servidores.log && return
        sleep 0.2
    done
}
