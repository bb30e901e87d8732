/* Stand-in for the game process "fifa08": it plays no match. It maps the address range the bot
 * reads (0x990000 to 0xD43000) at those fixed addresses, zeroed, prints "ready", then sets values
 * there from lines on its standard input and answers each with "ok":
 *   <address> i <int>      a 4-byte int
 *   <address> f <float>    a 4-byte float
 *   <address> s <text>     the text's bytes (no terminating zero)
 * Addresses are decimal or 0x-hex. It exits at end of input or on a signal. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#define LOW  0x990000UL
#define HIGH 0xD43000UL

int main(void)
{
    char line[4096], type, *rest;
    unsigned long address;
    int n;

    if (mmap((void *)LOW, HIGH - LOW, PROT_READ | PROT_WRITE,
             MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0) != (void *)LOW) {
        perror("fifa08: mmap");
        return 1;
    }
    printf("ready\n");
    fflush(stdout);

    while (fgets(line, sizeof line, stdin)) {
        line[strcspn(line, "\r\n")] = 0;
        if (sscanf(line, "%li %c %n", (long *)&address, &type, &n) < 2)
            continue;
        rest = line + n;
        if (address < LOW || address >= HIGH - 4) {
            printf("error: address out of range\n");
        } else if (type == 'i') {
            int value = (int)strtol(rest, NULL, 0);
            memcpy((void *)address, &value, 4);
            printf("ok\n");
        } else if (type == 'f') {
            float value = strtof(rest, NULL);
            memcpy((void *)address, &value, 4);
            printf("ok\n");
        } else if (type == 's' && address + strlen(rest) <= HIGH) {
            memcpy((void *)address, rest, strlen(rest));
            printf("ok\n");
        } else {
            printf("error: unknown type\n");
        }
        fflush(stdout);
    }
    return 0;
}
