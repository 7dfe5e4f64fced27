#!/usr/bin/env bash
# ./run.sh test    installs what is missing, builds, and runs every test
# ./run.sh start   starts List Janitor on $DISPLAY
# Both start the stand-ins from stubs/ first: dnsmasq for DNS and the mail server stand-in on 127.0.0.1:25.
set -e
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v Xvfb >/dev/null || need="$need xvfb"
command -v dnsmasq >/dev/null || need="$need dnsmasq-base"
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need
fi
dotnet build List_Janitor.slnx -nologo -v q
pids=""
trap 'kill $pids 2>/dev/null' EXIT
dnsmasq --keep-in-foreground --conf-file=stubs/dnsmasq.conf & pids="$pids $!"
mono stubs/MailServer/bin/Debug/net48/MailServer.exe stubs/mailboxes.txt & pids="$pids $!"
export DNS_SERVER=127.0.0.1:5353 MONO_IOMAP=all
if [ "$1" = start ]; then
  mono src/bin/Debug/net48/List_Janitor.exe
else
  if [ -z "$DISPLAY" ]; then
    Xvfb :99 -screen 0 1280x1024x24 & pids="$pids $!"
    export DISPLAY=:99
    sleep 2
  fi
  dotnet test List_Janitor.slnx --no-build
fi
