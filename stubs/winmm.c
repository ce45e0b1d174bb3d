/*
 * Plain stand-in for Windows' winmm.dll, a sound device's API that is not rebuilt here.
 * Built with gcc as libwinmm.so beside the program, which Mono loads for "winmm.dll".
 * PlaySound plays nothing: it writes the sound's name and flags to standard error and
 * returns true.
 */
#include <stdio.h>

int PlaySound(const char *sound, void *module, int flags)
{
	fprintf(stderr, "PlaySound(\"%s\", 0x%x)\n", sound ? sound : "", flags);
	return 1;
}
