#!/usr/bin/env bash
# Starts PostgreSQL 15 (standing in for SQL Server) on loopback, (re)creates the database orgchart with
# schema dbo first on its search path, loads Org/sql, points the setting FIHORGDB at it and runs the
# command given, by default the tests. Works as root on a clean machine and when run again.
set -euo pipefail
cd "$(dirname "$0")"

if [ ! -x /usr/lib/postgresql/15/bin/postgres ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
pg_lsclusters -h | grep -q '^15 *main ' || pg_createcluster 15 main
pg_ctlcluster 15 main status >/dev/null || pg_ctlcluster 15 main start

psql_admin() { (cd /tmp && runuser -u postgres -- psql -X -q -v ON_ERROR_STOP=1 "$@"); }
psql_admin -c "drop database if exists orgchart with (force)"
psql_admin -c "do \$\$ begin if not exists (select from pg_roles where rolname = 'orgchart') then
	create role orgchart login password 'orgchart'; end if; end \$\$"
psql_admin -c "create database orgchart owner orgchart"
psql_admin -c "alter database orgchart set search_path = dbo, public"
PGPASSWORD=orgchart psql -X -q -v ON_ERROR_STOP=1 -h localhost -U orgchart -d orgchart -f Org/sql/orgchart.sql

export FIHORGDB="Host=localhost;Port=5432;Database=orgchart;Username=orgchart;Password=orgchart"
if [ $# -eq 0 ]; then
	set -- dotnet test Org.sln
fi
"$@"
