/*
 * Stand-in for the device's coredll.dll: SHCreateShortcut, which Link.CreateFileLink calls.
 * It writes the device's text shortcut, "<number of characters of the target>#<target>", at the
 * shortcut path, reading '\' as '/' as MONO_IOMAP does. Like the device's, it returns FALSE (0)
 * without writing when the shortcut file already exists or cannot be written, TRUE (1) otherwise.
 */
#include <stdio.h>
#include <string.h>

int SHCreateShortcut(const char *szShortcut, const char *szTarget)
{
	char path[4096];
	size_t i, length = 0;
	FILE *f;

	if (strlen(szShortcut) >= sizeof(path)) return 0;
	for (i = 0; szShortcut[i]; i++) path[i] = szShortcut[i] == '\\' ? '/' : szShortcut[i];
	path[i] = 0;

	/* UTF-8 continuation bytes are not characters of their own. */
	for (i = 0; szTarget[i]; i++) if ((szTarget[i] & 0xC0) != 0x80) length++;

	f = fopen(path, "wx");
	if (f == NULL) return 0;
	fprintf(f, "%u#%s", (unsigned) length, szTarget);
	return fclose(f) == 0;
}
