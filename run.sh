#!/usr/bin/env bash
# start [PORT]: installs what is missing, builds, lays the stand-in DNN site out in site/ and starts it
#               with the SQL Server stand-in, all on 127.0.0.1; prints the site's URL.
# test:         start, then the tests against it, then stop.
# stop:         ends what start began.
set -euo pipefail
cd "$(dirname "$0")"
SITE=$PWD/site PORT=${2:-${PORT:-8080}} FASTCGI_PORT=${FASTCGI_PORT:-9000}
export MONO_IOMAP=all

install() {
    local missing=""
    for package in mono-devel mono-fastcgi-server4 nginx-light; do
        dpkg -s $package >/dev/null 2>&1 || missing="$missing $package"
    done
    if [ -n "$missing" ]; then
        apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
    fi
    [ -d node_modules/jquery ] || npm install --no-audit --no-fund --silent
}

layout() {
    dotnet build tests -nologo -v q
    dotnet build stubs/SqlServer -nologo -v q
    mkdir -p "$SITE/bin" "$SITE/App_Data" "$SITE/DesktopModules/CopySafePDF/images/copysafe-pdf" "$SITE/Resources/Shared/Scripts/jquery"
    cp -r stubs/DotNetNuke/Site/. "$SITE/"
    cp -n stubs/DotNetNuke/content.html "$SITE/App_Data/"
    cp src/bin/Debug/net48/*.dll "$SITE/bin/"
    (cd src && cp -r --parents *.ascx *.aspx *.dnn *.html App_LocalResources images Providers "$SITE/DesktopModules/CopySafePDF/")
    cp node_modules/jquery/dist/jquery.min.js "$SITE/Resources/Shared/Scripts/jquery/"
    sed -e "s#FASTCGI_PORT#$FASTCGI_PORT#; s#PORT;#$PORT;#; s#SITE#$SITE#" stubs/DotNetNuke/nginx.conf > "$SITE/nginx.conf"
}

stop() {
    for pid in "$SITE"/*.pid; do
        [ -f "$pid" ] && kill "$(cat "$pid")" 2>/dev/null || true
        rm -f "$pid"
    done
}

start() {
    install
    stop
    layout
    mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 1433 > "$SITE/sqlserver.log" 2>&1 & echo $! > "$SITE/sqlserver.pid"
    fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$SITE/fastcgi.log" 2>&1 & echo $! > "$SITE/fastcgi.pid"
    nginx -p "$SITE" -c "$SITE/nginx.conf"
    for _ in $(seq 60); do
        curl -sf -o /dev/null "http://127.0.0.1:$PORT/Default.aspx" && break
        sleep 2
    done
    echo "Site: http://127.0.0.1:$PORT/Default.aspx"
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test)
        start
        trap stop EXIT
        SITE_URL="http://127.0.0.1:$PORT/" dotnet test tests --no-build -nologo
        ;;
    *) echo "usage: bash run.sh start [PORT] | test | stop" >&2; exit 2 ;;
esac
