/*
 * win32stub.c -- a stand-in for Windows, for running FindFile under Mono on Linux.
 *
 * It replaces the Windows DLL functions that Library.NativeMethods and Library.WinTrust
 * import (kernel32, user32, shcore, dwmapi, imm32, shlwapi, shell32, wintrust).
 * App.config maps each of those DLL names here (<dllmap>), so the C# code stays as it is.
 * Each function does the plain real thing where Linux has one (process id, error text,
 * deleting files / moving them to the trash) and otherwise answers as Windows does when
 * the facility is absent (error HRESULT / FALSE / 0), so that the program's own fallbacks run.
 * AssocQueryString knows only ".pdf": the PDF viewer stand-in "pdfviewer" beside this library.
 *
 * Strings are UTF-16 (uint16_t), as in Windows; Linux wchar_t is 32-bit and is not used.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <ftw.h>
#include <limits.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/wait.h>
#include <time.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef uint16_t WCHAR;

#define S_OK          0
#define S_FALSE       1
#define E_NOTIMPL     ((HRESULT)0x80004001)
#define E_POINTER     ((HRESULT)0x80004003)
#define HRESULT_ERROR_NO_ASSOCIATION ((HRESULT)0x80070483)
#define DWM_E_COMPOSITIONDISABLED    ((HRESULT)0x80263001)
#define TRUST_E_PROVIDER_UNKNOWN     ((HRESULT)0x800B0001)

#define FO_DELETE     3
#define FOF_ALLOWUNDO 0x40

extern char **environ;

/* ---- UTF-16 <-> UTF-8 ---- */

static size_t wlen(const WCHAR *w) {
    size_t n = 0;
    while (w[n]) n++;
    return n;
}

