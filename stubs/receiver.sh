#!/bin/bash
# Stand-in for the receiver (a device, not rebuilt here): Debian's vsftpd (FTP, port 21) and
# inetutils-telnetd under openbsd-inetd (Telnet, port 23) on 127.0.0.1, with a user of its own
# whose shell prompt is "# ", and the receiver's folder of recordings
# /tmp/usb/sda1/brilavel/video. Point a connection at 127.0.0.1 with this user and password.
#   stubs/receiver.sh start | stop
set -e
RECEIVER_USER=${RECEIVER_USER:-receiver}
RECEIVER_PASSWORD=${RECEIVER_PASSWORD:-receiver}
STATE=/tmp/receiver-stub

stop() {
  [ -f $STATE/vsftpd.pid ] && kill "$(cat $STATE/vsftpd.pid)" 2>/dev/null || true
  [ -f $STATE/inetd.pid ] && kill "$(cat $STATE/inetd.pid)" 2>/dev/null || true
  rm -f $STATE/*.pid
}

start() {
  stop
  mkdir -p $STATE /var/run/vsftpd/empty
  id "$RECEIVER_USER" >/dev/null 2>&1 || useradd -m -s /bin/sh "$RECEIVER_USER"
  echo "$RECEIVER_USER:$RECEIVER_PASSWORD" | chpasswd
  home=$(getent passwd "$RECEIVER_USER" | cut -d: -f6)
  printf 'PS1="# "\nexport PS1\n' > "$home/.profile"
  mkdir -p /tmp/usb/sda1/brilavel/video
  chown -R "$RECEIVER_USER" /tmp/usb
  cat > $STATE/vsftpd.conf <<CONF
listen=YES
listen_address=127.0.0.1
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
pasv_enable=YES
pasv_min_port=40000
pasv_max_port=40100
seccomp_sandbox=NO
secure_chroot_dir=/var/run/vsftpd/empty
pam_service_name=vsftpd
background=NO
CONF
  vsftpd $STATE/vsftpd.conf >$STATE/vsftpd.log 2>&1 &
  echo $! > $STATE/vsftpd.pid
  echo "127.0.0.1:telnet stream tcp nowait root /usr/sbin/telnetd telnetd" > $STATE/inetd.conf
  /usr/sbin/inetd -d $STATE/inetd.conf >$STATE/inetd.log 2>&1 &
  echo $! > $STATE/inetd.pid
  for i in $(seq 1 50); do
    (exec 3<>/dev/tcp/127.0.0.1/21) 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/23) 2>/dev/null && return 0
    sleep 0.2
  done
  echo "receiver stand-in did not start" >&2; cat $STATE/*.log >&2; return 1
}

"${1:-start}"
