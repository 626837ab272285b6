/* PtQREncode.c: a replacement, for this machine, of the Windows library PtQREncode.dll (QRCode);
 * only the members that EncodeForm calls. Its encoding is done by libzint. */
#include <string.h>
#include <zint.h>
#include "PtImage.h"

/* The Windows library needs this call only with a HASP dongle or as a trial version. This machine has
 * neither: the key is taken and nothing is done with it. */
void PtQREncodeRegister(const char *KeyStr)
{
	(void)KeyStr;
}

/* Field for field as the PTQRENCODE struct of EncodeForm.cs. */
typedef struct
{
	unsigned char *pData;        /* In : input data buffer */
	int nDataLength;             /* In : input data length */
	short wVersion;              /* In : version of the symbol, 0 for automatic */
	short wMaskNumber;           /* In : mask pattern 0 to 7, 8 for automatic */
	short wEccLevel;             /* In : ECC level, numbered M 0, L 1, H 2, Q 3 */
	short wModule;               /* In : size of each module (pixels) */
	short wGroupTotal;           /* In : total numbers of structure append */
	short wGroupIndex;           /* In : index number of structure append */
	short wLeftSpace;            /* the four spaces in module widths */
	short wRightSpace;
	short wTopSpace;
	short wBottomSpace;
} PTQRENCODE;

void PtQREncodeInit(PTQRENCODE *pEncode)
{
	memset(pEncode, 0, sizeof(*pEncode));
	pEncode->wMaskNumber = 8;
	pEncode->wModule = 4;
	pEncode->wLeftSpace = pEncode->wRightSpace = pEncode->wTopSpace = pEncode->wBottomSpace = 4;
}

int PtQREncode(PTQRENCODE *pEncode, PTIMAGE *pImage)
{
	static const int zintLevels[] = { 2, 1, 4, 3 };   /* libzint numbers L 1, M 2, Q 3, H 4 */
	struct zint_symbol *symbol = ZBarcode_Create();
	symbol->symbology = BARCODE_QRCODE;
	symbol->option_1 = zintLevels[pEncode->wEccLevel];
	symbol->option_2 = pEncode->wVersion;
	if (pEncode->wMaskNumber < 8)
		symbol->option_3 = (pEncode->wMaskNumber + 1) << 8;   /* libzint takes mask + 1 in bits 8 to 11 */
	return PtEncodeSymbol(symbol, pEncode->pData, pEncode->nDataLength, pEncode->wModule, pEncode->wModule,
		pEncode->wLeftSpace, pEncode->wRightSpace, pEncode->wTopSpace, pEncode->wBottomSpace, pImage);
}
