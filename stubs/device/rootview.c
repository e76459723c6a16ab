/*
 * Part of the stand-in for the device's file system (see run beside this file). An LD_PRELOAD
 * library that hides the host folders mounted into the device folder from the listing of "/",
 * so the program walks only the device's own folders. ROOTVIEW_HIDE names them, each after a
 * '/'. Mono lists folders with opendir and readdir_r.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdlib.h>
#include <string.h>

#define MAX_ROOTS 64

static DIR *roots[MAX_ROOTS];

DIR *opendir(const char *name)
{
	static DIR *(*real_opendir)(const char *);
	char path[PATH_MAX];
	DIR *dir;
	int i;

	if (!real_opendir) real_opendir = (DIR *(*)(const char *)) dlsym(RTLD_NEXT, "opendir");
	dir = real_opendir(name);
	if (dir && realpath(name, path) && strcmp(path, "/") == 0)
	{
		for (i = 0; i < MAX_ROOTS; i++)
		{
			if (__sync_bool_compare_and_swap(&roots[i], NULL, dir)) break;
		}
	}
	return dir;
}

static int is_hidden(DIR *dir, const char *name)
{
	const char *list = getenv("ROOTVIEW_HIDE");
	size_t length = strlen(name);
	const char *p;
	int i;

	for (i = 0; i < MAX_ROOTS && roots[i] != dir; i++);
	if (i == MAX_ROOTS || !list) return 0;
	for (p = strstr(list, name); p; p = strstr(p + 1, name))
	{
		if (p > list && p[-1] == '/' && (p[length] == '/' || p[length] == 0)) return 1;
	}
	return 0;
}

int readdir_r(DIR *dir, struct dirent *entry, struct dirent **result)
{
	static int (*real_readdir_r)(DIR *, struct dirent *, struct dirent **);
	int rc;

	if (!real_readdir_r) real_readdir_r = (int (*)(DIR *, struct dirent *, struct dirent **)) dlsym(RTLD_NEXT, "readdir_r");
	do rc = real_readdir_r(dir, entry, result);
	while (rc == 0 && *result && is_hidden(dir, (*result)->d_name));
	return rc;
}

int closedir(DIR *dir)
{
	static int (*real_closedir)(DIR *);
	int i;

	if (!real_closedir) real_closedir = (int (*)(DIR *)) dlsym(RTLD_NEXT, "closedir");
	for (i = 0; i < MAX_ROOTS; i++)
	{
		__sync_bool_compare_and_swap(&roots[i], dir, NULL);
	}
	return real_closedir(dir);
}
