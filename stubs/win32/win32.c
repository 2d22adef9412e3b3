/*
 * Stand-in for the kernel32 and user32 functions that ConsoleUtil imports, which only Windows has.
 * Mono loads it for "kernel32.dll" and "user32.dll" through the dllmap entries in src/App.config.
 * WriteConsoleOutputW does the real work: it draws the cells on the terminal with ANSI escape
 * sequences. The console mode and code pages are kept or accepted; the window functions belong
 * to the window manager, a host that a terminal does not have, and do nothing.
 */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <unistd.h>

typedef struct { short X; short Y; } COORD;
typedef struct { short Left; short Top; short Right; short Bottom; } SMALL_RECT;
typedef struct { uint16_t UnicodeChar; short Attributes; } CHAR_INFO;

static unsigned int consoleMode;

/* Windows' colour bits are 1 blue, 2 green, 4 red; ANSI's are 1 red, 2 green, 4 blue */
static int AnsiColour(int colour)
{
    return ((colour & 1) << 2) | (colour & 2) | ((colour & 4) >> 2);
}

void *CreateFile(const uint16_t *fileName, unsigned int access, unsigned int share, void *security,
                 unsigned int creation, int flags, void *template)
{
    int fd = open("/dev/tty", O_WRONLY);
    return (void *)(intptr_t)fd;
}

int WriteConsoleOutputW(void *console, const CHAR_INFO *buffer, COORD bufferSize, COORD bufferCoord,
                        SMALL_RECT *region)
{
    int fd = (int)(intptr_t)console;
    int width = region->Right - region->Left + 1;
    int height = region->Bottom - region->Top + 1;
    /* per cell: a colour sequence of at most 16 bytes and a character of at most 3 */
    char *out = malloc((size_t)height * (16 + width * 19) + 8);
    size_t length = 0;
    int lastAttributes = -1;

    if (out == NULL) return 0;
    for (int y = 0; y < height && bufferCoord.Y + y < bufferSize.Y; y++)
    {
        length += sprintf(out + length, "\x1b[%d;%dH", region->Top + y + 1, region->Left + 1);
        for (int x = 0; x < width && bufferCoord.X + x < bufferSize.X; x++)
        {
            const CHAR_INFO *cell = &buffer[(bufferCoord.Y + y) * bufferSize.X + bufferCoord.X + x];
            int attributes = cell->Attributes & 0xFF;
            if (attributes != lastAttributes)
            {
                int front = attributes & 0xF, back = attributes >> 4;
                length += sprintf(out + length, "\x1b[%d;%dm", (front & 8 ? 90 : 30) + AnsiColour(front),
                                  (back & 8 ? 100 : 40) + AnsiColour(back));
                lastAttributes = attributes;
            }
            unsigned int c = cell->UnicodeChar ? cell->UnicodeChar : ' ';
            if (c < 0x80)
            {
                out[length++] = (char)c;
            }
            else if (c < 0x800)
            {
                out[length++] = (char)(0xC0 | (c >> 6));
                out[length++] = (char)(0x80 | (c & 0x3F));
            }
            else
            {
                out[length++] = (char)(0xE0 | (c >> 12));
                out[length++] = (char)(0x80 | ((c >> 6) & 0x3F));
                out[length++] = (char)(0x80 | (c & 0x3F));
            }
        }
    }
    length += sprintf(out + length, "\x1b[0m");

    size_t written = 0;
    while (written < length)
    {
        ssize_t n = write(fd, out + written, length - written);
        if (n <= 0) break;
        written += (size_t)n;
    }
    free(out);
    return written == length;
}

void *GetStdHandle(int standardHandle)
{
    return (void *)(intptr_t)standardHandle;
}

int GetConsoleMode(void *console, unsigned int *mode)
{
    *mode = consoleMode;
    return 1;
}

int SetConsoleMode(void *console, unsigned int mode)
{
    consoleMode = mode;
    return 1;
}

int SetConsoleOutputCP(unsigned int codePage)
{
    return 1;
}

int SetConsoleCP(unsigned int codePage)
{
    return 1;
}

void *GetConsoleWindow(void)
{
    return (void *)1;
}

void *GetSystemMenu(void *window, int revert)
{
    return (void *)1;
}

int DeleteMenu(void *menu, int position, int flags)
{
    return 1;
}

int SetWindowPos(void *window, void *insertAfter, int x, int y, int cx, int cy, int flags)
{
    return 1;
}
