#!/usr/bin/env bash
# Builds the web application, makes its database from App_Data/Ixlelin.sql if it is not there, and serves
# the page UID02813B.aspx with Debian's mono-fastcgi-server4 behind Debian's nginx on 127.0.0.1:${PORT:-8080}.
set -eo pipefail
cd "$(dirname "$0")"
WEB=$(pwd)/src/Ixlelin.MOM
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
dotnet build "$WEB/Ixlelin.MOM.csproj" -nologo -v q
[ -f "$WEB/App_Data/Ixlelin.db" ] || sqlite3 "$WEB/App_Data/Ixlelin.db" < "$WEB/App_Data/Ixlelin.sql"

RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events { worker_connections 64; }
http {
    access_log off;
    client_body_temp_path $RUN;
    fastcgi_temp_path $RUN;
    server {
        listen 127.0.0.1:$PORT;
        root $WEB;
        location / {
            return 404;
        }
        location ~ \.aspx\$ {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FCGI_PORT &
FCGI=$!
trap 'kill $FCGI 2>/dev/null; rm -rf "$RUN"' EXIT
echo "UID02813B: http://127.0.0.1:$PORT/UID02813B.aspx?ZZLiveBlock=DEMO-LIVE-BLOCK"
nginx -c "$RUN/nginx.conf" -g 'daemon off;'
