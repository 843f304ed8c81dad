#!/usr/bin/env bash
# Builds the site and starts it on 127.0.0.1: MariaDB (sql-mode MSSQL), fastcgi-mono-server4 and nginx.
# Settings (environment): SITE_PORT (8080), DB_PORT (3307), FCGI_PORT (9000), RUN_DIR (.run), SITE_DIR (site).
# A new RUN_DIR gets a new database loaded from db/init.sql, db/schema.sql, db/views.sql and db/seed.sql.
# Stop it with scripts/stop.sh (same RUN_DIR).
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$(pwd)
SITE_PORT=${SITE_PORT:-8080}
DB_PORT=${DB_PORT:-3307}
FCGI_PORT=${FCGI_PORT:-9000}
RUN_DIR=$(mkdir -p "${RUN_DIR:-.run}" && cd "${RUN_DIR:-.run}" && pwd)
SITE=$(mkdir -p "${SITE_DIR:-site}" && cd "${SITE_DIR:-site}" && pwd)

if [ "${SKIP_BUILD:-}" != 1 ]; then
  dotnet build "$ROOT/RENVENIX.Web.csproj" -c Release -p:SiteDir="$SITE/" -nologo -v q
fi

# MariaDB
if [ ! -d "$RUN_DIR/db" ]; then
  mysql_install_db --user=mysql --datadir="$RUN_DIR/db" --lower-case-table-names=1 --auth-root-authentication-method=socket >"$RUN_DIR/db-init.log" 2>&1
  NEW_DB=1
fi
chown -R mysql "$RUN_DIR/db" 2>/dev/null || true
mysqld --user=mysql --datadir="$RUN_DIR/db" --socket="$RUN_DIR/db/db.sock" --port="$DB_PORT" --bind-address=127.0.0.1 \
  --sql-mode=MSSQL --lower-case-table-names=1 --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
  --pid-file="$RUN_DIR/db/db.pid" --log-error="$RUN_DIR/db/db.log" --skip-log-bin >/dev/null 2>&1 &
for i in $(seq 60); do mysqladmin --socket="$RUN_DIR/db/db.sock" ping >/dev/null 2>&1 && break; sleep 0.5; done
if [ "${NEW_DB:-}" = 1 ]; then
  mysql --socket="$RUN_DIR/db/db.sock" < db/init.sql
  cat db/schema.sql db/views.sql db/seed.sql | mysql --socket="$RUN_DIR/db/db.sock" --default-character-set=utf8mb4 renvenix
fi

# Site settings and folders for this start
sed -i -E "s/Server=127\.0\.0\.1;Port=[0-9]+;/Server=127.0.0.1;Port=$DB_PORT;/" "$SITE/web.config"
mkdir -p "$SITE/App_Data" "$SITE/oss"
touch "$SITE/App_Data/sensitive.txt"

# fastcgi-mono-server4 behind nginx
fastcgi-mono-server4 /applications=/:"$SITE/" /socket=tcp:127.0.0.1:"$FCGI_PORT" /printlog=false >"$RUN_DIR/fastcgi.log" 2>&1 &
echo $! > "$RUN_DIR/fastcgi.pid"
mkdir -p "$RUN_DIR/nginx"
cat > "$RUN_DIR/nginx.conf" <<CONF
$( [ "$(id -u)" = 0 ] && echo "user root;" )
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 256; }
http {
  access_log off;
  client_body_temp_path $RUN_DIR/nginx/body;
  fastcgi_temp_path $RUN_DIR/nginx/fastcgi;
  proxy_temp_path $RUN_DIR/nginx/proxy;
  uwsgi_temp_path $RUN_DIR/nginx/uwsgi;
  scgi_temp_path $RUN_DIR/nginx/scgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$SITE_PORT;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
CONF
nginx -c "$RUN_DIR/nginx.conf"

for i in $(seq 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$SITE_PORT/admin/login.aspx" || true)
  [ "$code" = 200 ] && break
  sleep 1
done
[ "$code" = 200 ] || { echo "site did not start: see $RUN_DIR/fastcgi.log" >&2; exit 1; }
echo "site: http://127.0.0.1:$SITE_PORT/admin/login.aspx"
