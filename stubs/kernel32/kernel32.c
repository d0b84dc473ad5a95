/*
 * Stand-in for the Windows kernel32 calls that DalleRex.Device.DefaultNativeInteract makes on its
 * jobs, done with POSIX calls, for running DalleRex under Mono elsewhere than Windows. A HANDLE is
 * the file descriptor; a failing call returns FALSE (or INVALID_HANDLE_VALUE) and leaves errno set,
 * which Mono hands on as the last Win32 error (ENOENT equals ERROR_FILE_NOT_FOUND).
 */
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdlib.h>
#include <termios.h>
#include <unistd.h>

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define CREATE_NEW 1
#define CREATE_ALWAYS 2
#define OPEN_EXISTING 3
#define OPEN_ALWAYS 4
#define TRUNCATE_EXISTING 5
#define INVALID_HANDLE_VALUE ((intptr_t)-1)

typedef struct {
    uint32_t DCBlength;
    uint32_t BaudRate;
    uint32_t Flags;
    uint16_t wReserved;
    uint16_t XonLim;
    uint16_t XoffLim;
    uint8_t ByteSize;
    uint8_t Parity;
    uint8_t StopBits;
    char XonChar;
    char XoffChar;
    char ErrorChar;
    char EofChar;
    char EvtChar;
    uint16_t wReserved1;
} DCB;

/* UTF-16 to UTF-8; no path here needs more than the basic plane. */
static char *to_utf8(const uint16_t *name)
{
    size_t length = 0;
    while (name[length]) {
        length++;
    }
    char *path = malloc(length * 3 + 1);
    char *out = path;
    for (size_t i = 0; i < length; i++) {
        uint16_t c = name[i];
        if (c < 0x80) {
            *out++ = (char)c;
        } else if (c < 0x800) {
            *out++ = (char)(0xC0 | (c >> 6));
            *out++ = (char)(0x80 | (c & 0x3F));
        } else {
            *out++ = (char)(0xE0 | (c >> 12));
            *out++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = 0;
    return path;
}

/* Share mode, security and flags (no buffering, write-through) change nothing here. */
intptr_t CreateFileW(const uint16_t *fileName, uint32_t desiredAccess, uint32_t shareMode, void *security,
                     uint32_t creationDisposition, uint32_t flagsAndAttributes, void *templateFile)
{
    int flags = O_NOCTTY;
    if ((desiredAccess & GENERIC_READ) && (desiredAccess & GENERIC_WRITE)) {
        flags |= O_RDWR;
    } else if (desiredAccess & GENERIC_WRITE) {
        flags |= O_WRONLY;
    } else {
        flags |= O_RDONLY;
    }
    switch (creationDisposition) {
    case CREATE_NEW: flags |= O_CREAT | O_EXCL; break;
    case CREATE_ALWAYS: flags |= O_CREAT | O_TRUNC; break;
    case OPEN_ALWAYS: flags |= O_CREAT; break;
    case TRUNCATE_EXISTING: flags |= O_TRUNC; break;
    }
    char *path = to_utf8(fileName);
    int fd = open(path, flags, 0666);
    int error = errno;
    free(path);
    errno = error;
    return fd < 0 ? INVALID_HANDLE_VALUE : fd;
}

int SetFilePointerEx(intptr_t file, int64_t distanceToMove, int64_t *newFilePointer, uint32_t moveMethod)
{
    /* FILE_BEGIN, FILE_CURRENT and FILE_END are SEEK_SET, SEEK_CUR and SEEK_END. */
    off_t position = lseek((int)file, (off_t)distanceToMove, (int)moveMethod);
    if (position < 0) {
        return 0;
    }
    if (newFilePointer) {
        *newFilePointer = position;
    }
    return 1;
}

int ReadFile(intptr_t file, void *buffer, uint32_t numberOfBytesToRead, uint32_t *numberOfBytesRead, void *overlapped)
{
    ssize_t count = read((int)file, buffer, numberOfBytesToRead);
    *numberOfBytesRead = count < 0 ? 0 : (uint32_t)count;
    return count >= 0;
}

int WriteFile(intptr_t file, const void *buffer, uint32_t numberOfBytesToWrite, uint32_t *numberOfBytesWritten,
              void *overlapped)
{
    uint32_t done = 0;
    while (done < numberOfBytesToWrite) {
        ssize_t count = write((int)file, (const char *)buffer + done, numberOfBytesToWrite - done);
        if (count < 0) {
            *numberOfBytesWritten = done;
            return 0;
        }
        done += (uint32_t)count;
    }
    *numberOfBytesWritten = done;
    return 1;
}

int CloseHandle(intptr_t handle)
{
    return close((int)handle) == 0;
}

static speed_t nearest_speed(uint32_t baudRate)
{
    static const struct { uint32_t rate; speed_t speed; } speeds[] = {
        {50, B50}, {75, B75}, {110, B110}, {134, B134}, {150, B150}, {200, B200}, {300, B300},
        {600, B600}, {1200, B1200}, {1800, B1800}, {2400, B2400}, {4800, B4800}, {9600, B9600},
        {19200, B19200}, {38400, B38400}, {57600, B57600}, {115200, B115200}, {230400, B230400},
    };
    size_t best = 0;
    for (size_t i = 1; i < sizeof speeds / sizeof speeds[0]; i++) {
        if (labs((long)speeds[i].rate - (long)baudRate) < labs((long)speeds[best].rate - (long)baudRate)) {
            best = i;
        }
    }
    return speeds[best].speed;
}

/* A raw line with the DCB's data bits, parity, stop bits and speed; input not yet read is dropped. */
int SetCommState(intptr_t file, const DCB *dcb)
{
    struct termios line;
    if (tcgetattr((int)file, &line) != 0) {
        return 0;
    }
    cfmakeraw(&line);
    line.c_cflag |= CLOCAL | CREAD;
    line.c_cflag &= ~(tcflag_t)CSIZE;
    switch (dcb->ByteSize) {
    case 5: line.c_cflag |= CS5; break;
    case 6: line.c_cflag |= CS6; break;
    case 7: line.c_cflag |= CS7; break;
    default: line.c_cflag |= CS8; break;
    }
    /* Parity: 0 none, 1 odd, 2 even, 3 mark, 4 space. */
    line.c_cflag &= ~(tcflag_t)(PARENB | PARODD | CMSPAR);
    switch (dcb->Parity) {
    case 1: line.c_cflag |= PARENB | PARODD; break;
    case 2: line.c_cflag |= PARENB; break;
    case 3: line.c_cflag |= PARENB | PARODD | CMSPAR; break;
    case 4: line.c_cflag |= PARENB | CMSPAR; break;
    }
    /* Stop bits: 0 one, 1 one and a half, 2 two; POSIX has only one or two. */
    if (dcb->StopBits == 0) {
        line.c_cflag &= ~(tcflag_t)CSTOPB;
    } else {
        line.c_cflag |= CSTOPB;
    }
    speed_t speed = nearest_speed(dcb->BaudRate);
    cfsetispeed(&line, speed);
    cfsetospeed(&line, speed);
    return tcsetattr((int)file, TCSAFLUSH, &line) == 0;
}

/* The calls above are synchronous, so no request is left pending: a terminal's unsent output is dropped. */
int CancelIo(intptr_t file)
{
    if (isatty((int)file)) {
        tcflush((int)file, TCOFLUSH);
    }
    return 1;
}
