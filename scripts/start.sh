#!/usr/bin/env bash
# Starts the site: the SQL Server stand-in (stubs/), fastcgi-mono-server4 serving the web folder, and nginx in front, all on 127.0.0.1.
# Settings (environment, with defaults): PORT=8080 (the site), DB_PORT=14330 (the stand-in; Web.config's
# ConnectionString names it), WEB_DIR=<repo>/web,
# DATA_DIR=<repo>/data (database files), RUN_DIR=<repo>/run (pids, sockets, logs).
set -eu
ROOT=$(cd "$(dirname "$0")/.." && pwd)
PORT=${PORT:-8080}
DB_PORT=${DB_PORT:-14330}
WEB_DIR=${WEB_DIR:-$ROOT/web}
DATA_DIR=${DATA_DIR:-$ROOT/data}
RUN_DIR=${RUN_DIR:-$ROOT/run}
mkdir -p "$RUN_DIR/tmp" "$DATA_DIR"
cd "$ROOT"

nohup mono "$ROOT/stubs/SqlServerStandIn/bin/SqlServerStandIn.exe" --port "$DB_PORT" --data "$DATA_DIR" --database DA \
    --script "$ROOT/db/schema.sql" --script "$ROOT/db/seed.sql" > "$RUN_DIR/standin.log" 2>&1 &
echo $! > "$RUN_DIR/standin.pid"
for i in $(seq 1 100); do grep -q listening "$RUN_DIR/standin.log" && break; sleep 0.2; done
grep -q listening "$RUN_DIR/standin.log" || { cat "$RUN_DIR/standin.log"; exit 1; }

export PATH="$ROOT/stubs/osql:$PATH"   # osql.exe (stubs/osql), which the upgrade and import pages start by name
rm -f "$RUN_DIR/fcgi.sock"
nohup fastcgi-mono-server4 /applications=/:"$WEB_DIR" /socket=unix:"$RUN_DIR/fcgi.sock" /printlog=false > "$RUN_DIR/fcgi.log" 2>&1 &
echo $! > "$RUN_DIR/fcgi.pid"

cat > "$RUN_DIR/nginx.conf" <<CONF
daemon on;
user root;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events {}
http {
    access_log off;
    client_max_body_size 100m;
    client_body_temp_path $RUN_DIR/tmp/body;
    fastcgi_temp_path $RUN_DIR/tmp/fastcgi;
    proxy_temp_path $RUN_DIR/tmp/proxy;
    uwsgi_temp_path $RUN_DIR/tmp/uwsgi;
    scgi_temp_path $RUN_DIR/tmp/scgi;
    fastcgi_read_timeout 600s;
    server {
        listen 127.0.0.1:$PORT;
        root $WEB_DIR;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass unix:$RUN_DIR/fcgi.sock;
        }
    }
}
CONF
for i in $(seq 1 100); do [ -S "$RUN_DIR/fcgi.sock" ] && break; sleep 0.2; done
nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR"
for i in $(seq 1 150); do curl -s -o /dev/null "http://127.0.0.1:$PORT/loginpre.aspx" && break; sleep 0.4; done
# Mono, once, does not re-raise Response.End's abort at the end of a page's catch block on the worker thread that served the
# first request, so that page renders on after its answer (an Ajax "True" followed by the whole page). Signed-out requests
# to a page that ends its response (BasePage answers them with the sign-in script) take that abort here, before any user.
for i in $(seq 1 40); do curl -s -o /dev/null "http://127.0.0.1:$PORT/jiance1.aspx"; done
echo "site: http://127.0.0.1:$PORT/login.aspx"
