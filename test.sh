#!/usr/bin/env bash
# The project's test command: makes sure MariaDB (the MySQL back end's server) is installed and
# running, creates the test database and its user, then runs every test of the solution.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mariadbd >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping --silent 2>/dev/null; then
  service mariadb start
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS evetest;
  CREATE USER IF NOT EXISTS 'eve'@'localhost' IDENTIFIED BY 'eve';
  CREATE USER IF NOT EXISTS 'eve'@'127.0.0.1' IDENTIFIED BY 'eve';
  GRANT ALL ON evetest.* TO 'eve'@'localhost';
  GRANT ALL ON evetest.* TO 'eve'@'127.0.0.1';"

dotnet build Eve.slnx
dotnet test Eve.slnx --no-build
