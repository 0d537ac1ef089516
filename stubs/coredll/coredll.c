/* Stands in for coredll.dll, the Windows CE system library, built as libcoredll.so (Mono finds it
 * for DllImport("coredll.dll")). Only the calls the programs make: registry flush, reboot request,
 * font smoothing. The registry is Mono's (MONO_REGISTRY_PATH). */
#include <stdio.h>

#define IOCTL_HAL_REBOOT 0x0101003C
#define SPI_SETFONTSMOOTHING 0x004B

/* Mono keeps its registry on disk itself: nothing is left to flush. 0 is ERROR_SUCCESS. */
unsigned int RegFlushKey(unsigned int hKey)
{
	return 0;
}

/* A reboot request is written to stderr and not carried out; other codes are not supported. */
int KernelIoControl(int code, void *in, int inSize, unsigned char *out, int outSize, int *bytesReturned)
{
	if (code != IOCTL_HAL_REBOOT)
		return 0;
	fprintf(stderr, "coredll: reboot requested (IOCTL_HAL_REBOOT), not carried out\n");
	fflush(stderr);
	if (bytesReturned)
		*bytesReturned = 0;
	return 1;
}

/* Takes the font smoothing setting (the fonts Mono draws with come from fontconfig); other settings
 * are not supported. */
int SystemParametersInfo(int action, int param, void *pv, int winIni)
{
	return action == SPI_SETFONTSMOOTHING;
}
