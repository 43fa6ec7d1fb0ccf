/*
 * A plain stand-in for the game Vanguard Princess, named vanpri so that
 * MemoryManager finds it by name. It computes nothing of the game: it maps
 * the two player blocks at MemoryManager's addresses, then reads frames from
 * standard input, one a line: the time to hold it in ms, then the ten values
 * of 1P and the ten of 2P in the block's order (decimal or 0x hex; blank
 * lines and lines starting with # skipped). It writes each frame into the
 * blocks, prints "ok", then holds it. At the end of input it keeps the last
 * frame until it is ended.
 */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <sys/mman.h>
#include <sys/prctl.h>
#include <time.h>
#include <unistd.h>

#define PLAYER1_ADDRESS 0x00450000
#define PLAYER2_OFFSET 0x100
#define VALUE_COUNT 10

int main(void)
{
    char line[1024];
    char *page = mmap((void *)PLAYER1_ADDRESS, 0x1000, PROT_READ | PROT_WRITE,
                      MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
    int *block[2] = { (int *)page, (int *)(page + PLAYER2_OFFSET) };

    if (page == MAP_FAILED) {
        perror("vanpri: mmap");
        return 1;
    }
    /* lets the reader in where Yama allows only a parent to read */
    prctl(PR_SET_PTRACER, PR_SET_PTRACER_ANY);

    while (fgets(line, sizeof line, stdin)) {
        char *p = line, *end;
        long hold = strtol(p, &end, 0);

        if (*p == '#' || end == p)
            continue;
        for (int i = 0; i < 2 * VALUE_COUNT; i++) {
            p = end;
            block[i / VALUE_COUNT][i % VALUE_COUNT] = (int)strtol(p, &end, 0);
        }
        printf("ok\n");
        fflush(stdout);

        struct timespec ts = { hold / 1000, hold % 1000 * 1000000 };
        nanosleep(&ts, NULL);
    }
    for (;;)
        pause();
}
