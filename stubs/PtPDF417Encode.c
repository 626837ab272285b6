/* PtPDF417Encode.c: a replacement, for this machine, of the Windows library PtPDF417Encode.dll (PDF417);
 * only the members that EncodeForm calls. Its encoding is done by libzint. */
#include <string.h>
#include <zint.h>
#include "PtImage.h"

/* The Windows library needs this call only with a HASP dongle or as a trial version. This machine has
 * neither: the key is taken and nothing is done with it. */
void PtPDF417EncodeRegister(const char *KeyStr)
{
	(void)KeyStr;
}

/* Field for field as the PTPDF417ENCODE struct of EncodeForm.cs. */
typedef struct
{
	unsigned char *pData;        /* In : input data buffer */
	int nDataLength;             /* In : input data length */
	int bIsTruncated;            /* Out: Indicates if Right RAPs are required */
	short wEccPercent;           /* In : Error correction percentage (unused) */
	short wEccLevel;             /* In : Error correction level */
	short wCols;                 /* In : Number of columns, 0 to choose from the data */
	short wRows;                 /* In : Number of rows, 0 to choose from the data */
	short wAspectHeigh;          /* In : unused */
	short wAspectWidth;          /* In : unused */
	short wXModule;              /* In : Module width in pixels */
	short wModuleAspectRatio;    /* In : Row height in module widths */
	short wLeftSpace;            /* the four spaces in module widths */
	short wRightSpace;
	short wTopSpace;
	short wBottomSpace;
} PTPDF417ENCODE;

void PtPDF417EncodeInit(PTPDF417ENCODE *pEncode)
{
	memset(pEncode, 0, sizeof(*pEncode));
	pEncode->wEccLevel = 2;
	pEncode->wXModule = 2;
	pEncode->wModuleAspectRatio = 3;
	pEncode->wLeftSpace = pEncode->wRightSpace = pEncode->wTopSpace = pEncode->wBottomSpace = 2;
}

int PtPDF417Encode(PTPDF417ENCODE *pEncode, PTIMAGE *pImage)
{
	struct zint_symbol *symbol = ZBarcode_Create();
	symbol->symbology = BARCODE_PDF417;
	symbol->option_1 = pEncode->wEccLevel;
	symbol->option_2 = pEncode->wCols;
	symbol->option_3 = pEncode->wRows;
	return PtEncodeSymbol(symbol, pEncode->pData, pEncode->nDataLength, pEncode->wXModule,
		pEncode->wModuleAspectRatio * pEncode->wXModule, pEncode->wLeftSpace, pEncode->wRightSpace,
		pEncode->wTopSpace, pEncode->wBottomSpace, pImage);
}
