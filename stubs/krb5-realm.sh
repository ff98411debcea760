#!/usr/bin/env bash
# Stand-in for a Windows domain: a local Kerberos realm (Debian's krb5-kdc and krb5-user) on
# loopback, so that Mono's SqlClient can make Integrated Security (SSPI) logins to the SQL Server
# stand-in. Its files live in a temporary folder (KRB5_CONFIG, KRB5_KDC_PROFILE), never in /etc.
# Usage: krb5-realm.sh DIR   - sets up the realm in DIR, starts the KDC, runs kinit for the
#                              current user and writes the variables a client needs to DIR/env.
set -euo pipefail
dir=$1
realm=CYDANIX.TEST
port=${KDC_PORT:-18088}
user=$(id -un)
mkdir -p "$dir"
cat > "$dir/krb5.conf" <<CONF
[libdefaults]
  default_realm = $realm
  dns_lookup_realm = false
  dns_lookup_kdc = false
  rdns = false
  dns_canonicalize_hostname = false
[realms]
  $realm = {
    kdc = 127.0.0.1:$port
  }
[domain_realm]
  localhost = $realm
CONF
cat > "$dir/kdc.conf" <<CONF
[kdcdefaults]
  kdc_ports = $port
  kdc_tcp_ports = $port
[realms]
  $realm = {
    database_name = $dir/principal
    key_stash_file = $dir/stash
    acl_file = $dir/kadm5.acl
  }
[logging]
  kdc = FILE:$dir/kdc.log
CONF
: > "$dir/kadm5.acl"
export KRB5_CONFIG=$dir/krb5.conf KRB5_KDC_PROFILE=$dir/kdc.conf KRB5CCNAME=FILE:$dir/ccache
kdb5_util create -s -r "$realm" -P "$(head -c 24 /dev/urandom | base64)" > /dev/null
kadmin.local -q "addprinc -randkey $user" > /dev/null 2>&1
# SqlClient names the service MSSQLSvc/localhost:1433; GSSAPI imports it as a host-based
# service and asks the KDC for MSSQLSvc/localhost, so both are registered.
for spn in MSSQLSvc/localhost:1433 MSSQLSvc/localhost; do
  kadmin.local -q "addprinc -randkey $spn" > /dev/null 2>&1
done
kadmin.local -q "ktadd -k $dir/user.keytab $user" > /dev/null 2>&1
krb5kdc -P "$dir/kdc.pid"
for i in $(seq 50); do kinit -k -t "$dir/user.keytab" "$user" 2> /dev/null && break; sleep 0.2; done
klist -s
printf 'export KRB5_CONFIG=%s KRB5_KDC_PROFILE=%s KRB5CCNAME=%s\n' "$KRB5_CONFIG" "$KRB5_KDC_PROFILE" "$KRB5CCNAME" > "$dir/env"
