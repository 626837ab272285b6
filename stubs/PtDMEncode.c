/* PtDMEncode.c: a replacement, for this machine, of the Windows library PtDMEncode.dll (DataMatrix);
 * only the members that EncodeForm calls. Its encoding is done by libzint. */
#include <string.h>
#include <zint.h>
#include "PtImage.h"

/* The Windows library needs this call only with a HASP dongle or as a trial version. This machine has
 * neither: the key is taken and nothing is done with it. */
void PtDMEncodeRegister(const char *KeyStr)
{
	(void)KeyStr;
}

/* Field for field as the PTDMENCODE struct of EncodeForm.cs. */
typedef struct
{
	unsigned char *pData;        /* In : input data buffer */
	int nDataLength;             /* In : input data length */
	short wSymbolSize;           /* In : 0 square auto, 1 to 30 a size in libzint's order */
	short wModule;               /* In : size of each module (pixels) */
	short wGroupTotal;           /* In : total numbers of structure append */
	short wGroupIndex;           /* In : index number of structure append */
	short wFileIDHigh;           /* In : high word of file ID */
	short wFileIDLow;            /* In : low word of file ID */
	short wLeftSpace;            /* the four spaces in module widths */
	short wRightSpace;
	short wTopSpace;
	short wBottomSpace;
} PTDMENCODE;

void PtDMEncodeInit(PTDMENCODE *pEncode)
{
	memset(pEncode, 0, sizeof(*pEncode));
	pEncode->wModule = 4;
	pEncode->wLeftSpace = pEncode->wRightSpace = pEncode->wTopSpace = pEncode->wBottomSpace = 2;
}

int PtDMEncode(PTDMENCODE *pEncode, PTIMAGE *pImage)
{
	struct zint_symbol *symbol = ZBarcode_Create();
	symbol->symbology = BARCODE_DATAMATRIX;
	symbol->option_2 = pEncode->wSymbolSize;
	symbol->option_3 = DM_SQUARE;   /* when option_2 is 0, the smallest square size that holds the data */
	return PtEncodeSymbol(symbol, pEncode->pData, pEncode->nDataLength, pEncode->wModule, pEncode->wModule,
		pEncode->wLeftSpace, pEncode->wRightSpace, pEncode->wTopSpace, pEncode->wBottomSpace, pImage);
}
