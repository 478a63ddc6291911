#!/bin/sh
# Stand-in for SQL Server: the local PostgreSQL that the application uses in its place.
# Installs Debian's postgresql if it is missing, starts its cluster, sets the postgres role's password.
# Safe to run twice.
set -e
if ! command -v pg_lsclusters >/dev/null 2>&1; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q postgresql
fi
cluster=$(pg_lsclusters -h | head -n 1)
version=$(echo "$cluster" | awk '{print $1}')
name=$(echo "$cluster" | awk '{print $2}')
if ! pg_lsclusters -h | grep -q online; then
    pg_ctlcluster "$version" "$name" start
fi
su postgres -c "psql -q -c \"ALTER ROLE postgres PASSWORD 'postgres'\""
