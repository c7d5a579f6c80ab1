#!/usr/bin/env bash
# Builds the library, its example and the RPUProvider stand-in, starts the stand-in on this
# machine at the URL of the library's config, runs the tests under Xvfb and stops the stand-in.
set -eu
cd "$(dirname "$0")"
dotnet build stubs/RPUProviderService
dotnet build example
dotnet build tests
dotnet stubs/RPUProviderService/bin/Debug/net10.0/RPUProviderService.dll --urls http://localhost:8090 > stubs/RPUProviderService/service.log 2>&1 &
service=$!
trap 'kill $service' EXIT
for i in $(seq 1 60); do
  (exec 3<>/dev/tcp/localhost/8090) 2>/dev/null && break
  sleep 1
done
xvfb-run -a dotnet test tests --no-build
