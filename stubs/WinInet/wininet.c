/* Stand-in for the Windows wininet.dll/urlmon.dll calls of BrowserForm and the IE engine stand-in: a process-wide connected state and the feature switch. */
#include <string.h>

#define INTERNET_OPTION_CONNECTED_STATE 50

static struct { int dwConnectedState, dwFlags; } connected = { 1, 0 }; /* INTERNET_STATE_CONNECTED */

int InternetSetOption(int hInternet, int dwOption, void *lpBuffer, int dwBufferLength)
{
	if (dwOption != INTERNET_OPTION_CONNECTED_STATE || dwBufferLength < (int)sizeof connected)
		return 0;
	memcpy(&connected, lpBuffer, sizeof connected);
	return 1;
}

int InternetQueryOption(int hInternet, int dwOption, void *lpBuffer, int *lpdwBufferLength)
{
	if (dwOption != INTERNET_OPTION_CONNECTED_STATE)
		return 0;
	if (*lpdwBufferLength > (int)sizeof connected)
		*lpdwBufferLength = sizeof connected;
	memcpy(lpBuffer, &connected, *lpdwBufferLength);
	return 1;
}

long CoInternetSetFeatureEnabled(int FeatureEntry, int dwFlags, int fEnable)
{
	return 0; /* S_OK */
}
