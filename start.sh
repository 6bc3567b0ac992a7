#!/bin/sh
# Serves the site on http://127.0.0.1:$PORT/ (8080 by default): nginx in front of Mono's FastCGI server.
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=$((PORT + 1))
T=$(mktemp -d)
cat > "$T/nginx.conf" <<END
pid $T/nginx.pid;
error_log $T/error.log;
events {}
http {
  access_log $T/access.log;
  client_body_temp_path $T;
  server {
    listen 127.0.0.1:$PORT;
    root $PWD/src;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
END
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$FCGI_PORT & M=$!
nginx -c "$T/nginx.conf" -g 'daemon off;' & N=$!
trap exit INT TERM
trap 'kill $M $N; rm -rf "$T"' EXIT
wait
