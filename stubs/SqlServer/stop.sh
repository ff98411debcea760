#!/usr/bin/env bash
# Ends what start.sh started (the SQL Server stand-in, MariaDB, the Kerberos KDC), by process id.
dir=${CYDANIX_STUBS:-${TMPDIR:-/tmp}/cydanix-stubs}
for pidfile in "$dir/sqlserver.pid" "$dir/mariadb.pid" "$dir/krb5/kdc.pid"; do
  if [ -f "$pidfile" ]; then
    pid=$(cat "$pidfile")
    kill "$pid" 2> /dev/null
    for i in $(seq 50); do kill -0 "$pid" 2> /dev/null || break; sleep 0.2; done
    rm -f "$pidfile"
  fi
done
exit 0
