#!/bin/bash
# Starts what the service needs: the SQL Server stand-in, the Mono FastCGI server with the
# web application in src/, and nginx on 127.0.0.1:8080. Stays in the foreground; Ctrl-C ends all.
# Build first: dotnet build ElvaRio.slnx
root="$(cd "$(dirname "$0")/.." && pwd)"
run="${ELVARIO_RUN:-/tmp/elvario}"
mkdir -p "$run"
pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT
trap 'exit 0' INT TERM
dotnet "$root/stubs/SqlServer/bin/SqlServer.dll" "$root/stubs/SqlServer" & pids+=($!)
cd "$run"
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9031 & pids+=($!)
sed "s|@ROOT@|$root|g; s|@RUN@|$run|g" "$root/host/nginx.conf" > "$run/nginx.conf"
nginx -c "$run/nginx.conf" -g "daemon off;" & pids+=($!)
wait -n
