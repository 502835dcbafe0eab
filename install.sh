#!/usr/bin/env bash
# Installs what the site needs on Debian: Mono with its libraries, mono-fastcgi-server4, nginx, openssl.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-fastcgi-server4 nginx-light mono-devel ca-certificates-mono openssl curl >/dev/null
