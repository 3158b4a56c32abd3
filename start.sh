#!/bin/bash
# Starts the game: the game server stand-in on 127.0.0.1:9001 (row 3 of the iplist table) beside the host,
# which loads the splash and reads a player's commands, one a line, from standard input. The server keeps its
# accounts in a file beside the host's save folder (--save DIR, "save" by default): DIR.server.
set -e
cd "$(dirname "$0")"
dotnet build Zoo.slnx -nologo -v q > /dev/null
SAVE=save
[ "$1" = --save ] && SAVE=$2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 9001 "${SAVE%/}.server" > server.log 2>&1 &
SERVER=$!
trap 'kill $SERVER 2> /dev/null' EXIT
sleep 1
dotnet host/bin/Debug/net10.0/Host.dll "$@"
