#!/bin/bash
# Starts the web-service stand-in (stubs/Servidor, 127.0.0.1:8085) and the program (APIValidacao)
# under Xvfb with MONO_IOMAP=all. The display is $VALID_DISPLAY (default :99), so a screenshot is
#   DISPLAY=:99 import -window root tela.png
# The program's settings (Configuracao.dat) point at the stand-in; its sample operator and
# candidate are in stubs/Servidor/dados. Unless set, the Futronic reader stand-in is plugged in
# (VALID_WMI_DEVICES) and presents the sample candidate's right thumb (VALID_FINGER_IMAGE, an
# 8-bit grey BMP made with ImageMagick's convert), and a webcam shows the sample candidate's photo
# (VALID_CAMERA_IMAGE).
set -e
cd "$(dirname "$0")"
dotnet build stubs/Servidor/Servidor.csproj -nologo -v q -nodeReuse:false
dotnet build APIValidacao/APIValidacao.csproj -nologo -v q -nodeReuse:false
export MONO_IOMAP=all
TMPDIR_VALID=$(mktemp -d)
if [ -z "$VALID_WMI_DEVICES" ]; then
    echo 'USB\VID_1491&PID_0020\1;Futronic;{36fc9e60-c465-11cf-8056-444553540000}' > "$TMPDIR_VALID/dispositivos.txt"
    echo 'USB\VID_046D&PID_0825&MI_00\1;WebCam;{6bdd1fc6-810f-11d0-bec7-08002b2e1002}' >> "$TMPDIR_VALID/dispositivos.txt"
    export VALID_WMI_DEVICES="$TMPDIR_VALID/dispositivos.txt"
fi
if [ -z "$VALID_FINGER_IMAGE" ] && command -v convert >/dev/null; then
    convert stubs/Servidor/dados/imagens/candidato_polegar_direito.png -colorspace gray -type Palette -depth 8 -compress None BMP3:"$TMPDIR_VALID/dedo.bmp"
    export VALID_FINGER_IMAGE="$TMPDIR_VALID/dedo.bmp"
fi
if [ -z "$VALID_CAMERA_IMAGE" ]; then
    export VALID_CAMERA_IMAGE="$PWD/stubs/Servidor/dados/imagens/candidato_foto.png"
fi
TELA=${VALID_DISPLAY:-:99}
if ! xdpyinfo -display "$TELA" >/dev/null 2>&1; then
    Xvfb "$TELA" -screen 0 1024x768x24 -nolisten tcp & XVFB=$!
    sleep 1
fi
mono stubs/Servidor/bin/Debug/net48/Servidor.exe & SERVIDOR=$!
trap 'kill $SERVIDOR $XVFB 2>/dev/null; rm -rf "$TMPDIR_VALID"' EXIT
sleep 2
DISPLAY=$TELA mono APIValidacao/bin/Debug/net48/APIValidacao.exe
