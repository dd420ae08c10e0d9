# Stand-in: brings up the Sage 100 (MAS 90/200) stand-in on 127.0.0.1. Source it from bash:
#     . stubs/start.sh
# Idempotent; quiet except for errors; never exits the sourcing shell (returns 1 on failure).
#   - MariaDB on 127.0.0.1:3306 (started if not running), database MAS dropped and recreated
#     from stubs/schema/*.sql (name order) when those files changed or TC_MAS_RESET is set; admin account tcadmin / tcadmin (all on MAS.* with
#     grant option, CREATE USER) for tests to create MAS users and rows
#   - the dialect relay (stubs/relay) on 127.0.0.1:3307 in front of MariaDB
#   - ODBCSYSINI / ODBCINI -> stubs/odbc (DSN TcSOTAMAS90 -> relay -> database MAS)
#   - TC_MAS_PATH: the MAS server folder (/tmp/tcmas/MAS90) holding SOA/wkstatus.flp
#   - ProvideX.dll (stubs/ProvideX) built and copied beside FenveRia.exe and the test host when
#     those folders exist; TC_PROVIDEX_DLL names it
# Logs: /tmp/tcmas/*.log

_tc_mas_start() {
    local stubs root run sock port relay_port i rc dbg
    stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)" || return 1
    root="$(dirname "$stubs")"
    run=/tmp/tcmas
    port=3306
    relay_port=3307
    mkdir -p "$run" || return 1

    _tc_listening() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }

    # --- MariaDB ------------------------------------------------------------------------------
    local -a admin
    if [ "$(id -u)" = 0 ]; then
        sock=/run/mysqld/mysqld.sock
        admin=(mariadb --no-defaults -uroot -S "$sock")
    else
        # not root: a private server owned by this user
        sock="$run/mysqld.sock"
        admin=(mariadb --no-defaults -u"$(id -un)" -S "$sock")
    fi
    if ! _tc_listening "$port"; then
        if [ "$(id -u)" = 0 ]; then
            mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld || return 1
            if [ ! -d /var/lib/mysql/mysql ]; then
                mariadb-install-db --user=mysql --datadir=/var/lib/mysql >"$run/install-db.log" 2>&1 \
                    || { echo "start.sh: mariadb-install-db failed, see $run/install-db.log" >&2; return 1; }
            fi
            ( nohup mysqld_safe --user=mysql --bind-address=127.0.0.1 --port="$port" >"$run/mysqld.log" 2>&1 </dev/null & )
        else
            if [ ! -d "$run/data/mysql" ]; then
                mariadb-install-db --no-defaults --datadir="$run/data" --auth-root-authentication-method=socket \
                    >"$run/install-db.log" 2>&1 \
                    || { echo "start.sh: mariadb-install-db failed, see $run/install-db.log" >&2; return 1; }
            fi
            ( nohup mariadbd --no-defaults --datadir="$run/data" --socket="$sock" --pid-file="$run/mysqld.pid" \
                --bind-address=127.0.0.1 --port="$port" --character-set-server=utf8mb4 \
                --collation-server=utf8mb4_general_ci >"$run/mysqld.log" 2>&1 </dev/null & )
        fi
        for i in $(seq 1 60); do
            if _tc_listening "$port" && "${admin[@]}" -e "SELECT 1" >/dev/null 2>&1; then break; fi
            sleep 0.5
        done
    fi
    if ! "${admin[@]}" -e "SELECT 1" >/dev/null 2>&1; then
        echo "start.sh: MariaDB does not answer on $sock (log: $run/mysqld.log)" >&2
        return 1
    fi

    # --- database MAS, admin account, schema -------------------------------------------------
    # reloaded only when the schema files changed since the last load (or TC_MAS_RESET is set)
    local schema_sum
    schema_sum="$(cat "$stubs"/schema/*.sql 2>/dev/null | sha1sum)"
    if [ -z "$TC_MAS_RESET" ] && [ "$schema_sum" = "$(cat "$run/schema.sum" 2>/dev/null)" ] \
        && "${admin[@]}" -e "USE MAS" >/dev/null 2>&1; then :; else
    {
        echo "DROP DATABASE IF EXISTS MAS;"
        echo "CREATE DATABASE MAS CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;"
        echo "CREATE USER IF NOT EXISTS 'tcadmin'@'%' IDENTIFIED BY 'tcadmin';"
        echo "CREATE USER IF NOT EXISTS 'tcadmin'@'localhost' IDENTIFIED BY 'tcadmin';"
        echo "GRANT ALL PRIVILEGES ON MAS.* TO 'tcadmin'@'%' WITH GRANT OPTION;"
        echo "GRANT ALL PRIVILEGES ON MAS.* TO 'tcadmin'@'localhost' WITH GRANT OPTION;"
        echo "GRANT CREATE USER ON *.* TO 'tcadmin'@'%';"
        echo "GRANT CREATE USER ON *.* TO 'tcadmin'@'localhost';"
    } | "${admin[@]}" >"$run/schema.log" 2>&1 \
        || { echo "start.sh: creating database MAS failed, see $run/schema.log" >&2; return 1; }
    local f
    for f in "$stubs"/schema/*.sql; do
        [ -f "$f" ] || continue
        "${admin[@]}" MAS <"$f" >>"$run/schema.log" 2>&1 \
            || { echo "start.sh: loading $f failed, see $run/schema.log" >&2; return 1; }
    done
    printf '%s' "$schema_sum" >"$run/schema.sum"
    fi

    # --- the dialect relay ---------------------------------------------------------------------
    local relay_exe="$stubs/relay/bin/Debug/net48/relay.exe" rebuilt=
    if [ ! -f "$relay_exe" ] || [ -n "$(find "$stubs/relay" -maxdepth 1 \( -name '*.cs' -o -name '*.csproj' \) -newer "$relay_exe")" ]; then
        dotnet build "$stubs/relay/relay.csproj" -v q -nologo >"$run/relay-build.log" 2>&1 \
            || { echo "start.sh: building the relay failed, see $run/relay-build.log" >&2; return 1; }
        rebuilt=1
    fi
    if [ -n "$rebuilt" ] && [ -f "$run/relay.pid" ] && kill -0 "$(cat "$run/relay.pid")" 2>/dev/null; then
        kill "$(cat "$run/relay.pid")" 2>/dev/null || true
        for i in $(seq 1 20); do _tc_listening "$relay_port" || break; sleep 0.25; done
    fi
    if ! _tc_listening "$relay_port"; then
        ( nohup mono "$relay_exe" "$relay_port" 127.0.0.1 "$port" >"$run/relay.log" 2>&1 </dev/null &
          echo $! >"$run/relay.pid" )
        for i in $(seq 1 40); do _tc_listening "$relay_port" && break; sleep 0.25; done
        if ! _tc_listening "$relay_port"; then
            echo "start.sh: the relay does not listen on 127.0.0.1:$relay_port (log: $run/relay.log)" >&2
            return 1
        fi
    fi

    # --- ODBC ------------------------------------------------------------------------------------
    export ODBCSYSINI="$stubs/odbc"
    export ODBCINI="$stubs/odbc/odbc.ini"

    # --- the MAS server folder -------------------------------------------------------------------
    export TC_MAS_PATH="$run/MAS90"
    mkdir -p "$TC_MAS_PATH/SOA" || return 1
    printf '%s' "${TC_MAS_VERSION:-Version 4.50}" >"$TC_MAS_PATH/SOA/wkstatus.flp"

    # --- ProvideX.dll (stubs/ProvideX) -----------------------------------------------------------
    local pxproj
    pxproj="$(ls "$stubs"/ProvideX/*.csproj 2>/dev/null | head -n 1)"
    if [ -n "$pxproj" ]; then
        dotnet build "$pxproj" -v q -nologo >"$run/providex-build.log" 2>&1 \
            || { echo "start.sh: building ProvideX failed, see $run/providex-build.log" >&2; return 1; }
        local pxdll
        pxdll="$(find "$stubs/ProvideX/bin" -name ProvideX.dll -path '*net48*' 2>/dev/null | head -n 1)"
        local d
        for d in "$root/FenveRia/bin/Debug/net48" "$root/tests/Obdalia.Tests/bin/Debug/net48"; do
            if [ -n "$pxdll" ] && [ -d "$d" ]; then
                cp -f "$pxdll" "$d/" || return 1
            fi
        done
        [ -n "$pxdll" ] && export TC_PROVIDEX_DLL="$pxdll"
    fi
    return 0
}

_tc_mas_rc=0
_tc_mas_start || _tc_mas_rc=$?
unset -f _tc_mas_start _tc_listening
return $_tc_mas_rc 2>/dev/null || exit $_tc_mas_rc
