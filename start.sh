#!/usr/bin/env bash
# Builds everything, installs the client libraries, starts the stand-ins for X-Plane (UDP
# 127.0.0.1:49000) and for the activation server (http://127.0.0.1:9890), then the server on
# http://localhost:9889/. Ctrl+C stops all three.
set -e
cd "$(dirname "$0")"
(cd WeldeNex && npm install --no-audit --no-fund --loglevel=error)
dotnet build WeldeNex.slnx -v q -nologo
trap 'kill $(jobs -p) 2>/dev/null' EXIT
dotnet stubs/XPlaneStandIn/bin/Debug/net10.0/XPlaneStandIn.dll &
dotnet stubs/ActivationStandIn/bin/Debug/net10.0/ActivationStandIn.dll &
cd WeldeNex
./bin/Debug/net10.0/WeldeNex "$@"