static char *to_utf8(const WCHAR *w) {
    size_t n = wlen(w), o = 0;
    char *s = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000) {
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        }
        if (c < 0x80) {
            s[o++] = (char)c;
        } else if (c < 0x800) {
            s[o++] = (char)(0xC0 | c >> 6);
            s[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            s[o++] = (char)(0xE0 | c >> 12);
            s[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            s[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            s[o++] = (char)(0xF0 | c >> 18);
            s[o++] = (char)(0x80 | (c >> 12 & 0x3F));
            s[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            s[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    s[o] = 0;
    return s;
}

/* writes at most max units (without NUL); returns the full length in UTF-16 units */
static size_t to_utf16(const char *s, WCHAR *w, size_t max) {
    const unsigned char *p = (const unsigned char *)s;
    size_t o = 0;
    while (*p) {
        uint32_t c = *p++;
        int k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (k) c &= 0x3F >> k;
        while (k-- > 0 && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (o + 1 < max) {
                w[o] = (WCHAR)(0xD800 + ((c - 0x10000) >> 10));
                w[o + 1] = (WCHAR)(0xDC00 + ((c - 0x10000) & 0x3FF));
            }
            o += 2;
        } else {
            if (o < max) w[o] = (WCHAR)c;
            o++;
        }
    }
    return o;
}

/* ---- kernel32 ---- */

uint32_t GetCurrentProcessId(void) {
    return (uint32_t)getpid();
}

void *GetCurrentProcess(void) {
    return (void *)(intptr_t)-1;    /* the pseudo handle of the current process */
}

uint32_t FormatMessageW(uint32_t flags, void *source, uint32_t id, uint32_t lang, WCHAR *buf, uint32_t size, void *args) {
    size_t n = to_utf16(strerror((int)id), buf, size);
    if (n >= size) {
        if (size > 0) buf[0] = 0;
        return 0;
    }
    buf[n] = 0;
    return (uint32_t)n;
}

/* ---- user32 ---- */

uint32_t GetGuiResources(void *process, uint32_t flags) {
    errno = ENOSYS;
    return 0;
}

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;

void *MonitorFromPoint(POINT pt, uint32_t flags) {
    return (void *)(intptr_t)1;     /* the one display */
}

int32_t DestroyIcon(void *icon) {
    return 0;
}

intptr_t GetWindowLongPtrW(void *hwnd, int32_t index) {
    return 0;
}

intptr_t SendMessageW(void *hwnd, int32_t msg, int32_t wparam, int32_t lparam) {
    return 0;
}

int32_t GetWindowRect(void *hwnd, RECT *rc) {
    return 0;
}

/* ---- shcore, dwmapi, imm32 ---- */

HRESULT GetDpiForMonitor(void *monitor, int32_t type, int32_t *dpiX, int32_t *dpiY) {
    *dpiX = *dpiY = 96;
    return S_OK;
}

HRESULT DwmGetWindowAttribute(void *hwnd, uint32_t attr, void *value, uint32_t size) {
    return DWM_E_COMPOSITIONDISABLED;
}

void *ImmGetContext(void *hwnd) {
    return NULL;
}

int32_t ImmGetOpenStatus(void *himc) {
    return 0;
}

int32_t ImmReleaseContext(void *hwnd, void *himc) {
    return 0;
}

/* ---- shlwapi ---- */

HRESULT AssocQueryStringW(uint32_t flags, uint32_t str, const WCHAR *assoc, const WCHAR *extra, WCHAR *out, uint32_t *cch) {
    char *ext = assoc ? to_utf8(assoc) : strdup("");
    int pdf = strcasecmp(ext, ".pdf") == 0;
    free(ext);
    if (!pdf) {
        return HRESULT_ERROR_NO_ASSOCIATION;
    }
    Dl_info info;
    char path[PATH_MAX], exe[PATH_MAX + 16];
    dladdr((void *)AssocQueryStringW, &info);
    if (!realpath(info.dli_fname, path)) {
        snprintf(path, sizeof path, "%s", info.dli_fname);
    }
    char *slash = strrchr(path, '/');
    snprintf(exe, sizeof exe, "%.*s/pdfviewer", slash ? (int)(slash - path) : 1, slash ? path : ".");
    uint32_t need = (uint32_t)to_utf16(exe, NULL, 0) + 1;
    if (out == NULL) {
        *cch = need;
        return S_FALSE;
    }
    if (*cch < need) {
        *cch = need;
        return E_POINTER;
    }
    to_utf16(exe, out, need);
    out[need - 1] = 0;
    *cch = need;
    return S_OK;
}

/* ---- shell32 ---- */

typedef struct {
    void *hwnd;
    uint32_t wFunc;
    const WCHAR *pFrom;
    const WCHAR *pTo;
    uint16_t fFlags;
    int32_t fAnyOperationsAborted;
    void *hNameMappings;
    const WCHAR *lpszProgressTitle;
} SHFILEOPSTRUCTW;

HRESULT SHGetStockIconInfo(uint32_t siid, uint32_t flags, void *psii) {
    return E_NOTIMPL;
}

/* ShellContextMenu: no shell, so no shell item (and no context menu) */
HRESULT SHCreateItemFromParsingName(const WCHAR *path, void *pbc, const void *riid, void **ppv) {
    if (ppv) *ppv = 0;
    return E_NOTIMPL;
}

static int remove_one(const char *path, const struct stat *st, int type, struct FTW *ftw) {
    return remove(path);
}

static void mkdirs(char *dir) {
    for (char *p = dir + 1; *p; p++) {
        if (*p == '/') {
            *p = 0;
            mkdir(dir, 0700);
            *p = '/';
        }
    }
    mkdir(dir, 0700);
}

/* moves path to the freedesktop trash ($XDG_DATA_HOME/Trash or ~/.local/share/Trash) */
static int to_trash(const char *path) {
    char base[PATH_MAX], files[PATH_MAX + 8], infos[PATH_MAX + 8], dst[PATH_MAX * 2], inf[PATH_MAX * 2];
    const char *xdg = getenv("XDG_DATA_HOME"), *home = getenv("HOME");
    if (xdg && *xdg) {
        snprintf(base, sizeof base, "%s/Trash", xdg);
    } else {
        snprintf(base, sizeof base, "%s/.local/share/Trash", home ? home : "");
    }
    snprintf(files, sizeof files, "%s/files", base);
    snprintf(infos, sizeof infos, "%s/info", base);
    mkdirs(files);
    mkdirs(infos);
    char abs[PATH_MAX];
    if (!realpath(path, abs)) return errno;
    const char *name = strrchr(abs, '/') + 1;
    int fd = -1;
    for (int i = 1; fd < 0 && i < 10000; i++) {
        if (i == 1) {
            snprintf(dst, sizeof dst, "%s/%s", files, name);
            snprintf(inf, sizeof inf, "%s/%s.trashinfo", infos, name);
        } else {
            snprintf(dst, sizeof dst, "%s/%s.%d", files, name, i);
            snprintf(inf, sizeof inf, "%s/%s.%d.trashinfo", infos, name, i);
        }
        struct stat st;
        if (lstat(dst, &st) == 0) continue;
        fd = open(inf, O_WRONLY | O_CREAT | O_EXCL, 0600);
        if (fd < 0 && errno != EEXIST) return errno;
    }
    if (fd < 0) return EEXIST;
    char date[32];
    time_t now = time(NULL);
    strftime(date, sizeof date, "%Y-%m-%dT%H:%M:%S", localtime(&now));
    dprintf(fd, "[Trash Info]\nPath=");
    for (const unsigned char *p = (const unsigned char *)abs; *p; p++) {
        if (*p == '/' || (*p < 0x80 && (isalnum(*p) || strchr("-._~", *p)))) dprintf(fd, "%c", *p);
        else dprintf(fd, "%%%02X", *p);
    }
    dprintf(fd, "\nDeletionDate=%s\n", date);
    close(fd);
    if (rename(abs, dst) == 0) return 0;
    int err = errno;
    if (err == EXDEV) {     /* another file system: let mv copy it over */
        pid_t pid;
        char *argv[] = { "mv", "--", abs, dst, NULL };
        int status = 0;
        if (posix_spawnp(&pid, "mv", NULL, NULL, argv, environ) == 0) {
            waitpid(pid, &status, 0);
        }
        struct stat st;
        err = lstat(abs, &st) == 0 ? EXDEV : 0;
    }
    if (err) unlink(inf);
    return err;
}

HRESULT SHFileOperationW(SHFILEOPSTRUCTW *op) {
    op->fAnyOperationsAborted = 0;
    if (op->wFunc != FO_DELETE) {
        return E_NOTIMPL;
    }
    int err = 0;
    for (const WCHAR *w = op->pFrom; w && *w && !err; w += wlen(w) + 1) {
        char *path = to_utf8(w);
        struct stat st;
        if (lstat(path, &st) != 0) {
            err = errno;
        } else if (op->fFlags & FOF_ALLOWUNDO) {
            err = to_trash(path);
        } else if (nftw(path, remove_one, 16, FTW_DEPTH | FTW_PHYS) != 0) {
            err = errno ? errno : EIO;
        }
        free(path);
    }
    return err;
}

/* ---- wintrust ---- */

HRESULT WinVerifyTrust(void *hwnd, void *action, void *data) {
    return TRUST_E_PROVIDER_UNKNOWN;
}
