/* PtPDF417Encode.c: a replacement, for this machine, of the Windows library PtPDF417Encode.dll (PDF417);
 * only the members that EncodeForm calls. */

/* The Windows library needs this call only with a HASP dongle or as a trial version. This machine has
 * neither: the key is taken and nothing is done with it. */
void PtPDF417EncodeRegister(const char *KeyStr)
{
	(void)KeyStr;
}
