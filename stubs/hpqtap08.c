/* Stand-in for hpqtap08.dll, the native help library ZendaLin.HelpHandler calls
   (TapasHandleHelpButton(hwnd, context, templateID)). Built with gcc into bin/libhpqtap08.so;
   ZendaLin.dll.config maps the DllImport name to it. Each call appends
   "help requested: template <id>" to hpqtap08.log in the temp folder ($TMPDIR, else /tmp)
   and prints the same line on standard error. */
#include <stdio.h>
#include <stdlib.h>
#include <time.h>

void TapasHandleHelpButton(void *hwnd, void *context, int templateID)
{
	const char *dir = getenv("TMPDIR");
	char path[4096];
	char stamp[32];
	time_t now = time(NULL);
	FILE *log;

	if (dir == NULL || dir[0] == '\0')
		dir = "/tmp";
	snprintf(path, sizeof(path), "%s/hpqtap08.log", dir);
	strftime(stamp, sizeof(stamp), "%Y-%m-%d %H:%M:%S", localtime(&now));
	log = fopen(path, "a");
	if (log != NULL) {
		fprintf(log, "%s help requested: template %d (window %p)\n", stamp, templateID, hwnd);
		fclose(log);
	}
	fprintf(stderr, "hpqtap08: help requested: template %d\n", templateID);
}
