#!/usr/bin/env bash
# Sobe os stand-ins locais: PostgreSQL (Debian, como usuário postgres, dados numa pasta temporária)
# com o esquema do Painel, o proxy que faz o papel do SQL Server da matriz, e o web service do fisco
# (stubs/FiscoWs, em http://127.0.0.1:58080/).
# Bancos: "blocox" (criado uma vez; painel.sh põe nele os dados de exemplo) e "blocox_teste" (recriado a cada vez).
set -euo pipefail
aqui=$(cd "$(dirname "$0")" && pwd)
raiz=$(dirname "$aqui")
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
PGDATA=${BLOCOX_PGDATA:-/tmp/blocox-pg}
PGPORT=${BLOCOX_PG_PORTA:-55432}
PROXY=${BLOCOX_PROXY_PORTA:-51433}
pg() { su postgres -s /bin/sh -c "$*"; }

if ! pg "$PGBIN/pg_ctl -D $PGDATA status" >/dev/null 2>&1; then
    rm -rf "$PGDATA" && mkdir -p "$PGDATA" && chown postgres "$PGDATA"
    pg "$PGBIN/initdb -D $PGDATA -A trust -U postgres -E UTF8" >/dev/null
    pg "$PGBIN/pg_ctl -D $PGDATA -o '-p $PGPORT -k /tmp -c listen_addresses=127.0.0.1' -l $PGDATA/log -w start" >/dev/null
fi

psql_() { "$PGBIN/psql" -h 127.0.0.1 -p "$PGPORT" -U postgres -v ON_ERROR_STOP=1 -q "$@"; }
if ! psql_ -d blocox -c "select 1" >/dev/null 2>&1; then
    psql_ -d postgres -c "CREATE DATABASE blocox"
    psql_ -d blocox -f "$raiz/BlocoX_PAF_ECF/banco/BlocoX.sql"
fi
psql_ -d postgres -c "DROP DATABASE IF EXISTS blocox_teste WITH (FORCE)" -c "CREATE DATABASE blocox_teste"
psql_ -d blocox_teste -f "$raiz/BlocoX_PAF_ECF/banco/BlocoX.sql"

if ! (exec 3<>/dev/tcp/127.0.0.1/$PROXY) 2>/dev/null; then
    nohup python3 "$aqui/sqlserver_proxy.py" "$PROXY" "$PGPORT" >/tmp/blocox-proxy.log 2>&1 &
    for _ in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$PROXY) 2>/dev/null && break; sleep 0.1; done
fi

WS=${BLOCOX_WS_PORTA:-58080}
if ! (exec 3<>/dev/tcp/127.0.0.1/$WS) 2>/dev/null; then
    dotnet build "$aqui/FiscoWs/FiscoWs.csproj" -v q -nologo >/dev/null
    nohup mono "$aqui/FiscoWs/bin/Debug/net48/FiscoWs.exe" "http://127.0.0.1:$WS/" >/tmp/blocox-ws.log 2>&1 &
    for _ in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/$WS) 2>/dev/null && break; sleep 0.1; done
fi
