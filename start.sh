#!/bin/bash
# Starts the game: the game server stand-in on 127.0.0.1:9001 (row 3 of the iplist table) beside the host,
# which loads the splash and reads a player's commands, one a line, from standard input.
set -e
cd "$(dirname "$0")"
dotnet build Zoo.slnx -nologo -v q > /dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll 9001 > server.log 2>&1 &
SERVER=$!
trap 'kill $SERVER 2> /dev/null' EXIT
sleep 1
dotnet host/bin/Debug/net10.0/Host.dll "$@"
