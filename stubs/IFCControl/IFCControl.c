/* Stands in for IFCControl.dll, the instrument board's native driver behind BraroNex.CIFCControl,
 * built as libIFCControl.so. Only the exports the firmware updater reaches: a firmware download
 * checks that the file exists and is valid Intel HEX, as the board would, and keeps the image.
 * Strings come as UTF-16 (CharSet.Unicode); codes are BraroNex.IFCErrorCodes. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define InvalidObjectPointer -1
#define FileNotFound -14
#define MemoryAllocationFailed -15
#define InvalidFirmwareFile -30
#define IMAGE_MAX (16 * 1024 * 1024)

typedef struct {
	int initialised;
	unsigned char *image;	/* the last firmware downloaded, by address */
	unsigned long imageSize;
} Board;

void *CreateCustCmdClass(void)
{
	return calloc(1, sizeof(Board));
}

void DisposeCustCmdClass(Board *board)
{
	if (board)
		free(board->image);
	free(board);
}

int CallInitSimple(Board *board)
{
	if (!board)
		return InvalidObjectPointer;
	board->initialised = 1;
	return 0;
}

void CallClose(Board *board)
{
	if (board)
		board->initialised = 0;
}

static int hex(const char *s)
{
	int v = 0, i;
	for (i = 0; i < 2; i++) {
		char c = s[i];
		v <<= 4;
		if (c >= '0' && c <= '9') v |= c - '0';
		else if (c >= 'A' && c <= 'F') v |= c - 'A' + 10;
		else if (c >= 'a' && c <= 'f') v |= c - 'a' + 10;
		else return -1;
	}
	return v;
}

/* Reads one Intel HEX file into image (0xFF where no record writes); returns 0 or InvalidFirmwareFile. */
static int ReadHex(FILE *f, unsigned char *image, unsigned long *size)
{
	char line[600];
	unsigned long base = 0;
	int end = 0;

	while (fgets(line, sizeof line, f)) {
		unsigned char rec[260];
		int len = strcspn(line, "\r\n"), n, i, sum = 0;
		unsigned long addr;

		if (len == 0)
			continue;
		if (end || line[0] != ':' || len < 11 || (len - 1) % 2)
			return InvalidFirmwareFile;
		for (n = 0; n < (len - 1) / 2; n++) {
			int b = hex(line + 1 + 2 * n);
			if (b < 0)
				return InvalidFirmwareFile;
			rec[n] = b;
			sum += b;
		}
		if ((sum & 0xFF) || rec[0] != n - 5 || ((rec[3] == 2 || rec[3] == 4) && rec[0] != 2))
			return InvalidFirmwareFile;
		addr = base + (rec[1] << 8 | rec[2]);
		switch (rec[3]) {
		case 0:
			if (addr + rec[0] > IMAGE_MAX)
				return InvalidFirmwareFile;
			for (i = 0; i < rec[0]; i++)
				image[addr + i] = rec[4 + i];
			if (addr + rec[0] > *size)
				*size = addr + rec[0];
			break;
		case 1:
			end = 1;
			break;
		case 2:
			base = (unsigned long)(rec[4] << 8 | rec[5]) << 4;
			break;
		case 4:
			base = (unsigned long)(rec[4] << 8 | rec[5]) << 16;
			break;
		case 3:
		case 5:
			break;
		default:
			return InvalidFirmwareFile;
		}
	}
	return end ? 0 : InvalidFirmwareFile;
}

/* The file name is a Windows CE path ('\' as separator). */
int CallDownloadFwmSPI(Board *board, const unsigned short *fileName)
{
	char name[4096];
	unsigned long size = 0;
	unsigned char *image;
	size_t n = 0;
	FILE *f;
	int ret;

	if (!board)
		return InvalidObjectPointer;
	for (; fileName && *fileName && n + 4 < sizeof name; fileName++) {
		unsigned c = *fileName == '\\' ? '/' : *fileName;
		if (c < 0x80)
			name[n++] = c;
		else if (c < 0x800) {
			name[n++] = 0xC0 | c >> 6;
			name[n++] = 0x80 | (c & 0x3F);
		} else {
			name[n++] = 0xE0 | c >> 12;
			name[n++] = 0x80 | (c >> 6 & 0x3F);
			name[n++] = 0x80 | (c & 0x3F);
		}
	}
	name[n] = 0;
	f = fopen(name, "r");
	if (!f)
		return FileNotFound;
	image = malloc(IMAGE_MAX);
	if (!image) {
		fclose(f);
		return MemoryAllocationFailed;
	}
	memset(image, 0xFF, IMAGE_MAX);
	ret = ReadHex(f, image, &size);
	fclose(f);
	if (ret) {
		free(image);
		return ret;
	}
	free(board->image);
	board->image = realloc(image, size ? size : 1);
	board->imageSize = size;
	return 0;
}
