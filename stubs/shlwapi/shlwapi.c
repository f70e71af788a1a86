/* Stand-in for Windows' shlwapi.dll: SHCreateStreamOnFileW gives a COM IStream over a file.
 * Built with gcc into libshlwapi.so beside the program, where Mono's DllImport("shlwapi.dll")
 * finds it. QueryInterface, AddRef, Release, Read, Write, Stat, CopyTo and Commit work;
 * Seek, SetSize, Revert, LockRegion, UnlockRegion and Clone, which nothing calls, answer
 * E_NOTIMPL. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <fcntl.h>
#include <unistd.h>
#include <errno.h>
#include <sys/stat.h>

typedef int32_t HRESULT;
typedef uint32_t ULONG;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { uint32_t low, high; } FILETIME;
typedef struct {
	uint16_t *pwcsName; uint32_t type; uint64_t cbSize;
	FILETIME mtime, ctime, atime; uint32_t grfMode, grfLocksSupported;
	GUID clsid; uint32_t grfStateBits, reserved;
} STATSTG;

#define S_OK 0
#define S_FALSE 1
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define STG_E_READFAULT ((HRESULT)0x8003001E)
#define STG_E_WRITEFAULT ((HRESULT)0x8003001D)
#define HRESULT_FROM_ERRNO(e) ((e) == ENOENT ? (HRESULT)0x80070002 : (e) == EACCES ? (HRESULT)0x80070005 : (HRESULT)0x80004005)
#define STGM_WRITE 0x1
#define STGM_READWRITE 0x2
#define STGM_CREATE 0x1000

typedef struct Stream Stream;
typedef struct {
	HRESULT (*QueryInterface)(Stream *, const GUID *, void **);
	ULONG (*AddRef)(Stream *);
	ULONG (*Release)(Stream *);
	HRESULT (*Read)(Stream *, void *, ULONG, ULONG *);
	HRESULT (*Write)(Stream *, const void *, ULONG, ULONG *);
	HRESULT (*Seek)(Stream *, int64_t, uint32_t, uint64_t *);
	HRESULT (*SetSize)(Stream *, uint64_t);
	HRESULT (*CopyTo)(Stream *, Stream *, uint64_t, uint64_t *, uint64_t *);
	HRESULT (*Commit)(Stream *, uint32_t);
	HRESULT (*Revert)(Stream *);
	HRESULT (*LockRegion)(Stream *, uint64_t, uint64_t, uint32_t);
	HRESULT (*UnlockRegion)(Stream *, uint64_t, uint64_t, uint32_t);
	HRESULT (*Stat)(Stream *, STATSTG *, uint32_t);
	HRESULT (*Clone)(Stream *, Stream **);
} StreamVtbl;
struct Stream { const StreamVtbl *lpVtbl; ULONG refs; int fd; uint32_t mode; };

/* IUnknown, ISequentialStream, IStream */
static const GUID known[] = {
	{0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}},
	{0x0c733a30, 0x2a1c, 0x11ce, {0xad, 0xe5, 0x00, 0xaa, 0x00, 0x44, 0x77, 0x3d}},
	{0x0000000c, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}},
};

static ULONG AddRef(Stream *s) { return ++s->refs; }

static HRESULT QueryInterface(Stream *s, const GUID *iid, void **out)
{
	if (!out) return E_POINTER;
	for (size_t i = 0; i < sizeof known / sizeof known[0]; i++)
		if (!memcmp(iid, &known[i], sizeof(GUID))) { *out = s; AddRef(s); return S_OK; }
	*out = NULL;
	return E_NOINTERFACE;
}

static ULONG Release(Stream *s)
{
	ULONG left = --s->refs;
	if (!left) { close(s->fd); free(s); }
	return left;
}

static HRESULT Read(Stream *s, void *pv, ULONG cb, ULONG *pcbRead)
{
	size_t done = 0;
	while (done < cb) {
		ssize_t n = read(s->fd, (char *)pv + done, cb - done);
		if (n < 0) { if (errno == EINTR) continue; return STG_E_READFAULT; }
		if (n == 0) break;
		done += n;
	}
	if (pcbRead) *pcbRead = (ULONG)done;
	return done < cb ? S_FALSE : S_OK;
}

