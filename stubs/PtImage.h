/* PtImage.h: shared by the replacements, for this machine, of the Windows libraries PtImageRW.dll,
 * PtPDF417Encode.dll, PtQREncode.dll and PtDMEncode.dll that EncodeForm calls through DllImport. */
#ifndef PTIMAGE_H
#define PTIMAGE_H

/* Field for field as the PTIMAGE struct of EncodeForm.cs. */
typedef struct
{
	int dwWidth;                 /* image width in pixels */
	int dwHeight;                /* image height in pixels */
	unsigned char *pBits;        /* DIB rows, bottom-up, each padded to 4 bytes */
	unsigned char *pPalette;     /* RGBQUAD entries, 1 << wBitsPerPixel of them */
	short wBitsPerPixel;
} PTIMAGE;

#define PT_IMAGERW_FAIL    0x00000000
#define PT_IMAGERW_SUCCESS 0x00000001

/* The three encoders share their return values. */
#define PT_ENCODE_FAIL        0x00000000
#define PT_ENCODE_SUCCESS     0x00000001
#define PT_ENCODE_ALLOC_ERROR 0x00000200
#define PT_ENCODE_DATA_BIG    0x00000201

/* PtSymbol.c, built into each encoder: encodes the data into symbol (set up by the caller, deleted
 * here) with libzint and draws it into pImage, each module xPixels wide and each row yPixels high,
 * with the given spaces in module widths around it. Allocates nothing on failure. */
struct zint_symbol;
int PtEncodeSymbol(struct zint_symbol *symbol, const unsigned char *pData, int nDataLength, int xPixels,
	int yPixels, int leftSpace, int rightSpace, int topSpace, int bottomSpace, PTIMAGE *pImage);

#endif
