#!/usr/bin/env bash
# RINDS web: ./run.sh start   build, create the database if missing, serve http://127.0.0.1:8080/signin.aspx
#            ./run.sh test    start, then run the tests in tests/
#            ./run.sh stop    stop the site (the database keeps running)
set -e
cd "$(dirname "$0")"
top=$(pwd)
run=/tmp/rinds-run

database() {
    pg_ctlcluster 15 main start 2>/dev/null || true
    until pg_isready -h 127.0.0.1 -q; do sleep 1; done
    su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='rinds'\"" | grep -q 1 ||
        su postgres -c "psql -qc \"CREATE ROLE rinds LOGIN PASSWORD 'rinds'\""
    if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='rinds'\"" | grep -q 1; then
        su postgres -c "createdb -O rinds rinds"
        PGPASSWORD=rinds psql -h 127.0.0.1 -U rinds -d rinds -v ON_ERROR_STOP=1 -q -f stubs/oracle-compat.sql -f db/rinds.sql
    fi
}

stop() {
    [ -f $run/nginx.pid ] && kill "$(cat $run/nginx.pid)" 2>/dev/null || true
    pkill -f "fastcgi-mono-server4.*$top/src" 2>/dev/null || true
    sleep 1
}

start() {
    database
    dotnet build Rinds.csproj -nologo -v q
    stop
    mkdir -p $run
    cat > $run/nginx.conf <<CONF
daemon on; pid $run/nginx.pid; error_log $run/nginx.log;
events {}
http {
    access_log off; client_body_temp_path $run; fastcgi_temp_path $run; client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080; root $top/src;
        location /stubs/ { root $top; types { application/javascript js; } }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    nohup fastcgi-mono-server4 /applications=/:$top/src /socket=tcp:127.0.0.1:9000 > $run/fastcgi.log 2>&1 &
    nginx -c $run/nginx.conf
    for i in $(seq 1 120); do
        curl -sf -o /dev/null http://127.0.0.1:8080/signin.aspx && { echo "RINDS at http://127.0.0.1:8080/signin.aspx"; return 0; }
        sleep 1
    done
    echo "site did not start: see $run/fastcgi.log" >&2; return 1
}

case "$1" in
    start) start ;;
    stop) stop ;;
    test) start; dotnet test tests/Rinds.Tests.csproj ;;
    *) echo "usage: $0 start|test|stop" >&2; exit 2 ;;
esac
