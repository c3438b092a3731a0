#!/usr/bin/env bash
# Sets up a stand-in printer: Debian's CUPS with cups-pdf (printer-driver-cups-pdf), a queue named
# PDF made the default, which prints to PDF files in ~/PDF/. Without any printer, Mono's printing
# classes throw InvalidPrinterException, print preview included.
# Safe to run again: installs the packages if missing, starts cupsd if it is not running, and adds
# the queue (and makes it the default) only if that is missing. Needs root.
set -euo pipefail
need=""
for p in cups printer-driver-cups-pdf; do
	dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update
	apt-get install -y $need
fi
if ! lpstat -r 2>/dev/null | grep -q "scheduler is running"; then
	/usr/sbin/cupsd
	for i in $(seq 50); do
		lpstat -r 2>/dev/null | grep -q "scheduler is running" && break
		sleep 0.2
	done
fi
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
lpstat -d 2>/dev/null | grep -q ": PDF$" || lpadmin -d PDF
