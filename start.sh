#!/bin/bash
# Builds screen UID02202A and serves it at http://127.0.0.1:${PORT:-8080}/UID02202A.aspx:
# nginx in front of fastcgi-mono-server4, both in the foreground; Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
dotnet build UID02202A.csproj
WEB="$(pwd)/web"
mkdir -p "$WEB/App_Data"
if [ ! -f "$WEB/App_Data/IXLELIN.db" ]; then
    cat db/schema.sql stubs/schema.sql db/UID02202A.sql | sqlite3 "$WEB/App_Data/IXLELIN.db"
fi
TMP="$(mktemp -d)"
cat > "$TMP/nginx.conf" <<CONF
daemon off;
pid $TMP/nginx.pid;
error_log $TMP/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $TMP/body;
    fastcgi_temp_path $TMP/fastcgi;
    proxy_temp_path $TMP/proxy;
    uwsgi_temp_path $TMP/uwsgi;
    scgi_temp_path $TMP/scgi;
    server {
        listen 127.0.0.1:${PORT:-8080};
        root $WEB;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:9000 &
FASTCGI=$!
trap 'kill $FASTCGI 2>/dev/null; rm -rf "$TMP"' EXIT
nginx -p "$TMP" -e "$TMP/error.log" -c "$TMP/nginx.conf"
