/* PtQREncode.c: a replacement, for this machine, of the Windows library PtQREncode.dll (QRCode);
 * only the members that EncodeForm calls. */

/* The Windows library needs this call only with a HASP dongle or as a trial version. This machine has
 * neither: the key is taken and nothing is done with it. */
void PtQREncodeRegister(const char *KeyStr)
{
	(void)KeyStr;
}
