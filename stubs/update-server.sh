#!/bin/sh
# Stand-in for ChangeConfig's update server: serves a folder holding version.txt (major.minor.build)
# and ChangeConfig.zip over HTTP on 127.0.0.1, where App.config's appURL points.
# usage: stubs/update-server.sh FOLDER [PORT]   (PORT defaults to 8765, as in App.config)
cd "$1" || exit 1
exec python3 -m http.server "${2:-8765}" --bind 127.0.0.1
