#!/usr/bin/env bash
# Stands in for the Windows domain controller: a Samba AD DC (realm CORP.TEST, NetBIOS CORP, host dc1) on 127.0.0.1,
# provisioned and seeded once, with SYSVOL reachable as /corp.test/SysVol (and /corp.test/sysvol, as gPCFileSysPath spells it). Usage: dc.sh start|stop|run|env
set -u
S=${DC_STATE:-/var/lib/gpoadmin-dc}
CONF=$S/etc/smb.conf
PW='Corp-Admin-Pw1'
UPW='Corp-User-Pw1'
DN='DC=corp,DC=test'

pid() { local p; [ -f "$S/run/samba.pid" ] && p=$(tr -dc 0-9 < "$S/run/samba.pid") && [ -n "$p" ] && kill -0 "$p" 2>/dev/null && echo "$p"; }
up() { ldbsearch -H ldap://127.0.0.1 -s base -b '' dnsHostName >/dev/null 2>&1; }
st() { samba-tool "$@" -s "$CONF" 2>&1; }
sta() { st "$@" -H ldap://dc1.corp.test -U "Administrator%$PW" --use-kerberos=off; }

hosts() {
  grep -qE '^127\.0\.0\.1[[:space:]]+(.*[[:space:]])?dc1\.corp\.test([[:space:]]|$)' /etc/hosts ||
    { [ -z "$(tail -c1 /etc/hosts)" ] || echo >> /etc/hosts; echo '127.0.0.1 dc1 dc1.corp.test corp.test' >> /etc/hosts; }
}

conf() {
  cat > "$CONF" <<EOF
[global]
	netbios name = DC1
	workgroup = CORP
	realm = CORP.TEST
	server role = active directory domain controller
	server services = s3fs, rpc, nbt, wrepl, ldap, cldap, kdc, drepl, winbindd, ntp_signd, kcc
	interfaces = 127.0.0.1
	bind interfaces only = yes
	ldap server require strong auth = no
	private dir = $S/private
	lock directory = $S
	state directory = $S/state
	cache directory = $S/cache
	binddns dir = $S/bind-dns
	pid directory = $S/run
	log file = $S/log/samba.log
	logging = file
	max log size = 2000

[sysvol]
	path = $S/state/sysvol
	read only = No

[netlogon]
	path = $S/state/sysvol/corp.test/scripts
	read only = No
EOF
}

provision() {
  rm -rf "$S"; mkdir -p "$S/etc" "$S/run" "$S/log"; conf
  st domain provision --realm=CORP.TEST --domain=CORP --server-role=dc --host-name=dc1 --dns-backend=NONE \
    --adminpass="$PW" --targetdir="$S" > "$S/log/provision.log" || { tail -20 "$S/log/provision.log"; return 1; }
  conf
}

gpo() { # SMB (smbd + winbindd) may come up a little after LDAP
  local g; for _ in $(seq 30); do g=$(sta gpo create "$1") && break; sleep 1; done
  echo "$g" | grep -o '{[0-9A-F-]*}' | tail -1 | grep . || { echo "$g" >&2; return 1; }
}

seed() {
  local H="-H $S/private/sam.ldb" u sales it dis unl wmi P
  st domain passwordsettings set --max-pwd-age=0 --min-pwd-age=0 $H >/dev/null || return 1
  for u in OU=Sales OU=IT OU=Workstations,OU=IT; do st ou create "$u,$DN" $H >/dev/null || return 1; done
  st user create requestor1 "$UPW" --userou=OU=Sales --mail-address=requestor1@corp.test $H >/dev/null &&
  st user create approver1 "$UPW" --userou=OU=IT --mail-address=approver1@corp.test $H >/dev/null &&
  st user create executor1 "$UPW" --userou=OU=IT --mail-address=executor1@corp.test $H >/dev/null &&
  st user create user1 "$UPW" --mail-address=user1@corp.test $H >/dev/null &&
  st computer create WS01 --computerou=OU=Workstations,OU=IT $H >/dev/null || return 1
  sales=$(gpo 'Sales Policy') && it=$(gpo 'IT Security') && unl=$(gpo 'Unlinked Policy') && dis=$(gpo 'Disabled Settings Policy') || return 1
  st gpo setlink "OU=Sales,$DN" "$sales" $H >/dev/null &&
  st gpo setlink "$DN" "$it" --enforce $H >/dev/null &&
  st gpo setlink "OU=IT,$DN" "$it" $H >/dev/null &&
  st gpo setlink "OU=Workstations,OU=IT,$DN" "$dis" $H >/dev/null &&
  st gpo setinheritance "OU=Workstations,OU=IT,$DN" block $H >/dev/null || return 1
  P=$S/state/sysvol/corp.test/Policies/$it
  mkdir -p "$P/Machine/Microsoft/Windows NT/SecEdit"
  printf '[Unicode]\r\nUnicode=yes\r\n[System Access]\r\nMinimumPasswordLength = 10\r\nMaximumPasswordAge = 60\r\nPasswordComplexity = 1\r\n[Version]\r\nsignature="$CHICAGO$"\r\nRevision=1\r\n' |
    iconv -f UTF-8 -t UTF-16 > "$P/Machine/Microsoft/Windows NT/SecEdit/GptTmpl.inf"
  printf '[General]\r\nVersion=1\r\n' > "$P/GPT.INI"
  wmi='{7A1B2C3D-0000-4000-8000-00000000C0DE}'
  u='SELECT * FROM Win32_OperatingSystem WHERE ProductType = 1'
  ldbmodify $H >/dev/null <<EOF || return 1
dn: CN=$it,CN=Policies,CN=System,$DN
changetype: modify
replace: versionNumber
versionNumber: 1
-
replace: gPCMachineExtensionNames
gPCMachineExtensionNames: [{827D319E-6EAC-11D2-A4EA-00C04F79F83A}{803E14A0-B4FB-11D0-A0D0-00A0C90F574B}]

dn: CN=$dis,CN=Policies,CN=System,$DN
changetype: modify
replace: flags
flags: 3

dn: CN=$wmi,CN=SOM,CN=WMIPolicy,CN=System,$DN
changetype: add
objectClass: msWMI-Som
msWMI-Name: Workstations Only
msWMI-Parm1: Client operating systems
msWMI-Parm2: 1;3;10;${#u};WQL;root\CIMv2;$u;
msWMI-ID: $wmi
msWMI-Author: Administrator@corp.test
msWMI-CreationDate: 20260101000000.000000-000
msWMI-ChangeDate: 20260101000000.000000-000

dn: CN=$sales,CN=Policies,CN=System,$DN
changetype: modify
replace: gPCWQLFilter
gPCWQLFilter: [corp.test;$wmi;0]
EOF
}

link() { mkdir -p /corp.test "$S/run" "$S/log" && ln -sfn "$S/state/sysvol" /corp.test/SysVol && ln -sfn "$S/state/sysvol" /corp.test/sysvol; }

start() {
  hosts; link
  [ -n "$(pid)" ] && up && return 0
  local fresh=
  [ -f "$S/.seeded" ] || { stop; echo "dc: provisioning $S"; provision || return 1; fresh=1; }
  [ -n "$(pid)" ] || samba -D -s "$CONF" || return 1
  for _ in $(seq 120); do up && break; sleep 0.5; done
  up || { echo "dc: LDAP did not answer; see $S/log"; return 1; }
  if [ -n "$fresh" ]; then
    seed || { echo "dc: seeding failed"; stop; return 1; }
    touch "$S/.seeded"
  fi
  echo "dc: running (pid $(pid))"
}

stop() {
  local p; p=$(pid) || return 0
  kill "$p"; for _ in $(seq 60); do kill -0 "$p" 2>/dev/null || return 0; sleep 0.5; done
  kill -9 "$p"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  run) { [ -f "$S/.seeded" ] || start; } && stop && hosts && link && exec samba -i -s "$CONF" ;;
  env) printf 'export %s\n' GPOADMIN_DOMAIN=corp.test GPOADMIN_NETBIOS=CORP GPOADMIN_DC=dc1 GPOADMIN_USER=Administrator \
         "GPOADMIN_PASSWORD=$PW" "GPOADMIN_USER_PASSWORD=$UPW" ;;
  *) echo "usage: $0 start|stop|run|env" >&2; exit 2 ;;
esac
