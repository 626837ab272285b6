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

#endif
