#!/usr/bin/env bash
# Starts the local MariaDB server (installed with: apt-get install mariadb-server), creates the
# program's two databases and its user, and loads the SQL files the project ships:
# LorvaDor/sql/*.sql into welvonex, JalveZo/sql/*.sql into the DatabaseContext database.
set -e
cd "$(dirname "$0")/.."
conf=/etc/mysql/mariadb.conf.d/99-lorvador.cnf
if [ ! -f "$conf" ]; then
    printf '[mysqld]\nlower_case_table_names=1\n' > "$conf"
    service mariadb stop >/dev/null 2>&1 || true
fi
service mariadb status >/dev/null 2>&1 || service mariadb start
mariadb <<SQL
CREATE DATABASE IF NOT EXISTS welvonex;
CREATE DATABASE IF NOT EXISTS talvonor;
CREATE USER IF NOT EXISTS 'lorvador'@'localhost' IDENTIFIED BY 'lorvador';
GRANT ALL PRIVILEGES ON welvonex.* TO 'lorvador'@'localhost';
GRANT ALL PRIVILEGES ON talvonor.* TO 'lorvador'@'localhost';
SQL
for f in LorvaDor/sql/*.sql; do [ -f "$f" ] && mariadb welvonex < "$f"; done
for f in JalveZo/sql/*.sql; do [ -f "$f" ] && mariadb talvonor < "$f"; done
echo "MariaDB is up: databases welvonex and talvonor"
