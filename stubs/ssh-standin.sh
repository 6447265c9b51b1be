#!/bin/bash
# SSH side of the instrument stand-in: Debian's openssh-server on the stand-in addresses
# (default 127.0.0.2), the user and password of Peltalia/App.config (SshUser, SshPassword)
# and the runPreheat command. Run as root. Stop: kill $(cat /run/sshd-standin.pid)
set -e
here=$(cd "$(dirname "$0")" && pwd)
setting() { sed -n "s/.*key=\"$1\" *value=\"\([^\"]*\)\".*/\1/p" "$here/../Peltalia/App.config"; }
user=$(setting SshUser)
command -v sshd >/dev/null || [ -x /usr/sbin/sshd ] || (apt-get update -qq && apt-get install -y -qq openssh-server)
id "$user" >/dev/null 2>&1 || useradd -m -s /bin/sh "$user"
echo "$user:$(setting SshPassword)" | chpasswd
install -m 755 "$here/runPreheat" /usr/local/bin/runPreheat
ssh-keygen -A >/dev/null
mkdir -p /run/sshd
listen=()
for a in "${@:-127.0.0.2}"; do listen+=(-o "ListenAddress=$a"); done
/usr/sbin/sshd -p 22 "${listen[@]}" -o PasswordAuthentication=yes -o PidFile=/run/sshd-standin.pid
