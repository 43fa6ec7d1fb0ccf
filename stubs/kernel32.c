/*
 * A small replacement for the two kernel32 calls that MemoryManager makes,
 * which Linux lacks. Built to stubs/libkernel32.so and loaded with
 * LD_PRELOAD, so that Mono resolves "kernel32.dll" from it.
 * OpenProcess gives the process id back as the handle; ReadProcessMemory
 * reads the other process's memory with process_vm_readv.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <sys/types.h>
#include <sys/uio.h>

intptr_t OpenProcess(int desiredAccess, int inheritHandle, int processId)
{
    return processId;
}

int ReadProcessMemory(intptr_t process, void *baseAddress, void *buffer, int size, int *numberOfBytesRead)
{
    struct iovec local = { buffer, size };
    struct iovec remote = { baseAddress, size };
    ssize_t read = process_vm_readv((pid_t)process, &local, 1, &remote, 1, 0);

    *numberOfBytesRead = read < 0 ? 0 : (int)read;
    return read == size;
}
