#!/usr/bin/env python3
"""Stand-in for the recorder's serial side, for running DalleRex where there is no recorder.

Opens a pty, links its slave at the path given (an entry in Win32_SerialPort/ under
DALLEREX_WMI_ROOT), keeps the slave open and raw, and sends back every byte it receives.
Usage: recorder.py PATH
"""
import os
import pty
import signal
import sys
import tty


def main():
    link = sys.argv[1]
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(link):
        os.remove(link)
    os.symlink(os.ttyname(slave), link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("recorder on " + link, flush=True)
    try:
        while True:
            os.write(master, os.read(master, 1024))
    finally:
        os.remove(link)


if __name__ == "__main__":
    main()