static HRESULT Write(Stream *s, const void *pv, ULONG cb, ULONG *pcbWritten)
{
	size_t done = 0;
	while (done < cb) {
		ssize_t n = write(s->fd, (const char *)pv + done, cb - done);
		if (n < 0) { if (errno == EINTR) continue; return STG_E_WRITEFAULT; }
		done += n;
	}
	if (pcbWritten) *pcbWritten = (ULONG)done;
	return S_OK;
}

static HRESULT CopyTo(Stream *s, Stream *dest, uint64_t cb, uint64_t *pcbRead, uint64_t *pcbWritten)
{
	char buf[1 << 16];
	uint64_t read_total = 0, written_total = 0;
	HRESULT hr = S_OK;
	while (read_total < cb) {
		ULONG want = cb - read_total < sizeof buf ? (ULONG)(cb - read_total) : sizeof buf, got = 0, put = 0;
		hr = Read(s, buf, want, &got);
		if (hr < 0 || got == 0) break;
		read_total += got;
		hr = dest->lpVtbl->Write(dest, buf, got, &put);
		written_total += put;
		if (hr < 0) break;
	}
	if (pcbRead) *pcbRead = read_total;
	if (pcbWritten) *pcbWritten = written_total;
	return hr < 0 ? hr : S_OK;
}

static HRESULT Commit(Stream *s, uint32_t flags)
{
	(void)flags;
	return (s->mode & (STGM_WRITE | STGM_READWRITE)) && fsync(s->fd) ? STG_E_WRITEFAULT : S_OK;
}

static HRESULT Stat(Stream *s, STATSTG *st, uint32_t flags)
{
	struct stat info;
	(void)flags; /* no name is ever given back */
	if (!st) return E_POINTER;
	if (fstat(s->fd, &info)) return STG_E_READFAULT;
	memset(st, 0, sizeof *st);
	st->type = 2; /* STGTY_STREAM */
	st->cbSize = (uint64_t)info.st_size;
	st->grfMode = s->mode;
	return S_OK;
}

static HRESULT NotImplemented(void) { return E_NOTIMPL; }

static const StreamVtbl vtbl = {
	QueryInterface, AddRef, Release, Read, Write, (void *)NotImplemented,
	(void *)NotImplemented, CopyTo, Commit, (void *)NotImplemented,
	(void *)NotImplemented, (void *)NotImplemented, Stat, (void *)NotImplemented,
};

/* UTF-16 to UTF-8, with Windows' backslashes turned into slashes. */
static char *path_from_wide(const uint16_t *w)
{
	size_t n = 0;
	while (w[n]) n++;
	char *out = malloc(n * 3 + 1), *p = out;
	if (!out) return NULL;
	for (size_t i = 0; i < n; i++) {
		uint32_t c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
		if (c == '\\') c = '/';
		if (c < 0x80) *p++ = c;
		else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
		else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
	}
	*p = 0;
	return out;
}

HRESULT SHCreateStreamOnFileW(const uint16_t *file, uint32_t mode, Stream **out)
{
	if (!file || !out) return E_POINTER;
	*out = NULL;
	char *path = path_from_wide(file);
	if (!path) return E_OUTOFMEMORY;
	int flags = mode & STGM_READWRITE ? O_RDWR : mode & STGM_WRITE ? O_WRONLY : O_RDONLY;
	if (mode & STGM_CREATE) flags |= O_CREAT | O_TRUNC;
	int fd = open(path, flags, 0666);
	int err = errno;
	free(path);
	if (fd < 0) return HRESULT_FROM_ERRNO(err);
	Stream *s = malloc(sizeof *s);
	if (!s) { close(fd); return E_OUTOFMEMORY; }
	s->lpVtbl = &vtbl; s->refs = 1; s->fd = fd; s->mode = mode;
	*out = s;
	return S_OK;
}
