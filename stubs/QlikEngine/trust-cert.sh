#!/usr/bin/env bash
# Stand-in Qlik Sense server for local runs and tests: makes this machine trust the stand-in's
# self-signed TLS certificate (localhost, 127.0.0.1, ::1), so https/wss connections to it validate.
# Usage: stubs/QlikEngine/trust-cert.sh [CERT_DIR]   (default: stubs/QlikEngine/cert, the stand-in's default --cert-dir)
# Makes the certificate first if the stand-in has not made it yet; needs root (or sudo) for the CA store.
set -euo pipefail
dir="${1:-$(cd "$(dirname "$0")" && pwd)/cert}"
mkdir -p "$dir"
if [ ! -f "$dir/standin.crt" ] || [ ! -f "$dir/standin.key" ]; then
  openssl req -x509 -newkey rsa:2048 -sha256 -days 1825 -nodes -subj "/CN=localhost" \
    -keyout "$dir/standin.key" -out "$dir/standin.crt" \
    -addext "subjectAltName=DNS:localhost,IP:127.0.0.1,IP:::1" \
    -addext "basicConstraints=critical,CA:TRUE,pathlen:0" -addext "extendedKeyUsage=serverAuth" 2>/dev/null
fi
sudo_cmd=""
[ "$(id -u)" -ne 0 ] && sudo_cmd="sudo"
$sudo_cmd cp "$dir/standin.crt" /usr/local/share/ca-certificates/qlik-standin.crt
$sudo_cmd update-ca-certificates >/dev/null
echo "trusted $dir/standin.crt"
