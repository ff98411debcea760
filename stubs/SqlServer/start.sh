#!/usr/bin/env bash
# Starts the SQL Server stand-in (Program.cs) and what it needs: MariaDB in its own data folder on
# loopback, holding the project's database "Enrollment" with the schema files the project ships,
# one account for SQL logins (user cydanix, password cydanix) and one for Windows logins; and the
# local Kerberos realm (../krb5-realm.sh). stop.sh ends what this starts. The variables a client
# needs are written to $CYDANIX_STUBS/env.
set -euo pipefail
export PATH="$PATH:/usr/sbin:/sbin"
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
dir=${CYDANIX_STUBS:-${TMPDIR:-/tmp}/cydanix-stubs}
mariadb_port=${MARIADB_PORT:-3307}
windows_password=$(head -c 18 /dev/urandom | base64 | tr -d '/+=')
me=$(id -un)

bash "$here/stop.sh"
rm -rf "$dir"
mkdir -p "$dir"

mariadb-install-db --no-defaults --datadir="$dir/mariadb" --user="$me" --auth-root-authentication-method=normal > "$dir/mariadb-install.log" 2>&1
mariadbd --no-defaults --datadir="$dir/mariadb" --socket="$dir/mariadb.sock" --port="$mariadb_port" --bind-address=127.0.0.1 \
  --skip-name-resolve --user="$me" --pid-file="$dir/mariadb.pid" --log-error="$dir/mariadb.log" > "$dir/mariadb.out" 2>&1 &
sql() { mariadb --no-defaults --socket="$dir/mariadb.sock" -u root "$@"; }
for i in $(seq 150); do sql -e 'SELECT 1' > /dev/null 2>&1 && break; sleep 0.2; done
sql <<SQL
CREATE DATABASE Enrollment CHARACTER SET utf8mb4;
CREATE USER 'cydanix'@'127.0.0.1' IDENTIFIED BY 'cydanix';
CREATE USER 'windows'@'127.0.0.1' IDENTIFIED BY '$windows_password';
GRANT ALL ON Enrollment.* TO 'cydanix'@'127.0.0.1', 'windows'@'127.0.0.1';
SQL
for schema in "$root"/CydaNix.Security/sql/*.sql "$root"/CydaNix.Data/sql/*.sql; do
  sql Enrollment < "$schema"
done

bash "$here/../krb5-realm.sh" "$dir/krb5"

dotnet build "$here/SqlServer.csproj" -v q -nologo -o "$dir/bin" > "$dir/build.log" || { cat "$dir/build.log"; exit 1; }
SQLSERVER_PORT=1433 SQLBROWSER_PORT=1434 MARIADB_PORT=$mariadb_port MARIADB_WINDOWS_USER=windows \
  MARIADB_WINDOWS_PASSWORD=$windows_password dotnet "$dir/bin/SqlServer.dll" > "$dir/sqlserver.log" 2>&1 &
echo $! > "$dir/sqlserver.pid"
for i in $(seq 100); do (exec 3<> /dev/tcp/127.0.0.1/1433) 2> /dev/null && break; sleep 0.2; done
(exec 3<> /dev/tcp/127.0.0.1/1433) 2> /dev/null || { cat "$dir/sqlserver.log"; exit 1; }

{ cat "$dir/krb5/env"; echo "export MONO_IOMAP=all"; } > "$dir/env"
