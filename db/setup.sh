#!/usr/bin/env bash
# Sets up the PostgreSQL databases the program uses (PostgreSQL stands in for SQL Server here).
#
#   bash db/setup.sh            start cluster 15/main if down, make role welledex and the databases
#                               welledex_core, welledex_pyramid, welledex_hatra if missing, apply the
#                               schemas, and re-create the Pyramid stand-in (schema dbo) from scratch
#   bash db/setup.sh --reset    the same, then empty the project's own tables (InvoiceSendQueue,
#                               InvoiceCheckQueue, InvoiceSendHistory, STITransactions, GeneralSettings,
#                               InvoiceContents, ProductContents)
#   bash db/setup.sh --seed     the same, then queue the stand-in invoices in STITransactions
#                               (dbo.STIQueueInvoices('all')); may be combined with --reset
#
# Idempotent; run as root (or as postgres) on a machine with the postgresql-15 package; needs no stdin.
# Connection strings the programs use:
#   Host=127.0.0.1;Port=5432;Database=welledex_core;Username=welledex;Password=welledex  (and _pyramid, _hatra)
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
PG_VERSION=15
PG_CLUSTER=main
PG_HOST=127.0.0.1
PG_PORT=5432
APP_ROLE=welledex
APP_PASSWORD=welledex
DB_CORE=welledex_core
DB_PYRAMID=welledex_pyramid
DB_HATRA=welledex_hatra

CORE_SQL="$ROOT/src/Welledex.FinancialTools.Core/Database/core.sql"
PYRAMID_SQL="$ROOT/src/Welledex.FinancialTools.Modules.Pyramid/Database/pyramid.sql"
PYRAMID_HOST_SQL="$ROOT/stubs/PyramidDatabase/pyramid-host.sql"
HATRA_SQL="$ROOT/src/Welledex.FinancialTools.Modules.Hatra/Database/hatra.sql"

RESET=0
SEED=0
for arg in "$@"; do
    case "$arg" in
        --reset) RESET=1 ;;
        --seed) SEED=1 ;;
        -h|--help) awk 'NR > 1 && !/^#/ { exit } NR > 1 { sub(/^# ?/, ""); print }' "${BASH_SOURCE[0]}"; exit 0 ;;
        *) echo "setup.sh: unknown argument: $arg" >&2; exit 2 ;;
    esac
done

log() { echo "[db/setup] $*"; }

for f in "$CORE_SQL" "$PYRAMID_SQL" "$PYRAMID_HOST_SQL" "$HATRA_SQL"; do
    [ -f "$f" ] || { echo "setup.sh: missing $f" >&2; exit 1; }
done

# psql as the postgres superuser over the local socket (peer authentication).
as_postgres() {
    if [ "$(id -un)" = postgres ]; then
        "$@"
    elif command -v runuser >/dev/null 2>&1; then
        (cd / && runuser -u postgres -- "$@")
    else
        (cd / && su postgres -s /bin/sh -c "$(printf '%q ' "$@")")
    fi
}
pg_admin() { as_postgres psql -X -q -v ON_ERROR_STOP=1 -p "$PG_PORT" -d "${PG_ADMIN_DB:-postgres}" "$@" </dev/null; }
# psql as the application role over TCP, the way the programs connect.
pg_app() {
    local db="$1"; shift
    PGPASSWORD="$APP_PASSWORD" PGOPTIONS="-c client_min_messages=warning" psql -X -q -v ON_ERROR_STOP=1 -h "$PG_HOST" -p "$PG_PORT" -U "$APP_ROLE" -d "$db" "$@" </dev/null
}

# 1. The cluster.
if ! command -v pg_ctlcluster >/dev/null 2>&1; then
    echo "setup.sh: pg_ctlcluster not found: install postgresql-$PG_VERSION (apt-get install -y postgresql-$PG_VERSION)" >&2
    exit 1
fi
if ! pg_lsclusters -h 2>/dev/null | awk -v v="$PG_VERSION" -v c="$PG_CLUSTER" '$1==v && $2==c {found=1} END {exit !found}'; then
    echo "setup.sh: cluster $PG_VERSION/$PG_CLUSTER does not exist (pg_createcluster $PG_VERSION $PG_CLUSTER)" >&2
    exit 1
fi
if ! pg_lsclusters -h | awk -v v="$PG_VERSION" -v c="$PG_CLUSTER" '$1==v && $2==c && $4 ~ /online/ {up=1} END {exit !up}'; then
    log "starting cluster $PG_VERSION/$PG_CLUSTER"
    pg_ctlcluster "$PG_VERSION" "$PG_CLUSTER" start
fi
for _ in $(seq 1 60); do
    if pg_isready -q -h "$PG_HOST" -p "$PG_PORT"; then break; fi
    sleep 1
done
pg_isready -q -h "$PG_HOST" -p "$PG_PORT" || { echo "setup.sh: PostgreSQL is not ready on $PG_HOST:$PG_PORT" >&2; exit 1; }

# 2. Role and databases.
pg_admin -c "DO \$\$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = '$APP_ROLE') THEN
        CREATE ROLE $APP_ROLE LOGIN PASSWORD '$APP_PASSWORD';
    ELSE
        ALTER ROLE $APP_ROLE LOGIN PASSWORD '$APP_PASSWORD';
    END IF;
END
\$\$"
for db in "$DB_CORE" "$DB_PYRAMID" "$DB_HATRA"; do
    if [ "$(pg_admin -Atc "SELECT 1 FROM pg_database WHERE datname = '$db'")" != 1 ]; then
        log "creating database $db"
        pg_admin -c "CREATE DATABASE $db OWNER $APP_ROLE ENCODING 'UTF8' TEMPLATE template0"
    fi
    pg_admin -c "ALTER DATABASE $db OWNER TO $APP_ROLE"
    # public schema owned by the role, so it can create there (PostgreSQL 15 no longer lets everyone).
    PG_ADMIN_DB="$db" pg_admin -c "ALTER SCHEMA public OWNER TO $APP_ROLE"
done

# 3. Schemas (as the application role, which so owns every object).
log "applying core.sql to $DB_CORE"
pg_app "$DB_CORE" -f "$CORE_SQL"
log "applying pyramid.sql and the Pyramid stand-in to $DB_PYRAMID"
pg_app "$DB_PYRAMID" -f "$PYRAMID_SQL"
pg_app "$DB_PYRAMID" -f "$PYRAMID_HOST_SQL"
log "applying hatra.sql to $DB_HATRA"
pg_app "$DB_HATRA" -f "$HATRA_SQL"

# 4. Options.
if [ "$RESET" = 1 ]; then
    log "emptying the project's tables"
    pg_app "$DB_CORE" -c 'TRUNCATE public."InvoiceSendQueue", public."InvoiceCheckQueue", public."InvoiceSendHistory"'
    pg_app "$DB_PYRAMID" -c 'TRUNCATE public."STITransactions", public."GeneralSettings"'
    pg_app "$DB_HATRA" -c 'TRUNCATE public."InvoiceContents", public."ProductContents" RESTART IDENTITY'
fi
if [ "$SEED" = 1 ]; then
    added="$(pg_app "$DB_PYRAMID" -Atc "SELECT dbo.STIQueueInvoices('all')")"
    log "queued $added stand-in invoices in STITransactions"
fi
log "done"
