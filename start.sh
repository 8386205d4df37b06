#!/usr/bin/env bash
# Builds the program and starts it from its output folder against the stand-in remote
# (MR_STUB_IMAGE; a new, empty image file is a remote as delivered). Uses Xvfb when DISPLAY is unset.
set -e
cd "$(dirname "$0")"
dotnet build 005_GUIAlbebex/GUI_Albebex.csproj -nologo -v q
export MR_STUB_IMAGE="${MR_STUB_IMAGE:-$HOME/.configtool-remote.img}"
[ -e "$MR_STUB_IMAGE" ] || : > "$MR_STUB_IMAGE"
cd 005_GUIAlbebex/bin/Debug/net48
if [ -z "$DISPLAY" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" env MONO_IOMAP=all mono GUI_Albebex.exe "$@"
fi
MONO_IOMAP=all exec mono GUI_Albebex.exe "$@"
