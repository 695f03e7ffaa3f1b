#!/usr/bin/env bash
# Starts on this machine what the project talks to, runs the command given to it with stubs/ on PATH
# (for the cmd.exe and nslookup stand-ins), then stops what it started, by process id:
# - a private MariaDB on 127.0.0.1 port 1188 with two databases: chengxu, the program registry
#   (Update/schema.sql and sample.sql), and fuwushang, behind the SQL Server stand-in;
# - the SQL Server stand-in (stubs/SqlServer) on 127.0.0.2 port 1188, which creates its tables
#   from FuWuShangXiTong/schema.sql and loads FuWuShangXiTong/sample.sql;
# - the IP look-up stand-in (stubs/ipchaxun.py) on 127.0.0.1 port 8188.
# Usage: bash start.sh COMMAND [ARGUMENT...]
set -euo pipefail
top=$(cd "$(dirname "$0")" && pwd)
run=$(mktemp -d)
pids=()
stop() {
  for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
  for pid in "${pids[@]}"; do wait "$pid" 2>/dev/null || true; done
  rm -rf "$run"
}
trap stop EXIT
wait_for() {
  for _ in $(seq 300); do
    (exec 3<>"/dev/tcp/$1/$2") 2>/dev/null && return
    sleep 0.2
  done
  echo "start.sh: nothing answers on $1 port $2" >&2
  exit 1
}

dotnet build "$top/stubs/SqlServer" -nologo -v q -o "$run/sqlserver" >/dev/null

mariadb-install-db --no-defaults --datadir="$run/db" --auth-root-authentication-method=normal --skip-test-db >/dev/null
mariadbd --no-defaults --datadir="$run/db" --socket="$run/db.sock" --port=1188 --bind-address=127.0.0.1 \
  --user="$(id -un)" >"$run/mariadb.log" 2>&1 &
pids+=($!)
wait_for 127.0.0.1 1188
mariadb --no-defaults --socket="$run/db.sock" -uroot <<'SQL'
CREATE DATABASE chengxu CHARACTER SET utf8mb4;
CREATE DATABASE fuwushang CHARACTER SET utf8mb4;
CREATE USER 'chengxu'@'127.0.0.1' IDENTIFIED BY 'cx-1188';
GRANT ALL ON chengxu.* TO 'chengxu'@'127.0.0.1';
CREATE USER 'fuwu'@'127.0.0.1' IDENTIFIED BY 'fw-1188';
GRANT ALL ON fuwushang.* TO 'fuwu'@'127.0.0.1';
SQL
cat "$top/Update/schema.sql" "$top/Update/sample.sql" | mariadb --no-defaults --socket="$run/db.sock" -uroot chengxu

dotnet "$run/sqlserver/SqlServer.dll" 127.0.0.2 "Server=127.0.0.1;Port=1188;User ID=fuwu;Password=fw-1188;Database=fuwushang" \
  "$top/FuWuShangXiTong/schema.sql" "$top/FuWuShangXiTong/sample.sql" &
pids+=($!)
python3 "$top/stubs/ipchaxun.py" 127.0.0.1 8188 2>"$run/ipchaxun.log" &
pids+=($!)
wait_for 127.0.0.2 1188
wait_for 127.0.0.1 8188

PATH="$top/stubs:$PATH" "$@"
