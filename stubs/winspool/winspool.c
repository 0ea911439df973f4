/*
 * Stand-in for the Windows print spooler (winspool.drv) on Mono: Ultima.dll.config maps
 * winspool.drv to this library. Each raw print job (StartDocPrinter .. EndDocPrinter) is written
 * to a file in the folder named by the environment variable ULTIMA_SPOOL_DIR, named
 * <printer>-<document>-<process id>-<job number>.prn, so the printed bytes can be read back.
 * Without that variable no printer can be opened (OpenPrinter returns 0). Handles are small
 * numbers in a pointer-sized HANDLE; ClosePrinter releases one.
 */
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define MAX_JOBS 64

typedef struct { char *pDocName; char *pOutputFile; char *pDatatype; } DOC_INFO_1;

static struct { int used; char printer[128]; FILE *file; } jobs[MAX_JOBS];
static int job_number;

static void copy_safe(char *dest, size_t size, const char *src)
{
	size_t i;
	for (i = 0; src && src[i] && i + 1 < size; i++)
		dest[i] = (src[i] == '/' || src[i] == '\\') ? '_' : src[i];
	dest[i] = 0;
}

int OpenPrinter(const char *pPrinterName, intptr_t *phPrinter, void *pDefault)
{
	intptr_t h;
	(void)pDefault;
	if (!getenv("ULTIMA_SPOOL_DIR"))
		return 0;
	for (h = 1; h < MAX_JOBS; h++) {
		if (!jobs[h].used) {
			jobs[h].used = 1;
			copy_safe(jobs[h].printer, sizeof jobs[h].printer, pPrinterName);
			*phPrinter = h;
			return 1;
		}
	}
	return 0;
}

int StartDocPrinter(intptr_t hPrinter, int Level, DOC_INFO_1 *pDocInfo)
{
	char doc[128], path[1024];
	const char *dir = getenv("ULTIMA_SPOOL_DIR");
	if (hPrinter <= 0 || hPrinter >= MAX_JOBS || !jobs[hPrinter].used || jobs[hPrinter].file || Level != 1 || !dir)
		return 0;
	copy_safe(doc, sizeof doc, pDocInfo ? pDocInfo->pDocName : NULL);
	snprintf(path, sizeof path, "%s/%s-%s-%d-%d.prn", dir, jobs[hPrinter].printer, doc, (int)getpid(), ++job_number);
	jobs[hPrinter].file = fopen(path, "wb");
	return jobs[hPrinter].file ? job_number : 0;
}

int WritePrinter(intptr_t hPrinter, const void *pBuf, int cbBuf, int *pcWritten)
{
	size_t written;
	if (hPrinter <= 0 || hPrinter >= MAX_JOBS || !jobs[hPrinter].file || cbBuf < 0)
		return 0;
	written = fwrite(pBuf, 1, (size_t)cbBuf, jobs[hPrinter].file);
	if (pcWritten)
		*pcWritten = (int)written;
	return written == (size_t)cbBuf;
}

int EndDocPrinter(intptr_t hPrinter)
{
	int ok;
	if (hPrinter <= 0 || hPrinter >= MAX_JOBS || !jobs[hPrinter].file)
		return 0;
	ok = fclose(jobs[hPrinter].file) == 0;
	jobs[hPrinter].file = NULL;
	return ok;
}

int ClosePrinter(intptr_t hPrinter)
{
	if (hPrinter <= 0 || hPrinter >= MAX_JOBS || !jobs[hPrinter].used)
		return 0;
	if (jobs[hPrinter].file)
		fclose(jobs[hPrinter].file);
	jobs[hPrinter].file = NULL;
	jobs[hPrinter].used = 0;
	return 1;
}
