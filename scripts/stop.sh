#!/usr/bin/env bash
# Stops what scripts/start.sh started (same RUN_DIR setting).
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN_DIR=${RUN_DIR:-$ROOT/run}
[ -f "$RUN_DIR/nginx.pid" ] && nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR" -s stop 2>/dev/null
for p in fcgi standin; do
    [ -f "$RUN_DIR/$p.pid" ] && kill "$(cat "$RUN_DIR/$p.pid")" 2>/dev/null
    rm -f "$RUN_DIR/$p.pid"
done
exit 0
