#!/usr/bin/env bash
# Builds the site and the stand-ins, makes the certificates they need and serves them on loopback:
# the stand-ins (stubs/, http://127.0.0.1:8091/), then the site: mono-fastcgi-server4 (FastCGI on
# 127.0.0.1:9091) behind nginx (http://127.0.0.1:8090/).
# Run again to restart; `bash start.sh stop` stops what it started.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE=$ROOT/src/lormero/ConexaoNfe4
RUN=$ROOT/.run
PORT=8090
FCGI=9091
STUBS=8091

stop() {
  for p in "$RUN"/*.pid; do
    [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null || true
    rm -f "$p"
  done
  sleep 1
}
stop
[ "${1:-}" = stop ] && exit 0
mkdir -p "$RUN/nginx" "$SITE/Certificados" "$SITE/Arquivos"

dotnet build "$SITE" -nologo -v q
dotnet build "$ROOT/stubs" -nologo -v q -o "$RUN/stubs"

# Certificados autoassinados: o do site (LORMERO.CER em caminhoFisico, LORMERO.pfx na pasta do site)
# e o do cliente (Certificados/CERTIFICADO.PFX)
certificado() { # nome, .pfx, assunto, senha do .pfx
  [ -f "$2" ] && return
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "$3" \
    -keyout "$RUN/$1.key" -out "$SITE/Certificados/$1.CER" 2>/dev/null
  openssl pkcs12 -export -legacy -in "$SITE/Certificados/$1.CER" -inkey "$RUN/$1.key" \
    -out "$2" -passout "pass:$4"
}
certificado LORMERO "$SITE/LORMERO.pfx" "/CN=LORMERO/O=lormero" "<CERTIFICATE_PASSWORD>"
certificado CERTIFICADO "$SITE/Certificados/CERTIFICADO.PFX" "/CN=CLIENTE/O=lormero" "<CLIENT_CERTIFICATE_PASSWORD>"

# Os hosts fixos que o código chama apontam para os stand-ins, com HTTPS por uma CA local
HOSTS="www.nfe.fazenda.gov.br nfe.sefa.pr.gov.br homologacao.nfe.sefa.pr.gov.br www.gnre.pe.gov.br www.testegnre.pe.gov.br
  api.bb.com.br api.hm.bb.com.br oauth.bb.com.br oauth.hm.bb.com.br"
for h in $HOSTS; do
  grep -qE "^127\.0\.0\.1[[:space:]]+$h\$" /etc/hosts || echo "127.0.0.1 $h" >> /etc/hosts
done
# A CA e o certificado dos stand-ins ficam na máquina, fora do checkout: um só para todo clone
PKI=/var/lib/conexaonfe4
CA=/usr/local/share/ca-certificates/conexaonfe4-stubs.crt
mkdir -p "$PKI"
if [ ! -f "$PKI/ca.key" ] || ! cmp -s "$PKI/ca.crt" "$CA"; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=ConexaoNfe4 stubs CA $(date +%s)" \
    -keyout "$PKI/ca.key" -out "$PKI/ca.crt" 2>/dev/null
  cp "$PKI/ca.crt" "$CA"
  update-ca-certificates >/dev/null 2>&1
  cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null 2>&1
  rm -f "$PKI/stubs.crt"
fi
if [ ! -f "$PKI/stubs.crt" ]; then
  SAN=$(printf 'DNS:%s,' $HOSTS)
  openssl req -newkey rsa:2048 -nodes -subj "/CN=stubs" -keyout "$PKI/stubs.key" -out "$PKI/stubs.csr" 2>/dev/null
  openssl x509 -req -in "$PKI/stubs.csr" -CA "$PKI/ca.crt" -CAkey "$PKI/ca.key" -CAcreateserial -days 3650 \
    -extfile <(printf 'subjectAltName=%s\nextendedKeyUsage=serverAuth' "${SAN%,}") -out "$PKI/stubs.crt" 2>/dev/null
fi

nohup dotnet "$RUN/stubs/Stubs.dll" $STUBS "$PKI/stubs.crt" "$PKI/stubs.key" > "$RUN/stubs.log" 2>&1 &
echo $! > "$RUN/stubs.pid"

cat > "$RUN/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx/error.log;
events { worker_connections 256; }
http {
  access_log off;
  client_body_temp_path $RUN/nginx/body;
  fastcgi_temp_path $RUN/nginx/fastcgi;
  proxy_temp_path $RUN/nginx/proxy;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_read_timeout 600s;
      fastcgi_pass 127.0.0.1:$FCGI;
    }
  }
}
CONF

cd "$SITE"
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI \
  > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
nginx -c "$RUN/nginx.conf"

for i in $(seq 1 120); do
  if curl -s -o /dev/null "http://127.0.0.1:$STUBS/" && curl -sf -o /dev/null "http://127.0.0.1:$PORT/Conexao.asmx?wsdl"; then
    echo "ConexaoNfe4 em http://127.0.0.1:$PORT/"
    exit 0
  fi
  sleep 1
done
echo "o site ou os stand-ins não responderam; veja $RUN/fastcgi.log e $RUN/stubs.log" >&2
exit 1
