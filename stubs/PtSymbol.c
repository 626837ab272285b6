/* PtSymbol.c: part of the replacements, for this machine, of the Windows libraries PtPDF417Encode.dll,
 * PtQREncode.dll and PtDMEncode.dll, built into each: libzint encodes, and the symbol is drawn as a
 * 1-bit DIB, dark modules black on white. */
#include <stdlib.h>
#include <string.h>
#include <zint.h>
#include "PtImage.h"

int PtEncodeSymbol(struct zint_symbol *symbol, const unsigned char *pData, int nDataLength, int xPixels,
	int yPixels, int leftSpace, int rightSpace, int topSpace, int bottomSpace, PTIMAGE *pImage)
{
	static const unsigned char whiteBlack[8] = { 255, 255, 255, 0, 0, 0, 0, 0 };
	int result = ZBarcode_Encode(symbol, pData, nDataLength);
	if (result >= ZINT_ERROR)
	{
		ZBarcode_Delete(symbol);
		return result == ZINT_ERROR_TOO_LONG ? PT_ENCODE_DATA_BIG : PT_ENCODE_FAIL;
	}

	int width = (leftSpace + symbol->width + rightSpace) * xPixels;
	int height = (topSpace + bottomSpace) * xPixels + symbol->rows * yPixels;
	int stride = (width + 31) / 32 * 4;
	unsigned char *bits = calloc(stride, height);
	unsigned char *palette = malloc(sizeof(whiteBlack));
	if (!bits || !palette)
	{
		free(bits);
		free(palette);
		ZBarcode_Delete(symbol);
		return PT_ENCODE_ALLOC_ERROR;
	}
	memcpy(palette, whiteBlack, sizeof(whiteBlack));

	/* encoded_data holds each row's modules as bits, the first module in the lowest bit. */
	for (int y = 0; y < symbol->rows * yPixels; y++)
		for (int x = 0; x < symbol->width * xPixels; x++)
			if (symbol->encoded_data[y / yPixels][x / xPixels / 8] >> (x / xPixels % 8) & 1)
			{
				int px = leftSpace * xPixels + x, row = height - 1 - (topSpace * xPixels + y);
				bits[row * stride + px / 8] |= 0x80 >> (px % 8);
			}
	ZBarcode_Delete(symbol);

	pImage->dwWidth = width;
	pImage->dwHeight = height;
	pImage->pBits = bits;
	pImage->pPalette = palette;
	pImage->wBitsPerPixel = 1;
	return PT_ENCODE_SUCCESS;
}
