#!/usr/bin/env bash
# Starts the test SSH server: Debian's sshd on 127.0.0.1 (port 2222, or DRATANOR_TEST_SSHD_PORT) with a
# config, throw-away host key and pid file of its own in a state folder, and the local test user cmtest
# (password and key pair). Writes the details to <state folder>/server.env and prints that file's path
# as its last line. Runs as root; when the server already runs it changes nothing.
set -euo pipefail

PORT="${DRATANOR_TEST_SSHD_PORT:-2222}"
STATE=/tmp/dratanor-test-sshd
if [ "$PORT" != 2222 ]; then
    STATE="$STATE-$PORT"
fi
USER_NAME=cmtest
PASSWORD='cmtest-Passw0rd'

if [ -f "$STATE/sshd.pid" ] && [ -f "$STATE/server.env" ] \
    && kill -0 "$(cat "$STATE/sshd.pid")" 2>/dev/null \
    && grep -q sshd "/proc/$(cat "$STATE/sshd.pid")/cmdline" 2>/dev/null; then
    echo "$STATE/server.env"
    exit 0
fi

if [ ! -x /usr/sbin/sshd ]; then
    echo "/usr/sbin/sshd is missing: apt-get update && apt-get install -y --no-install-recommends openssh-server" >&2
    exit 1
fi

mkdir -p "$STATE"
chmod 700 "$STATE"
mkdir -p /run/sshd
chmod 755 /run/sshd

if ! id "$USER_NAME" >/dev/null 2>&1; then
    useradd --create-home --shell /bin/bash "$USER_NAME"
fi
echo "$USER_NAME:$PASSWORD" | chpasswd
HOME_DIR="$(getent passwd "$USER_NAME" | cut -d: -f6)"

if [ ! -f "$STATE/hostkey" ]; then
    ssh-keygen -q -t ed25519 -N '' -C dratanor-test-sshd -f "$STATE/hostkey"
fi
if [ ! -f "$STATE/id_cmtest" ]; then
    ssh-keygen -q -t ed25519 -N '' -C "$USER_NAME@dratanor-test" -f "$STATE/id_cmtest"
fi
mkdir -p "$HOME_DIR/.ssh"
cp "$STATE/id_cmtest.pub" "$HOME_DIR/.ssh/authorized_keys"
chmod 700 "$HOME_DIR/.ssh"
chmod 600 "$HOME_DIR/.ssh/authorized_keys"
chown -R "$USER_NAME:" "$HOME_DIR/.ssh"

cat > "$STATE/sshd_config" <<EOF
ListenAddress 127.0.0.1
Port $PORT
HostKey $STATE/hostkey
PidFile $STATE/sshd.pid
PasswordAuthentication yes
KbdInteractiveAuthentication yes
PubkeyAuthentication yes
AuthorizedKeysFile .ssh/authorized_keys
AllowTcpForwarding yes
UsePAM yes
PrintMotd no
Subsystem sftp /usr/lib/openssh/sftp-server
EOF

rm -f "$STATE/sshd.pid"
/usr/sbin/sshd -f "$STATE/sshd_config" -E "$STATE/sshd.log"
for _ in $(seq 50); do
    [ -s "$STATE/sshd.pid" ] && break
    sleep 0.1
done
if [ ! -s "$STATE/sshd.pid" ]; then
    echo "sshd did not start:" >&2
    cat "$STATE/sshd.log" >&2
    exit 1
fi

FINGERPRINT="$(ssh-keygen -l -E md5 -f "$STATE/hostkey.pub" | awk '{ print $2 }')"
cat > "$STATE/server.env" <<EOF
HOST=127.0.0.1
PORT=$PORT
USER=$USER_NAME
PASSWORD=$PASSWORD
PRIVATE_KEY=$STATE/id_cmtest
MD5_FINGERPRINT=${FINGERPRINT#MD5:}
EOF
echo "$STATE/server.env"
