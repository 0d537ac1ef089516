/* Stands in for coredll.dll, the Windows CE system library, built as libcoredll.so (Mono finds it
 * for DllImport("coredll.dll")). Only the calls the programs make: registry flush, reboot request,
 * font smoothing and font files, desktop window and its device context. The registry is Mono's
 * (MONO_REGISTRY_PATH). */
#include <stdio.h>
#include <string.h>

#define IOCTL_HAL_REBOOT 0x0101003C
#define SPI_GETFONTSMOOTHING 0x004A
#define SPI_SETFONTSMOOTHING 0x004B

typedef struct { int left, top, right, bottom; } RECT;

static int font_smoothing = 1;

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

/* Keeps the font smoothing setting; other settings are not supported. */
int SystemParametersInfo(int action, int param, void *pv, int winIni)
{
	if (action == SPI_SETFONTSMOOTHING) {
		font_smoothing = param != 0;
		return 1;
	}
	if (action == SPI_GETFONTSMOOTHING && pv) {
		*(int *)pv = font_smoothing;
		return 1;
	}
	return 0;
}

/* Returns 1 when the font file (a Windows CE path, '\' as separator) can be read, else 0; the fonts
 * Mono draws with come from fontconfig. */
int AddFontResource(const char *path)
{
	char name[4096];
	FILE *f;
	size_t i;

	if (!path || strlen(path) >= sizeof name)
		return 0;
	for (i = 0; (name[i] = path[i] == '\\' ? '/' : path[i]); i++)
		;
	f = fopen(name, "rb");
	if (!f)
		return 0;
	fclose(f);
	return 1;
}

/* The desktop is one window of the instrument's 640x480 screen. */
void *GetDesktopWindow(void)
{
	return (void *)1;
}

void *GetWindowDC(void *hWnd)
{
	return hWnd;
}

void *ReleaseDC(void *hWnd, void *hDC)
{
	return (void *)1;
}

void *GetWindowRect(void *hWnd, RECT *rect)
{
	if (!hWnd || !rect)
		return 0;
	rect->left = rect->top = 0;
	rect->right = 640;
	rect->bottom = 480;
	return (void *)1;
}
