/* PtImageRW.c: a replacement, for this machine, of the Windows library PtImageRW.dll; only the members
 * that EncodeForm calls. An image holds a DIB, which PtSaveImage writes as a Windows BMP file. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "PtImage.h"

static void PutLittleEndian(unsigned char *p, unsigned int value, int bytes)
{
	for (int i = 0; i < bytes; i++)
		p[i] = (unsigned char)(value >> (8 * i));
}

void PtInitImage(PTIMAGE *pImage)
{
	memset(pImage, 0, sizeof(*pImage));
}

int PtSaveImage(const char *filename, PTIMAGE *pImage)
{
	int stride = (pImage->dwWidth * pImage->wBitsPerPixel + 31) / 32 * 4;
	int imageSize = stride * pImage->dwHeight;
	int colors = pImage->wBitsPerPixel <= 8 ? 1 << pImage->wBitsPerPixel : 0;
	int offset = 14 + 40 + colors * 4;
	unsigned char header[14 + 40] = { 'B', 'M' };
	PutLittleEndian(header + 2, offset + imageSize, 4);   /* BITMAPFILEHEADER */
	PutLittleEndian(header + 10, offset, 4);
	PutLittleEndian(header + 14, 40, 4);                  /* BITMAPINFOHEADER */
	PutLittleEndian(header + 18, pImage->dwWidth, 4);
	PutLittleEndian(header + 22, pImage->dwHeight, 4);
	PutLittleEndian(header + 26, 1, 2);
	PutLittleEndian(header + 28, pImage->wBitsPerPixel, 2);
	PutLittleEndian(header + 34, imageSize, 4);
	PutLittleEndian(header + 46, colors, 4);

	FILE *file = fopen(filename, "wb");
	if (!file)
		return PT_IMAGERW_FAIL;
	int written = fwrite(header, sizeof(header), 1, file) == 1
		&& fwrite(pImage->pPalette, 4, colors, file) == (size_t)colors
		&& fwrite(pImage->pBits, 1, imageSize, file) == (size_t)imageSize;
	return fclose(file) == 0 && written ? PT_IMAGERW_SUCCESS : PT_IMAGERW_FAIL;
}

void PtFreeImage(PTIMAGE *pImage)
{
	free(pImage->pBits);
	free(pImage->pPalette);
	PtInitImage(pImage);
}
