#!/usr/bin/env bash
# Stops what scripts/start.sh started (same RUN_DIR, default .run).
cd "$(dirname "$0")/.."
RUN_DIR=${RUN_DIR:-.run}
[ -f "$RUN_DIR/nginx.pid" ] && kill "$(cat "$RUN_DIR/nginx.pid")" 2>/dev/null
[ -f "$RUN_DIR/fastcgi.pid" ] && kill "$(cat "$RUN_DIR/fastcgi.pid")" 2>/dev/null
[ -f "$RUN_DIR/db/db.pid" ] && kill "$(cat "$RUN_DIR/db/db.pid")" 2>/dev/null
sleep 1
exit 0
