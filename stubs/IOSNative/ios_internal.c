/*
 * Stand-in for the iOS app binary's own exports that PlistAndAppVerReader reaches through
 * [DllImport("__Internal")]. Built on this machine into libios_internal.so (see Stubs.csproj).
 * The app's files are read from ASSETS_DIR/Plugins/iOS: Info.plist gives the bundle identifier and
 * the app version, <name>.plist is returned by _GetPlist as "key;;;value;;;key;;;value".
 * Strings are returned malloc'd, because the .NET marshaller frees returned strings.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#ifndef ASSETS_DIR
#define ASSETS_DIR "Assets"
#endif

/* The device this stand-in plays: an iOS 8.1 system. */
#define OS_VERSION 8.1f

static char *read_file(const char *name)
{
	char path[4096];
	snprintf(path, sizeof(path), "%s/Plugins/iOS/%s.plist", ASSETS_DIR, name);
	FILE *f = fopen(path, "rb");
	if (f == NULL)
	{
		return NULL;
	}
	fseek(f, 0, SEEK_END);
	long size = ftell(f);
	fseek(f, 0, SEEK_SET);
	char *text = malloc(size + 1);
	size_t got = fread(text, 1, size, f);
	text[got] = '\0';
	fclose(f);
	return text;
}

/* Copies the text between start and the closing tag end_tag, or "" when it is missing. */
static char *between(const char *start, const char *end_tag, const char **next)
{
	const char *end = strstr(start, end_tag);
	if (end == NULL)
	{
		*next = start + strlen(start);
		return strdup("");
	}
	*next = end + strlen(end_tag);
	return strndup(start, end - start);
}

/* Reads the value element that follows a key: string, integer, real, true or false. */
static char *read_value(const char *p, const char **next)
{
	while (*p == ' ' || *p == '\t' || *p == '\r' || *p == '\n')
	{
		p++;
	}
	if (strncmp(p, "<string>", 8) == 0) return between(p + 8, "</string>", next);
	if (strncmp(p, "<integer>", 9) == 0) return between(p + 9, "</integer>", next);
	if (strncmp(p, "<real>", 6) == 0) return between(p + 6, "</real>", next);
	if (strncmp(p, "<string/>", 9) == 0) { *next = p + 9; return strdup(""); }
	if (strncmp(p, "<true/>", 7) == 0) { *next = p + 7; return strdup("true"); }
	if (strncmp(p, "<false/>", 8) == 0) { *next = p + 8; return strdup("false"); }
	*next = p;
	return NULL;
}

/* Joins every key of the plist with its value as "key;;;value;;;key;;;value". */
static char *plist_joined(const char *name)
{
	char *text = read_file(name);
	size_t cap = 256, len = 0;
	char *out = malloc(cap);
	out[0] = '\0';
	if (text == NULL)
	{
		return out;
	}
	const char *p = text;
	while ((p = strstr(p, "<key>")) != NULL)
	{
		char *key = between(p + 5, "</key>", &p);
		char *value = read_value(p, &p);
		if (value != NULL)
		{
			size_t need = len + strlen(key) + strlen(value) + 7;
			if (need > cap)
			{
				cap = need * 2;
				out = realloc(out, cap);
			}
			len += sprintf(out + len, "%s%s;;;%s", len > 0 ? ";;;" : "", key, value);
			free(value);
		}
		free(key);
	}
	free(text);
	return out;
}

/* The value of one key of a plist, or "" when the key or the file is missing. */
static char *plist_value(const char *name, const char *key)
{
	char *text = read_file(name);
	char *value = NULL;
	char tag[512];
	snprintf(tag, sizeof(tag), "<key>%s</key>", key);
	const char *p = text != NULL ? strstr(text, tag) : NULL;
	if (p != NULL)
	{
		value = read_value(p + strlen(tag), &p);
	}
	free(text);
	return value != NULL ? value : strdup("");
}

char *_GetBundleIdentifier(void)
{
	return plist_value("Info", "CFBundleIdentifier");
}

char *_GetAppVersion(void)
{
	return plist_value("Info", "CFBundleShortVersionString");
}

char *_GetPlist(const char *filename)
{
	return plist_joined(filename);
}

float _GetOSVersion(void)
{
	return OS_VERSION;
}

/* The App Store sheet inside the app exists from iOS 6 on. */
int _CanShowAppstoreInWindow(void)
{
	return OS_VERSION >= 6.0f;
}
