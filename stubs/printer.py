#!/usr/bin/env python3
"""Stand-in for the fiscal printer (a device these machines lack); not the real printer.

  printer.py tcp PORT     listens on 127.0.0.1:PORT (the TCP/IP connection)
  printer.py pty PATH     opens a pty and links its far end to PATH (the serial connection)

It prints each packet it receives, decoded from Windows-1250. It answers the version
query with that element, `wersja` and `data` filled in, and a DLE command with that
element carrying a status; other packets get no answer."""
import os
import re
import socket
import sys
import time
import tty

VERSION = "Stand-in printer 1.0"
PACKET = re.compile(rb"<(pakiet|packet)>.*?</\1>|<dle2?(_pl)?/>", re.S)


def answer(packet):
    text = packet.decode("cp1250")
    print("received:", text, flush=True)
    if re.search(r'<informacja akcja="wersja"', text):
        return ('<pakiet><informacja akcja="wersja" wersja="%s" data="%s"></informacja></pakiet>'
                % (VERSION, time.strftime("%Y-%m-%d")))
    if text.startswith("<dle"):
        return text[:-2] + ' status="0"/>'
    return None


def serve(read, write):
    buf = b""
    while True:
        data = read()
        if not data:
            return
        buf += data
        while True:
            m = PACKET.search(buf)
            if not m:
                break
            if m.start() > 0:
                print("text before:", buf[:m.start()].decode("cp1250"), flush=True)
            buf = buf[m.end():]
            reply = answer(m.group(0))
            if reply:
                write(reply.encode("cp1250"))


def main():
    mode, where = sys.argv[1], sys.argv[2]
    if mode == "tcp":
        server = socket.create_server(("127.0.0.1", int(where)))
        print("listening on 127.0.0.1:" + where, flush=True)
        while True:
            conn, _ = server.accept()
            with conn:
                serve(lambda: conn.recv(4096), conn.sendall)
    else:
        master, slave = os.openpty()
        tty.setraw(slave)
        if os.path.lexists(where):
            os.remove(where)
        os.symlink(os.ttyname(slave), where)
        print("serial port at " + where, flush=True)
        serve(lambda: os.read(master, 4096), lambda b: os.write(master, b))


if __name__ == "__main__":
    main()
