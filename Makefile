KERNEL32 = $(CURDIR)/stubs/libkernel32.so

.PHONY: test run

stubs/libkernel32.so: stubs/kernel32.c
	gcc -shared -fPIC -o $@ $<

stubs/vanpri: stubs/vanpri.c
	gcc -o $@ $<

test: stubs/libkernel32.so stubs/vanpri
	xvfb-run -a env LD_PRELOAD=$(KERNEL32) dotnet test tests

run: stubs/libkernel32.so stubs/vanpri
	dotnet build src
	stubs/vanpri < stubs/battle.txt > /dev/null & \
	LD_PRELOAD=$(KERNEL32) mono src/bin/Debug/net48/Vanguard.exe; \
	kill $$!
