#!/usr/bin/env bash
# Builds the site, then serves it at http://127.0.0.1:8080 (nginx in front of fastcgi-mono-server4)
# with a local mail sink on 127.0.0.1:2525, until stopped. Run files go to run/ (git-ignored).
# Needs MariaDB running with db/schema.sql loaded (see README.md).
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
dotnet build src/OnlineCarRental.csproj
mkdir -p run/nginx
cat > run/nginx.conf <<CONF
daemon off;
pid nginx.pid;
error_log nginx-error.log;
events {}
http {
    access_log nginx-access.log;
    client_body_temp_path nginx/body;
    fastcgi_temp_path nginx/fastcgi;
    proxy_temp_path nginx/proxy;
    uwsgi_temp_path nginx/uwsgi;
    scgi_temp_path nginx/scgi;
    client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080;
        root $root/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; exit' INT TERM EXIT
/usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 > run/mail.log 2>&1 &
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
nginx -p "$root/run" -e "$root/run/nginx-error.log" -c "$root/run/nginx.conf" &
echo "Admin site: http://127.0.0.1:8080/Admin/AdminLogin.aspx"
wait
