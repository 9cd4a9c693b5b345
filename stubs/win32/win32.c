/*
 * Stand-in for the Windows API that the core services library (SolneLioCommonCoreServices)
 * calls through NativeMethods: advapi32, netapi32, kernel32 and ws2_32 (the library's
 * SolneLioCommonCoreServices.dll.config maps those and mpr, secur32, shlwapi and winspool.drv to
 * libwin32stub.so, built from this file). It is not Windows. It serves one stand-in machine and its
 * domain, read from a plain text description: machine.txt beside this library, or the file that the
 * environment variable WIN32_STANDIN_MACHINE names. The format is described at the top of
 * machine.txt. Changes (start type, logon account, a started or deleted service) live in memory
 * for the life of the process. SIDs, ACLs, LocalAlloc/LocalFree, GetTickCount, Sleep and
 * WritePrivateProfileStringW (a real INI file on disk) do the real work.
 *
 * Layout: records come in the 32-bit Windows layout (4-byte pointers), and every block this
 * library hands out (netapi32 buffers, LocalAlloc, SIDs, handles, security descriptors) lies
 * below 2 GB, so a pointer read as a 32-bit int stays valid. Records written into a caller's
 * buffer (QueryServiceConfigW, QueryServiceConfig2W) need that buffer below 2 GB as well (take it
 * from LocalAlloc); a higher one fails with ERROR_INVALID_USER_BUFFER (1784).
 *
 * Errors: functions that Windows lets set the last error set errno to the Windows code (Mono's
 * SetLastError reads errno); netapi32 functions and GetNamedSecurityInfoW return the code.
 *
 * String encodings of the parameters (Mono passes LPTStr as UTF-8, LPWStr as UTF-16):
 *   UTF-8 in:   OpenSCManagerW (lpMachineName, lpDatabaseName), OpenServiceW (lpServiceName),
 *               ChangeServiceConfigW (every string), LookupAccountSidW (lpSystemName),
 *               LookupAccountNameW (lpSystemName, lpAccountName), ConvertStringSidToSidW (StringSid),
 *               GetNamedSecurityInfoW (pObjectName), WritePrivateProfileStringW (all four),
 *               CreateFileA (lpFileName).
 *   UTF-16 in:  every netapi32 string (servername, domainname, username, groupname,
 *               localgroupname, netname); StartServiceW's argument vector (ignored).
 *   UTF-16 out: every string inside a returned record or buffer, and the name and domain
 *               buffers of LookupAccountSidW and LookupAccountNameW.
 * Names compare without regard to ASCII case; a server name may carry a leading "\\" and a DNS
 * suffix. A null or empty server name, ".", "localhost" and this host's own name mean the computer
 * that the description marks local=yes.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <sched.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>
#include <time.h>
#include <unistd.h>

#define API __attribute__((visibility("default")))
typedef uint32_t DWORD;
typedef uint16_t WCHAR;
typedef int BOOL;

enum {
	ERROR_FILE_NOT_FOUND = 2, ERROR_PATH_NOT_FOUND = 3, ERROR_ACCESS_DENIED = 5, ERROR_INVALID_HANDLE = 6,
	ERROR_NOT_ENOUGH_MEMORY = 8, ERROR_WRITE_FAULT = 29, ERROR_BAD_NETPATH = 53, ERROR_INVALID_PARAMETER = 87,
	ERROR_INSUFFICIENT_BUFFER = 122, ERROR_INVALID_LEVEL = 124, ERROR_MORE_DATA = 234,
	ERROR_DEPENDENT_SERVICES_RUNNING = 1051, ERROR_INVALID_SERVICE_CONTROL = 1052,
	ERROR_SERVICE_DATABASE_LOCKED = 1055, ERROR_SERVICE_ALREADY_RUNNING = 1056,
	ERROR_INVALID_SERVICE_ACCOUNT = 1057, ERROR_SERVICE_DISABLED = 1058, ERROR_SERVICE_DOES_NOT_EXIST = 1060,
	ERROR_SERVICE_NOT_ACTIVE = 1062, ERROR_DATABASE_DOES_NOT_EXIST = 1065, ERROR_SERVICE_DEPENDENCY_FAIL = 1068,
	ERROR_INVALID_SERVICE_LOCK = 1071, ERROR_SERVICE_MARKED_FOR_DELETE = 1072, ERROR_NONE_MAPPED = 1332,
	ERROR_INVALID_SID = 1337, ERROR_ALLOTTED_SPACE_EXCEEDED = 1344, ERROR_NO_SUCH_DOMAIN = 1355,
	ERROR_NO_SUCH_ALIAS = 1376, RPC_S_SERVER_UNAVAILABLE = 1722, ERROR_INVALID_USER_BUFFER = 1784,
	NERR_GroupNotFound = 2220, NERR_UserNotFound = 2221, NERR_NetNameNotFound = 2310, NERR_DCNotFound = 2453,
	ERROR_NO_BROWSER_SERVERS_FOUND = 6118, WSANOTINITIALISED = 10093
};
#define LOW_LIMIT 0x80000000u
#define NO_CHANGE 0xFFFFFFFFu

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
#define LOCK() pthread_mutex_lock(&mu)
/* Unlocks, then sets errno last so that nothing clobbers it before Mono reads it. */
static int fail(int code) { pthread_mutex_unlock(&mu); errno = code; return 0; }
static int ok(void) { pthread_mutex_unlock(&mu); errno = 0; return 1; }
static DWORD done(DWORD code) { pthread_mutex_unlock(&mu); errno = (int)code; return code; }

/* ---- Low arena: blocks below 2 GB, each with a 16-byte header ---- */
#define CHUNK (16u << 20)
#define B_FREE 0x46524545u
#define B_USED 0x55534544u
typedef struct { uint32_t magic, size, pad[2]; } blk_t;
static struct { uint8_t *base; size_t len, hint; } chunks[64]; /* hint: no free block before it */
static int nchunks;
static pthread_mutex_t amu = PTHREAD_MUTEX_INITIALIZER;

static void *low_map(size_t len)
{
	void *p;
#ifdef MAP_32BIT
	p = mmap(NULL, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS | MAP_32BIT, -1, 0);
	if (p != MAP_FAILED && (uintptr_t)p + len <= LOW_LIMIT)
		return p;
	if (p != MAP_FAILED)
		munmap(p, len);
#endif
	/* Elsewhere (Arm), ask for hint addresses below 2 GB and keep the first that is granted. */
	for (uintptr_t hint = 0x10000000u; hint + len <= LOW_LIMIT; hint += CHUNK) {
		p = mmap((void *)hint, len, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
		if (p == MAP_FAILED)
			continue;
		if ((uintptr_t)p + len <= LOW_LIMIT)
			return p;
		munmap(p, len);
	}
	return NULL;
}

static void *low_alloc(size_t n)
{
	size_t need = n ? (n + 15) & ~(size_t)15 : 16;
	void *res = NULL;
	pthread_mutex_lock(&amu);
	for (int c = 0; !res; c++) {
		if (c == nchunks) {
			size_t len = need + 16 > CHUNK ? (need + 16 + 0xFFFF) & ~(size_t)0xFFFF : CHUNK;
			uint8_t *m = nchunks < 64 ? low_map(len) : NULL;
			if (!m)
				break;
			chunks[nchunks].base = m;
			chunks[nchunks].len = len;
			chunks[nchunks].hint = 0;
			nchunks++;
			((blk_t *)m)->magic = B_FREE;
			((blk_t *)m)->size = (uint32_t)(len - 16);
		}
		uint8_t *p = chunks[c].base + chunks[c].hint, *end = chunks[c].base + chunks[c].len;
		int seen = 0;
		while (p < end && !res) {
			blk_t *b = (blk_t *)p;
			if (b->magic == B_FREE) {
				if (!seen++)
					chunks[c].hint = (size_t)(p - chunks[c].base);
				uint8_t *q = p + 16 + b->size;
				while (q < end && ((blk_t *)q)->magic == B_FREE) {
					b->size += 16 + ((blk_t *)q)->size;
					((blk_t *)q)->magic = 0;
					q = p + 16 + b->size;
				}
				if (b->size >= need) {
					if (b->size >= need + 32) {
						blk_t *r = (blk_t *)(p + 16 + need);
						r->magic = B_FREE;
						r->size = (uint32_t)(b->size - need - 16);
						b->size = (uint32_t)need;
					}
					b->magic = B_USED;
					res = p + 16;
				}
			}
			p += 16 + b->size;
		}
		if (!seen)
			chunks[c].hint = chunks[c].len;
	}
	pthread_mutex_unlock(&amu);
	return res;
}

static void *low_zalloc(size_t n)
{
	void *p = low_alloc(n);
	if (p)
		memset(p, 0, n);
	return p;
}

/* Frees a block this arena handed out; returns 0 for any other pointer. */
static int low_free(void *v)
{
	uint8_t *p = v;
	int res = 0;
	pthread_mutex_lock(&amu);
	for (int c = 0; c < nchunks; c++)
		if (p >= chunks[c].base + 16 && p < chunks[c].base + chunks[c].len) {
			blk_t *b = (blk_t *)(p - 16);
			if (((uintptr_t)p & 15) == ((uintptr_t)chunks[c].base & 15) && b->magic == B_USED) {
				b->magic = B_FREE;
				if ((size_t)((uint8_t *)b - chunks[c].base) < chunks[c].hint)
					chunks[c].hint = (size_t)((uint8_t *)b - chunks[c].base);
				res = 1;
			}
		}
	pthread_mutex_unlock(&amu);
	return res;
}

/* ---- Strings ---- */
static size_t wlen(const WCHAR *s) { size_t n = 0; while (s[n]) n++; return n; }

/* UTF-8 to UTF-16; out may be NULL to count. Returns the units written, without a terminator. */
static size_t to16(const char *s, WCHAR *out)
{
	const unsigned char *u = (const unsigned char *)s;
	size_t n = 0;
	while (*u) {
		uint32_t c = *u++;
		int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
		if (more)
			c &= 0x3F >> more;
		while (more-- && (*u & 0xC0) == 0x80)
			c = (c << 6) | (*u++ & 0x3F);
		if (c >= 0x10000) {
			if (out) {
				out[n] = (WCHAR)(0xD800 + ((c - 0x10000) >> 10));
				out[n + 1] = (WCHAR)(0xDC00 + ((c - 0x10000) & 0x3FF));
			}
			n += 2;
		} else {
			if (out)
				out[n] = (WCHAR)c;
			n++;
		}
	}
	return n;
}

/* UTF-16 to a malloc'd UTF-8 string; NULL stays NULL. */
static char *to8(const WCHAR *s)
{
	if (!s)
		return NULL;
	char *o = malloc(wlen(s) * 3 + 1), *p = o;
	for (; *s; s++) {
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
		if (c < 0x80)
			*p++ = (char)c;
		else if (c < 0x800)
			*p++ = (char)(0xC0 | c >> 6), *p++ = (char)(0x80 | (c & 0x3F));
		else if (c < 0x10000)
			*p++ = (char)(0xE0 | c >> 12), *p++ = (char)(0x80 | ((c >> 6) & 0x3F)), *p++ = (char)(0x80 | (c & 0x3F));
		else
			*p++ = (char)(0xF0 | c >> 18), *p++ = (char)(0x80 | ((c >> 12) & 0x3F)),
			*p++ = (char)(0x80 | ((c >> 6) & 0x3F)), *p++ = (char)(0x80 | (c & 0x3F));
	}
	*p = 0;
	return o;
}

static int ieq(const char *a, const char *b)
{
	return strcasecmp(a ? a : "", b ? b : "") == 0;
}

/* ---- SIDs ---- */
static int sid_valid(const uint8_t *s) { return s && s[0] == 1 && s[1] <= 15; }
static DWORD sid_len(const uint8_t *s) { return 8 + 4u * s[1]; }

/* "S-1-5-21-…" (authority in decimal or 0x hex) to binary; returns the length, 0 if malformed. */
static int sid_parse(const char *t, uint8_t *out)
{
	char *e;
	if (!t || (t[0] != 'S' && t[0] != 's') || t[1] != '-' || strtoul(t + 2, &e, 10) != 1 || *e != '-')
		return 0;
	uint64_t auth = strtoull(e + 1, &e, 0);
	if (auth >> 48)
		return 0;
	out[0] = 1;
	out[1] = 0;
	for (int i = 0; i < 6; i++)
		out[2 + i] = (uint8_t)(auth >> (8 * (5 - i)));
	while (*e == '-') {
		const char *d = e + 1;
		unsigned long long v = strtoull(d, &e, 0);
		if (e == d || v > 0xFFFFFFFFu || out[1] == 15)
			return 0;
		uint32_t v32 = (uint32_t)v;
		memcpy(out + 8 + 4 * out[1]++, &v32, 4);
	}
	return *e ? 0 : (int)sid_len(out);
}

/* ---- The description: records of "kind name key=value …" ---- */
#define MAXKV 48
typedef struct rec {
	char *kind, *owner, *name; /* "OWNER\NAME" is split at its first backslash */
	int nkv;
	char *k[MAXKV], *v[MAXKV];
	uint8_t sid[68];
	int sidlen;
	int deleted, locked; /* a service marked for delete; a computer's locked service database */
} rec_t;

static rec_t **recs;
static int nrecs, loaded;
static char host[256];

static const char *get(rec_t *r, const char *k)
{
	for (int i = 0; i < r->nkv; i++)
		if (!strcmp(r->k[i], k))
			return r->v[i];
	return NULL;
}
static const char *gets_(rec_t *r, const char *k) { const char *v = get(r, k); return v ? v : ""; }
static DWORD getu(rec_t *r, const char *k, DWORD def)
{
	const char *v = get(r, k);
	return v && *v ? (DWORD)strtoll(v, NULL, 0) : def;
}
static int yes(rec_t *r, const char *k) { const char *v = get(r, k); return v && (ieq(v, "yes") || ieq(v, "1")); }
static void set(rec_t *r, const char *k, const char *v)
{
	for (int i = 0; i < r->nkv; i++)
		if (!strcmp(r->k[i], k)) {
			free(r->v[i]);
			r->v[i] = strdup(v);
			return;
		}
	if (r->nkv < MAXKV) {
		r->k[r->nkv] = strdup(k);
		r->v[r->nkv++] = strdup(v);
	}
}
static void setu(rec_t *r, const char *k, DWORD v) { char b[16]; snprintf(b, sizeof b, "%u", v); set(r, k, b); }

/* Next whitespace-separated token; "…" quotes keep spaces and are dropped. */
static char *token(char **pp)
{
	char *p = *pp, *o;
	while (*p == ' ' || *p == '\t' || *p == '\r')
		p++;
	if (!*p)
		return NULL;
	char *t = o = p;
	while (*p && *p != ' ' && *p != '\t' && *p != '\r') {
		if (*p == '"') {
			for (p++; *p && *p != '"'; )
				*o++ = *p++;
			if (*p)
				p++;
		} else
			*o++ = *p++;
	}
	if (*p)
		p++;
	*o = 0;
	*pp = p;
	return t;
}

static rec_t *find(const char *kind, const char *owner, const char *name)
{
	for (int i = 0; i < nrecs; i++) {
		rec_t *r = recs[i];
		if (!strcmp(r->kind, kind) && (!owner || ieq(r->owner, owner)) && ieq(r->name, name) && !r->deleted)
			return r;
	}
	return NULL;
}

static int is_account(rec_t *r)
{
	return !strcmp(r->kind, "user") || !strcmp(r->kind, "localgroup") || !strcmp(r->kind, "globalgroup") ||
	       !strcmp(r->kind, "wellknown");
}

static void load(void)
{
	loaded = 1;
	gethostname(host, sizeof host - 1);
	const char *path = getenv("WIN32_STANDIN_MACHINE");
	char buf[4096];
	Dl_info di;
	if ((!path || !*path) && dladdr((void *)load, &di) && di.dli_fname) {
		snprintf(buf, sizeof buf, "%s", di.dli_fname);
		char *slash = strrchr(buf, '/');
		strcpy(slash ? slash + 1 : buf, "machine.txt");
		path = buf;
	}
	FILE *f = fopen(path, "r");
	if (!f) {
		fprintf(stderr, "win32 stand-in: cannot read the machine description %s\n", path);
		return;
	}
	char line[8192];
	while (fgets(line, sizeof line, f)) {
		line[strcspn(line, "\n")] = 0;
		char *p = line, *kind = token(&p), *name;
		if (!kind || kind[0] == '#' || !(name = token(&p)))
			continue;
		rec_t *r = calloc(1, sizeof *r);
		r->kind = strdup(kind);
		char *bs = strchr(name, '\\');
		r->owner = bs ? strndup(name, (size_t)(bs - name)) : strdup("");
		r->name = strdup(bs ? bs + 1 : name);
		for (char *t; (t = token(&p)); ) {
			char *eq = strchr(t, '=');
			if (eq) {
				*eq = 0;
				set(r, t, eq + 1);
			}
		}
		recs = realloc(recs, sizeof *recs * (size_t)(nrecs + 1));
		recs[nrecs++] = r;
	}
	fclose(f);
	/* SIDs: given as sid=, or the owning domain's or computer's SID followed by rid=. */
	for (int pass = 0; pass < 2; pass++)
		for (int i = 0; i < nrecs; i++) {
			rec_t *r = recs[i];
			int acct = is_account(r);
			if (acct != pass)
				continue;
			if (get(r, "sid"))
				r->sidlen = sid_parse(get(r, "sid"), r->sid);
			else if (acct && get(r, "rid")) {
				rec_t *o = find("domain", "", r->owner);
				if (!o)
					o = find("computer", "", r->owner);
				if (o && o->sidlen && o->sid[1] < 15) {
					DWORD rid = getu(r, "rid", 0);
					memcpy(r->sid, o->sid, (size_t)o->sidlen);
					memcpy(r->sid + 8 + 4 * r->sid[1]++, &rid, 4);
					r->sidlen = (int)sid_len(r->sid);
				}
			}
		}
}

static void ensure(void)
{
	if (!loaded)
		load();
}

/* ---- Computers, domains and the accounts each can see ---- */
static int is_dc(rec_t *c) { return (getu(c, "type", 0) & 0x18) != 0; }
/* The account database a computer serves: its domain's on a domain controller, else its own. */
static const char *sam_of(rec_t *c) { return is_dc(c) ? gets_(c, "domain") : c->name; }

static rec_t *computer(const char *name)
{
	while (name && *name == '\\')
		name++;
	int local = !name || !*name || !strcmp(name, ".") || ieq(name, "localhost");
	char shortname[256];
	snprintf(shortname, sizeof shortname, "%s", name ? name : "");
	shortname[strcspn(shortname, ".")] = 0;
	if (!local && (ieq(name, host) || ieq(shortname, host)))
		local = 1;
	for (int i = 0; i < nrecs; i++) {
		rec_t *r = recs[i];
		if (strcmp(r->kind, "computer"))
			continue;
		if (local ? yes(r, "local") : (ieq(r->name, name) || ieq(r->name, shortname)))
			return r;
	}
	return NULL;
}
static rec_t *computer16(const WCHAR *name)
{
	char *n = to8(name);
	rec_t *c = computer(n);
	free(n);
	return c;
}

/* A domain's primary controller: its computer with SV_TYPE_DOMAIN_CTRL. */
static rec_t *pdc_of(const char *domain)
{
	for (int i = 0; i < nrecs; i++)
		if (!strcmp(recs[i]->kind, "computer") && ieq(get(recs[i], "domain"), domain) && (getu(recs[i], "type", 0) & 8))
			return recs[i];
	return NULL;
}

/* The system named in a LookupAccount call: a computer, or a domain name meaning its PDC. */
static rec_t *lookup_system(const char *name)
{
	rec_t *c = computer(name);
	if (!c && name && find("domain", "", name))
		c = pdc_of(name);
	return c;
}

static int acct_use(rec_t *r)
{
	if (!strcmp(r->kind, "user")) return 1;
	if (!strcmp(r->kind, "globalgroup")) return 2;
	if (!strcmp(r->kind, "localgroup")) return 4;
	if (!strcmp(r->kind, "wellknown")) return (int)getu(r, "use", 5);
	return 3; /* a domain or a computer's own account domain */
}
static const char *acct_dom(rec_t *r)
{
	static const uint8_t builtin[12] = { 1, 2, 0, 0, 0, 0, 0, 5, 32, 0, 0, 0 };
	if (!strcmp(r->kind, "domain") || !strcmp(r->kind, "computer"))
		return r->name;
	if (strcmp(r->kind, "wellknown") && r->sidlen == 16 && !memcmp(r->sid, builtin, 12))
		return "BUILTIN";
	return r->owner;
}

/* What system sys resolves, in order: well-known accounts, its own database, then its domain's. */
static int visible(rec_t *sys, rec_t **out)
{
	int n = 0;
	const char *sam = sam_of(sys), *dom = gets_(sys, "domain");
	for (int pass = 0; pass < 3; pass++) {
		if (pass == 2 && ieq(sam, dom))
			break;
		const char *owner = pass == 1 ? sam : dom;
		for (int i = 0; i < nrecs; i++) {
			rec_t *r = recs[i];
			int wk = !strcmp(r->kind, "wellknown");
			if (pass == 0 && wk)
				out[n++] = r;
			else if (pass > 0 && is_account(r) && !wk && ieq(r->owner, owner))
				out[n++] = r;
			else if (pass > 0 && !strcmp(r->kind, "domain") && ieq(r->name, owner))
				out[n++] = r;
			else if (pass == 1 && r == sys && !is_dc(sys))
				out[n++] = r;
		}
	}
	return n;
}

static rec_t *lookup_sid(rec_t *sys, const uint8_t *sid)
{
	rec_t **v = malloc(sizeof *v * (size_t)(nrecs + 1)), *res = NULL;
	int n = visible(sys, v);
	for (int i = 0; i < n && !res; i++)
		if (v[i]->sidlen && (DWORD)v[i]->sidlen == sid_len(sid) && !memcmp(v[i]->sid, sid, (size_t)v[i]->sidlen))
			res = v[i];
	free(v);
	return res;
}

/* "NAME" or "DOMAIN\NAME" as seen from sys. */
static rec_t *lookup_name(rec_t *sys, const char *name)
{
	if (!name)
		return NULL;
	const char *bs = strchr(name, '\\'), *nm = bs ? bs + 1 : name;
	char *dom = bs ? strndup(name, (size_t)(bs - name)) : NULL;
	rec_t **v = malloc(sizeof *v * (size_t)(nrecs + 1)), *res = NULL;
	int n = visible(sys, v);
	for (int i = 0; i < n && !res; i++)
		if (ieq(v[i]->name, nm) && (!dom || ieq(acct_dom(v[i]), dom)))
			res = v[i];
	free(v);
	free(dom);
	return res;
}

/* ---- 32-bit records: fixed part first, strings and other data after it ---- */
typedef struct { uint8_t *p; uint32_t var; } buf_t; /* p NULL only measures */
static uint32_t lo(const void *p) { return (uint32_t)(uintptr_t)p; }
static void w32(buf_t *b, uint32_t off, uint32_t v) { if (b->p) memcpy(b->p + off, &v, 4); }
static uint32_t put(buf_t *b, const void *data, uint32_t n)
{
	b->var = (b->var + 3) & ~3u;
	uint32_t at = b->var;
	b->var += n;
	if (!b->p)
		return 0;
	memcpy(b->p + at, data, n);
	return lo(b->p + at);
}
static uint32_t put_str(buf_t *b, const char *s)
{
	if (!s)
		return 0;
	b->var = (b->var + 3) & ~3u;
	uint32_t at = b->var, n = (uint32_t)to16(s, NULL);
	b->var += 2 * (n + 1);
	if (!b->p)
		return 0;
	WCHAR *w = (WCHAR *)(b->p + at);
	to16(s, w);
	w[n] = 0;
	return lo(w);
}
/* A comma-separated list as a REG_MULTI_SZ: each name ends in a null, with one more at the end. */
static uint32_t put_multi(buf_t *b, const char *list)
{
	char *t = strdup(list ? list : ""), *save = NULL;
	WCHAR *w = calloc(to16(t, NULL) + 3, sizeof *w);
	uint32_t units = 0;
	for (char *x = strtok_r(t, ",", &save); x; x = strtok_r(NULL, ",", &save)) {
		units += (uint32_t)to16(x, w + units);
		w[units++] = 0;
	}
	w[units++] = 0;
	if (units == 1)
		w[units++] = 0;
	uint32_t at = put(b, w, 2 * units);
	free(t);
	free(w);
	return at;
}

/* A self-relative security descriptor for a service or share: owner=, group=, dacl= (ACEs
 * "type/flags/mask/SID", comma-separated) and control= (extra control bits). want holds the
 * OWNER 1, GROUP 2 and DACL 4 bits; no SACL is ever present. Returns a malloc'd block. */
static uint8_t *make_sd(rec_t *o, DWORD want, uint32_t *len)
{
	uint8_t own[68], grp[68];
	int ol = want & 1 ? sid_parse(get(o, "owner") ? get(o, "owner") : "S-1-5-18", own) : 0;
	int gl = want & 2 ? sid_parse(get(o, "group") ? get(o, "group") : "S-1-5-18", grp) : 0;
	const char *d = want & 4 ? get(o, "dacl") : NULL;
	uint8_t *sd = calloc(1, 20 + 136 + 8 + 64 * 76), *p = sd + 20;
	uint16_t control = (uint16_t)(0x8000 | getu(o, "control", 0));
	uint32_t off;
	if (ol) { off = (uint32_t)(p - sd); memcpy(sd + 4, &off, 4); memcpy(p, own, (size_t)ol); p += ol; }
	if (gl) { off = (uint32_t)(p - sd); memcpy(sd + 8, &off, 4); memcpy(p, grp, (size_t)gl); p += gl; }
	if (d) {
		control |= 4;
		uint8_t *acl = p;
		uint16_t count = 0;
		off = (uint32_t)(p - sd);
		memcpy(sd + 16, &off, 4);
		p += 8;
		char *list = strdup(d), *save = NULL;
		for (char *e = strtok_r(list, ",", &save); e && count < 64; e = strtok_r(NULL, ",", &save)) {
			char *f[4], *s2 = NULL;
			int nf = 0;
			for (char *x = strtok_r(e, "/", &s2); x && nf < 4; x = strtok_r(NULL, "/", &s2))
				f[nf++] = x;
			uint8_t sid[68];
			int sl = nf == 4 ? sid_parse(f[3], sid) : 0;
			if (!sl)
				continue;
			uint16_t size = (uint16_t)(8 + sl);
			uint32_t mask = (uint32_t)strtoul(f[2], NULL, 0);
			p[0] = (uint8_t)strtoul(f[0], NULL, 0);
			p[1] = (uint8_t)strtoul(f[1], NULL, 0);
			memcpy(p + 2, &size, 2);
			memcpy(p + 4, &mask, 4);
			memcpy(p + 8, sid, (size_t)sl);
			p += size;
			count++;
		}
		free(list);
		uint16_t aclsize = (uint16_t)(p - acl);
		acl[0] = 2;
		memcpy(acl + 2, &aclsize, 2);
		memcpy(acl + 4, &count, 2);
	}
	sd[0] = 1;
	memcpy(sd + 2, &control, 2);
	*len = (uint32_t)(p - sd);
	return sd;
}

/* ---- netapi32 buffers ---- */
typedef void (*emit_fn)(buf_t *b, uint32_t at, rec_t *r, DWORD level, rec_t *ctx);

/* Pages through items as the Net*Enum functions do: records that fit in prefmax (at least one),
 * ERROR_MORE_DATA with the resume handle while more remain. */
static DWORD net_enum(rec_t **items, int n, uint32_t stride, emit_fn emit, DWORD level, rec_t *ctx,
		      uint8_t **bufptr, DWORD prefmax, DWORD *read, DWORD *total, DWORD *resume)
{
	DWORD start = resume ? *resume : 0, size = 0;
	int count = 0;
	if (start > (DWORD)n)
		start = (DWORD)n;
	for (int i = (int)start; i < n; i++) {
		buf_t m = { NULL, 0 };
		emit(&m, 0, items[i], level, ctx);
		DWORD s = stride + ((m.var + 3) & ~3u);
		if (count && size + s > prefmax)
			break;
		size += s;
		count++;
	}
	*bufptr = NULL;
	if (count) {
		buf_t b = { low_zalloc(size), stride * (uint32_t)count };
		if (!b.p)
			return ERROR_NOT_ENOUGH_MEMORY;
		for (int i = 0; i < count; i++)
			emit(&b, stride * (uint32_t)i, items[(int)start + i], level, ctx);
		*bufptr = b.p;
	}
	if (read)
		*read = (DWORD)count;
	if (total)
		*total = (DWORD)n - start;
	int more = (int)start + count < n;
	if (resume)
		*resume = more ? start + (DWORD)count : 0;
	return more ? ERROR_MORE_DATA : 0;
}

static DWORD net_one(rec_t *r, uint32_t stride, emit_fn emit, DWORD level, rec_t *ctx, uint8_t **bufptr)
{
	return net_enum(&r, 1, stride, emit, level, ctx, bufptr, NO_CHANGE, NULL, NULL, NULL);
}

static void emit_server(buf_t *b, uint32_t at, rec_t *c, DWORD level, rec_t *ctx)
{
	(void)ctx;
	int dom = !strcmp(c->kind, "domain");
	rec_t *pdc = dom ? pdc_of(c->name) : NULL;
	w32(b, at, getu(c, "platform", 500));
	w32(b, at + 4, put_str(b, c->name));
	if (level == 100)
		return;
	w32(b, at + 8, dom ? 0 : getu(c, "major", 10));
	w32(b, at + 12, dom ? 0 : getu(c, "minor", 0));
	w32(b, at + 16, dom ? 0x80001000u : getu(c, "type", 3));
	w32(b, at + 20, put_str(b, dom ? (pdc ? pdc->name : "") : gets_(c, "comment")));
	if (level == 101)
		return;
	w32(b, at + 24, getu(c, "users", 0xFFFFFFFFu));
	w32(b, at + 28, getu(c, "disc", 15));
	w32(b, at + 32, yes(c, "hidden"));
	w32(b, at + 36, getu(c, "announce", 240));
	w32(b, at + 40, getu(c, "anndelta", 3000));
	w32(b, at + 44, getu(c, "licenses", 0));
	w32(b, at + 48, put_str(b, get(c, "userpath") ? get(c, "userpath") : "c:\\"));
}

static void emit_wksta(buf_t *b, uint32_t at, rec_t *c, DWORD level, rec_t *ctx)
{
	(void)level, (void)ctx;
	w32(b, at, getu(c, "platform", 500));
	w32(b, at + 4, put_str(b, c->name));
	w32(b, at + 8, put_str(b, get(c, "domain") ? get(c, "domain") : "WORKGROUP"));
	w32(b, at + 12, getu(c, "major", 10));
	w32(b, at + 16, getu(c, "minor", 0));
}

static void emit_user(buf_t *b, uint32_t at, rec_t *u, DWORD level, rec_t *ctx)
{
	(void)ctx;
	w32(b, at, put_str(b, u->name));
	if (level == 0)
		return;
	if (level == 10) {
		w32(b, at + 4, put_str(b, gets_(u, "comment")));
		w32(b, at + 8, put_str(b, gets_(u, "usrcomment")));
		w32(b, at + 12, put_str(b, gets_(u, "full")));
		return;
	}
	w32(b, at + 8, getu(u, "pwage", 0));
	w32(b, at + 12, getu(u, "priv", 1));
	w32(b, at + 16, put_str(b, gets_(u, "home")));
	w32(b, at + 20, put_str(b, gets_(u, "comment")));
	w32(b, at + 24, getu(u, "flags", 0x201));
	w32(b, at + 28, put_str(b, gets_(u, "script")));
	if (level == 1)
		return;
	uint8_t hours[21];
	const char *h = get(u, "hours");
	for (int i = 0; i < 21; i++) {
		unsigned x = 0xFF;
		if (h && strlen(h) >= 42)
			sscanf(h + 2 * i, "%2x", &x);
		hours[i] = (uint8_t)x;
	}
	w32(b, at + 36, put_str(b, gets_(u, "full")));
	w32(b, at + 40, put_str(b, gets_(u, "usrcomment")));
	w32(b, at + 44, put_str(b, ""));
	w32(b, at + 48, put_str(b, gets_(u, "workstations")));
	w32(b, at + 52, getu(u, "lastlogon", 0));
	w32(b, at + 60, getu(u, "expires", 0xFFFFFFFFu));
	w32(b, at + 64, getu(u, "maxstorage", 0xFFFFFFFFu));
	w32(b, at + 68, getu(u, "units", 168));
	w32(b, at + 72, put(b, hours, 21));
	w32(b, at + 76, getu(u, "badpw", 0));
	w32(b, at + 80, getu(u, "logons", 0));
	w32(b, at + 84, put_str(b, get(u, "logonserver") ? get(u, "logonserver") : "\\\\*"));
	w32(b, at + 88, getu(u, "country", 0));
	w32(b, at + 92, getu(u, "codepage", 0));
	if (level == 2)
		return;
	DWORD rid = 0;
	if (u->sidlen)
		memcpy(&rid, u->sid + u->sidlen - 4, 4);
	w32(b, at + 96, rid);
	w32(b, at + 100, getu(u, "group", 513));
	w32(b, at + 104, put_str(b, gets_(u, "profile")));
	w32(b, at + 108, put_str(b, gets_(u, "drive")));
	w32(b, at + 112, yes(u, "pwexpired"));
}

static void emit_group(buf_t *b, uint32_t at, rec_t *g, DWORD level, rec_t *ctx)
{
	(void)ctx;
	w32(b, at, put_str(b, g->name));
	if (level == 1)
		w32(b, at + 4, put_str(b, gets_(g, "comment")));
}

/* LOCALGROUP_MEMBERS_INFO_0..3 for one member account. */
static void emit_member(buf_t *b, uint32_t at, rec_t *m, DWORD level, rec_t *ctx)
{
	(void)ctx;
	char full[512];
	snprintf(full, sizeof full, "%s%s%s", acct_dom(m), *acct_dom(m) ? "\\" : "", m->name);
	if (level == 3) {
		w32(b, at, put_str(b, full));
		return;
	}
	w32(b, at, put(b, m->sid, (uint32_t)m->sidlen));
	if (level == 0)
		return;
	w32(b, at + 4, (DWORD)acct_use(m));
	w32(b, at + 8, put_str(b, level == 1 ? m->name : full));
}

static void emit_group_user(buf_t *b, uint32_t at, rec_t *u, DWORD level, rec_t *ctx)
{
	(void)ctx;
	w32(b, at, put_str(b, u->name));
	if (level == 1)
		w32(b, at + 4, 7); /* SE_GROUP_MANDATORY | ENABLED_BY_DEFAULT | ENABLED */
}

static void emit_share(buf_t *b, uint32_t at, rec_t *s, DWORD level, rec_t *ctx)
{
	(void)ctx;
	w32(b, at, put_str(b, s->name));
	if (level == 0)
		return;
	w32(b, at + 4, getu(s, "type", 0));
	w32(b, at + 8, put_str(b, gets_(s, "remark")));
	if (level == 1)
		return;
	w32(b, at + 12, getu(s, "perms", 0));
	w32(b, at + 16, getu(s, "max", 0xFFFFFFFFu));
	w32(b, at + 20, getu(s, "current", 0));
	w32(b, at + 24, put_str(b, gets_(s, "path")));
	if (level == 502 && get(s, "dacl")) {
		uint32_t len;
		uint8_t *sd = make_sd(s, 7, &len);
		w32(b, at + 36, put(b, sd, len));
		free(sd);
	}
}

static DWORD stride_of(const DWORD *levels, const DWORD *strides, int n, DWORD level)
{
	for (int i = 0; i < n; i++)
		if (levels[i] == level)
			return strides[i];
	return 0;
}

/* Records of one kind owned by one account database, in the description's order. */
static int collect(rec_t **out, const char *kind, const char *owner)
{
	int n = 0;
	for (int i = 0; i < nrecs; i++)
		if (!strcmp(recs[i]->kind, kind) && ieq(recs[i]->owner, owner))
			out[n++] = recs[i];
	return n;
}

/* The members= list of a group, resolved as seen from sys; names that resolve to nothing are left out. */
static int members(rec_t *g, rec_t *sys, rec_t **out)
{
	int n = 0;
	char *list = strdup(gets_(g, "members")), *save = NULL;
	for (char *m = strtok_r(list, ",", &save); m; m = strtok_r(NULL, ",", &save)) {
		rec_t *a = lookup_name(sys, m);
		if (a && is_account(a) && a->sidlen)
			out[n++] = a;
	}
	free(list);
	return n;
}

/* ================= netapi32 ================= */

API DWORD NetApiBufferFree(void *p)
{
	return !p || low_free(p) ? 0 : ERROR_INVALID_PARAMETER;
}

API DWORD NetServerGetInfo(const WCHAR *server, DWORD level, uint8_t **bufptr)
{
	static const DWORD lv[] = { 100, 101, 102 }, st[] = { 8, 24, 52 };
	LOCK();
	ensure();
	rec_t *c = computer16(server);
	DWORD stride = stride_of(lv, st, 3, level);
	if (!c)
		return done(ERROR_BAD_NETPATH);
	if (!stride)
		return done(ERROR_INVALID_LEVEL);
	if (level == 102 && ieq(get(c, "admin"), "no"))
		return done(ERROR_ACCESS_DENIED);
	return done(net_one(c, stride, emit_server, level, NULL, bufptr));
}

API DWORD NetWkstaGetInfo(const WCHAR *server, DWORD level, uint8_t **bufptr)
{
	LOCK();
	ensure();
	rec_t *c = computer16(server);
	if (!c)
		return done(ERROR_BAD_NETPATH);
	if (level != 100)
		return done(ERROR_INVALID_LEVEL);
	return done(net_one(c, 20, emit_wksta, level, NULL, bufptr));
}

API DWORD NetServerEnum(const WCHAR *server, DWORD level, uint8_t **bufptr, DWORD prefmax, DWORD *read,
			DWORD *total, DWORD type, const WCHAR *domain, DWORD *resume)
{
	LOCK();
	ensure();
	rec_t *c = computer16(server);
	char *d = to8(domain);
	if (!c) {
		free(d);
		return done(ERROR_BAD_NETPATH);
	}
	if (level != 100 && level != 101) {
		free(d);
		return done(ERROR_INVALID_LEVEL);
	}
	const char *dom = d && *d ? d : gets_(c, "domain");
	rec_t **items = malloc(sizeof *items * (size_t)(nrecs + 1));
	int n = 0;
	DWORD mask = type & ~0x40000000u; /* SV_TYPE_LOCAL_LIST_ONLY changes nothing here */
	if (!find("domain", "", dom)) {
		free(d), free(items);
		return done(ERROR_NO_BROWSER_SERVERS_FOUND);
	}
	for (int i = 0; i < nrecs; i++) {
		rec_t *r = recs[i];
		if (mask == 0x80000000u ? !strcmp(r->kind, "domain")
		    : !strcmp(r->kind, "computer") && ieq(get(r, "domain"), dom) && (getu(r, "type", 3) & mask) && !yes(r, "hidden"))
			items[n++] = r;
	}
	DWORD rc = net_enum(items, n, level == 100 ? 8 : 24, emit_server, level, NULL, bufptr, prefmax, read, total, resume);
	free(d), free(items);
	return done(rc);
}

static DWORD dc_name(const WCHAR *server, const WCHAR *domain, uint8_t **bufptr, int any)
{
	LOCK();
	ensure();
	rec_t *c = computer16(server), *dc = NULL;
	char *d = to8(domain);
	*bufptr = NULL;
	if (!c) {
		free(d);
		return done(ERROR_BAD_NETPATH);
	}
	const char *dom = d && *d ? d : gets_(c, "domain");
	if (find("domain", "", dom)) {
		/* Any DC is the one the computer keeps its secure channel with (dc=), else the PDC. */
		if (any && ieq(get(c, "domain"), dom))
			dc = is_dc(c) ? c : get(c, "dc") ? computer(get(c, "dc")) : NULL;
		if (!dc)
			dc = pdc_of(dom);
	}
	free(d);
	if (!dc)
		return done(any ? ERROR_NO_SUCH_DOMAIN : NERR_DCNotFound);
	char unc[300];
	snprintf(unc, sizeof unc, "\\\\%s", dc->name);
	buf_t b = { NULL, 0 };
	put_str(&b, unc);
	b.p = low_zalloc(b.var);
	b.var = 0;
	if (!b.p)
		return done(ERROR_NOT_ENOUGH_MEMORY);
	put_str(&b, unc);
	*bufptr = b.p;
	return done(0);
}

API DWORD NetGetDCName(const WCHAR *server, const WCHAR *domain, uint8_t **bufptr)
{
	return dc_name(server, domain, bufptr, 0);
}

API DWORD NetGetAnyDCName(const WCHAR *server, const WCHAR *domain, uint8_t **bufptr)
{
	return dc_name(server, domain, bufptr, 1);
}

static const DWORD user_lv[] = { 0, 1, 2, 3, 10 }, user_st[] = { 4, 32, 96, 116, 16 };

API DWORD NetUserEnum(const WCHAR *server, DWORD level, DWORD filter, uint8_t **bufptr, DWORD prefmax, DWORD *read,
		      DWORD *total, DWORD *resume)
{
	LOCK();
	ensure();
	rec_t *c = computer16(server);
	DWORD stride = stride_of(user_lv, user_st, 5, level);
	if (!c)
		return done(ERROR_BAD_NETPATH);
	if (!stride)
		return done(ERROR_INVALID_LEVEL);
	rec_t **items = malloc(sizeof *items * (size_t)(nrecs + 1));
	int n = collect(items, "user", sam_of(c)), m = 0;
	/* FILTER_TEMP_DUPLICATE 1, NORMAL 2, INTERDOMAIN_TRUST 8, WORKSTATION_TRUST 0x10 and
	 * SERVER_TRUST 0x20 are the UF_ account-type flags shifted right by 8. */
	for (int i = 0; i < n; i++)
		if (!filter || ((getu(items[i], "flags", 0x201) >> 8) & filter & 0x3B))
			items[m++] = items[i];
	DWORD rc = net_enum(items, m, stride, emit_user, level, NULL, bufptr, prefmax, read, total, resume);
	free(items);
	return done(rc);
}

API DWORD NetUserGetInfo(const WCHAR *server, const WCHAR *user, DWORD level, uint8_t **bufptr)
{
	LOCK();
	ensure();
	rec_t *c = computer16(server), *u = NULL;
	DWORD stride = stride_of(user_lv, user_st, 5, level);
	char *name = to8(user);
	*bufptr = NULL;
	if (c && name)
		u = find("user", sam_of(c), name);
	free(name);
	if (!c)
		return done(ERROR_BAD_NETPATH);
	if (!stride)
		return done(ERROR_INVALID_LEVEL);
	if (!u)
		return done(NERR_UserNotFound);
	return done(net_one(u, stride, emit_user, level, NULL, bufptr));
}

static DWORD group_enum(const WCHAR *server, const char *kind, DWORD level, uint8_t **bufptr, DWORD prefmax,
			DWORD *read, DWORD *total, DWORD *resume)
{
	LOCK();
	ensure();
	rec_t *c = computer16(server);
	if (!c)
		return done(ERROR_BAD_NETPATH);
	if (level > 1)
		return done(ERROR_INVALID_LEVEL);
	rec_t **items = malloc(sizeof *items * (size_t)(nrecs + 1));
	int n = collect(items, kind, sam_of(c));
	DWORD rc = net_enum(items, n, level ? 8 : 4, emit_group, level, NULL, bufptr, prefmax, read, total, resume);
	free(items);
	return done(rc);
}

API DWORD NetGroupEnum(const WCHAR *server, DWORD level, uint8_t **bufptr, DWORD prefmax, DWORD *read,
		       DWORD *total, DWORD *resume)
{
	return group_enum(server, "globalgroup", level, bufptr, prefmax, read, total, resume);
}

API DWORD NetLocalGroupEnum(const WCHAR *server, DWORD level, uint8_t **bufptr, DWORD prefmax, DWORD *read,
			    DWORD *total, DWORD *resume)
{
	return group_enum(server, "localgroup", level, bufptr, prefmax, read, total, resume);
}

static DWORD group_members(const WCHAR *server, const WCHAR *group, const char *kind, DWORD level,
			   uint8_t **bufptr, DWORD prefmax, DWORD *read, DWORD *total, DWORD *resume)
{
	int local = !strcmp(kind, "localgroup");
	LOCK();
	ensure();
	rec_t *c = computer16(server), *g = NULL;
	char *name = to8(group);
	*bufptr = NULL;
	if (c && name)
		g = find(kind, sam_of(c), name);
	free(name);
	if (!c)
		return done(ERROR_BAD_NETPATH);
	if (level > (local ? 3u : 1u))
		return done(ERROR_INVALID_LEVEL);
	if (!g)
		return done(local ? ERROR_NO_SUCH_ALIAS : NERR_GroupNotFound);
	rec_t **items = malloc(sizeof *items * (strlen(gets_(g, "members")) + 1));
	int n = members(g, c, items);
	DWORD stride = local ? (level == 0 || level == 3 ? 4 : 12) : (level ? 8 : 4);
	DWORD rc = net_enum(items, n, stride, local ? emit_member : emit_group_user, level, c, bufptr, prefmax, read,
			    total, resume);
	free(items);
	return done(rc);
}

API DWORD NetLocalGroupGetMembers(const WCHAR *server, const WCHAR *group, DWORD level, uint8_t **bufptr,
				  DWORD prefmax, DWORD *read, DWORD *total, DWORD *resume)
{
	return group_members(server, group, "localgroup", level, bufptr, prefmax, read, total, resume);
}

API DWORD NetGroupGetUsers(const WCHAR *server, const WCHAR *group, DWORD level, uint8_t **bufptr, DWORD prefmax,
			   DWORD *read, DWORD *total, DWORD *resume)
{
	return group_members(server, group, "globalgroup", level, bufptr, prefmax, read, total, resume);
}

API DWORD NetShareGetInfo(const WCHAR *server, const WCHAR *netname, DWORD level, uint8_t **bufptr)
{
	static const DWORD lv[] = { 0, 1, 2, 502 }, st[] = { 4, 12, 32, 40 };
	LOCK();
	ensure();
	rec_t *c = computer16(server), *s = NULL;
	char *name = to8(netname);
	DWORD stride = stride_of(lv, st, 4, level);
	*bufptr = NULL;
	if (c && name)
		s = find("share", c->name, name);
	free(name);
	if (!c)
		return done(ERROR_BAD_NETPATH);
	if (!stride)
		return done(ERROR_INVALID_LEVEL);
	if (!s)
		return done(NERR_NetNameNotFound);
	if (level >= 2 && ieq(get(c, "admin"), "no"))
		return done(ERROR_ACCESS_DENIED);
	return done(net_one(s, stride, emit_share, level, NULL, bufptr));
}

/* ================= advapi32: SIDs and ACLs ================= */

API BOOL IsValidSid(void *sid) { return sid_valid(sid); }
API DWORD GetLengthSid(void *sid) { return sid ? sid_len(sid) : 0; }
API void *GetSidIdentifierAuthority(void *sid) { errno = 0; return (uint8_t *)sid + 2; }
API uint8_t *GetSidSubAuthorityCount(void *sid) { errno = 0; return (uint8_t *)sid + 1; }
API DWORD *GetSidSubAuthority(void *sid, DWORD n) { errno = 0; return (DWORD *)((uint8_t *)sid + 8 + 4 * n); }

API BOOL CopySid(DWORD len, void *dst, void *src)
{
	if (!sid_valid(src)) {
		errno = ERROR_INVALID_SID;
		return 0;
	}
	if (len < sid_len(src)) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	memmove(dst, src, sid_len(src));
	errno = 0;
	return 1;
}

API BOOL AllocateAndInitializeSid(const uint8_t *auth, uint8_t count, DWORD s0, DWORD s1, DWORD s2, DWORD s3,
				  DWORD s4, DWORD s5, DWORD s6, DWORD s7, void **sid)
{
	DWORD subs[8] = { s0, s1, s2, s3, s4, s5, s6, s7 };
	if (count > 8 || !auth || !sid) {
		errno = count > 8 ? ERROR_INVALID_SID : ERROR_INVALID_PARAMETER;
		return 0;
	}
	uint8_t *s = low_alloc(8 + 4u * count);
	if (!s) {
		errno = ERROR_NOT_ENOUGH_MEMORY;
		return 0;
	}
	s[0] = 1;
	s[1] = count;
	memcpy(s + 2, auth, 6);
	memcpy(s + 8, subs, 4u * count);
	*sid = s;
	errno = 0;
	return 1;
}

API void *FreeSid(void *sid)
{
	return !sid || low_free(sid) ? NULL : sid;
}

API BOOL ConvertStringSidToSidW(const char *text, void **sid)
{
	uint8_t b[68];
	int n = sid_parse(text, b);
	if (!n || !sid) {
		errno = n ? ERROR_INVALID_PARAMETER : ERROR_INVALID_SID;
		return 0;
	}
	if (!(*sid = low_alloc((size_t)n))) {
		errno = ERROR_NOT_ENOUGH_MEMORY;
		return 0;
	}
	memcpy(*sid, b, (size_t)n);
	errno = 0;
	return 1;
}

/* Walks an ACL; returns the bytes its header and ACEs use, or 0 if it is not valid. */
static DWORD acl_used(const uint8_t *acl)
{
	if (!acl || acl[0] < 2 || acl[0] > 4)
		return 0;
	uint16_t size, count;
	memcpy(&size, acl + 2, 2);
	memcpy(&count, acl + 4, 2);
	DWORD used = 8;
	if (size < 8)
		return 0;
	for (int i = 0; i < count; i++) {
		uint16_t as;
		if (used + 4 > size)
			return 0;
		memcpy(&as, acl + used + 2, 2);
		if (as < 4 || used + as > size)
			return 0;
		const uint8_t *ace = acl + used;
		/* The plain allowed, denied, audit and alarm ACEs hold a SID at offset 8. */
		if (ace[0] <= 3 && (as < 16 || !sid_valid(ace + 8) || 8 + sid_len(ace + 8) > as))
			return 0;
		used += as;
	}
	return used;
}

API BOOL IsValidAcl(void *acl) { return acl_used(acl) != 0; }

API BOOL InitializeAcl(void *acl, DWORD len, DWORD rev)
{
	if (len < 8) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	if (!acl || rev < 2 || rev > 4 || len > 0xFFFF) {
		errno = ERROR_INVALID_PARAMETER;
		return 0;
	}
	uint8_t *a = acl;
	uint16_t size = (uint16_t)len;
	memset(a, 0, 8);
	a[0] = (uint8_t)rev;
	memcpy(a + 2, &size, 2);
	errno = 0;
	return 1;
}

API BOOL AddAce(void *acl, DWORD rev, DWORD index, void *list, DWORD len)
{
	uint8_t *a = acl, *l = list;
	DWORD used = acl_used(a), n = 0;
	if (!used || !l || rev < 2 || rev > 4) {
		errno = ERROR_INVALID_PARAMETER;
		return 0;
	}
	for (DWORD off = 0; off < len; n++) {
		uint16_t as = 0;
		if (off + 4 <= len)
			memcpy(&as, l + off + 2, 2);
		if (as < 4 || off + as > len) {
			errno = ERROR_INVALID_PARAMETER;
			return 0;
		}
		off += as;
	}
	uint16_t size, count;
	memcpy(&size, a + 2, 2);
	memcpy(&count, a + 4, 2);
	if (used + len > size) {
		errno = ERROR_ALLOTTED_SPACE_EXCEEDED;
		return 0;
	}
	DWORD at = 8;
	for (DWORD i = 0; i < index && i < count; i++) {
		uint16_t as;
		memcpy(&as, a + at + 2, 2);
		at += as;
	}
	memmove(a + at + len, a + at, used - at);
	memcpy(a + at, l, len);
	count = (uint16_t)(count + n);
	memcpy(a + 4, &count, 2);
	if (a[0] < rev)
		a[0] = (uint8_t)rev;
	errno = 0;
	return 1;
}

/* ================= advapi32: account lookups ================= */

static void wcopy(WCHAR *dst, const char *s)
{
	size_t n = to16(s, dst);
	dst[n] = 0;
}

API BOOL LookupAccountSidW(const char *system, void *sid, WCHAR *name, DWORD *cchName, WCHAR *domain,
			   DWORD *cchDomain, int *use)
{
	LOCK();
	ensure();
	if (!sid_valid(sid))
		return fail(ERROR_INVALID_SID);
	rec_t *sys = lookup_system(system), *r;
	if (!sys)
		return fail(RPC_S_SERVER_UNAVAILABLE);
	if (!(r = lookup_sid(sys, sid)))
		return fail(ERROR_NONE_MAPPED);
	DWORD nl = (DWORD)to16(r->name, NULL) + 1, dl = (DWORD)to16(acct_dom(r), NULL) + 1;
	if (!cchName || !cchDomain || *cchName < nl || *cchDomain < dl || !name || !domain) {
		if (cchName)
			*cchName = nl;
		if (cchDomain)
			*cchDomain = dl;
		return fail(ERROR_INSUFFICIENT_BUFFER);
	}
	wcopy(name, r->name);
	wcopy(domain, acct_dom(r));
	*cchName = nl - 1;
	*cchDomain = dl - 1;
	if (use)
		*use = acct_use(r);
	return ok();
}

API BOOL LookupAccountNameW(const char *system, const char *account, void *sid, DWORD *cbSid, WCHAR *domain,
			    DWORD *cchDomain, int *use)
{
	LOCK();
	ensure();
	rec_t *sys = lookup_system(system), *r;
	if (!sys)
		return fail(RPC_S_SERVER_UNAVAILABLE);
	if (!(r = lookup_name(sys, account)) || !r->sidlen)
		return fail(ERROR_NONE_MAPPED);
	DWORD sl = (DWORD)r->sidlen, dl = (DWORD)to16(acct_dom(r), NULL) + 1;
	if (!cbSid || !cchDomain || *cbSid < sl || *cchDomain < dl || !sid || !domain) {
		if (cbSid)
			*cbSid = sl;
		if (cchDomain)
			*cchDomain = dl;
		return fail(ERROR_INSUFFICIENT_BUFFER);
	}
	memcpy(sid, r->sid, sl);
	wcopy(domain, acct_dom(r));
	*cbSid = sl;
	*cchDomain = dl - 1;
	if (use)
		*use = acct_use(r);
	return ok();
}

/* ================= advapi32: the service control manager ================= */

enum { H_SCM = 0x5C4D0001, H_SVC = 0x5C4D0002, H_LOCK = 0x5C4D0003, H_FILE = 0x5C4D0004 };
typedef struct { DWORD magic, granted; rec_t *computer, *service; } handle_t;

static handle_t *new_handle(DWORD magic, rec_t *c, rec_t *s, DWORD granted)
{
	handle_t *h = low_zalloc(sizeof *h);
	if (h)
		*h = (handle_t){ magic, granted, c, s };
	return h;
}

/* A handle of the given kind, or NULL: only blocks of this arena that carry the magic count. */
static handle_t *handle(void *p, DWORD magic)
{
	int mine = 0;
	pthread_mutex_lock(&amu);
	for (int c = 0; c < nchunks; c++)
		if ((uint8_t *)p >= chunks[c].base + 16 && (uint8_t *)p + sizeof(handle_t) <= chunks[c].base + chunks[c].len)
			mine = ((blk_t *)((uint8_t *)p - 16))->magic == B_USED;
	pthread_mutex_unlock(&amu);
	return mine && ((handle_t *)p)->magic == magic ? p : NULL;
}

static void drop_handle(handle_t *h)
{
	h->magic = 0;
	low_free(h);
}

/* Generic rights mapped to specific ones; MAXIMUM_ALLOWED gives all that is available. */
static DWORD map_access(DWORD a, const DWORD *gm, DWORD avail)
{
	DWORD m = a & 0x01FFFFFFu;
	for (int i = 0; i < 4; i++)
		if (a & (0x80000000u >> i))
			m |= gm[i];
	if (a & 0x02000000u)
		m |= avail;
	return m;
}
static const DWORD scm_generic[4] = { 0x20014, 0x20022, 0x20009, 0xF003F };
static const DWORD svc_generic[4] = { 0x2008D, 0x20002, 0x20170, 0xF01FF };

API void *OpenSCManagerW(const char *machine, const char *database, DWORD access)
{
	LOCK();
	ensure();
	rec_t *c = computer(machine);
	if (!c)
		return fail(RPC_S_SERVER_UNAVAILABLE), NULL;
	if (database && !ieq(database, "ServicesActive"))
		return fail(ERROR_DATABASE_DOES_NOT_EXIST), NULL;
	/* Administrators get every right; elsewhere (admin=no) only connect, enumerate and query. */
	DWORD avail = ieq(get(c, "admin"), "no") ? 0x20015 : 0xF003F, want = map_access(access, scm_generic, avail);
	if (want & ~avail)
		return fail(ERROR_ACCESS_DENIED), NULL;
	handle_t *h = new_handle(H_SCM, c, NULL, want | 1);
	if (!h)
		return fail(ERROR_NOT_ENOUGH_MEMORY), NULL;
	ok();
	return h;
}

API void *OpenServiceW(void *scm, const char *name, DWORD access)
{
	LOCK();
	handle_t *m = handle(scm, H_SCM);
	if (!m)
		return fail(ERROR_INVALID_HANDLE), NULL;
	rec_t *s = name ? find("service", m->computer->name, name) : NULL;
	if (!s)
		return fail(ERROR_SERVICE_DOES_NOT_EXIST), NULL;
	DWORD avail = ieq(get(m->computer, "admin"), "no") ? 0x2008D : 0xF01FF, want = map_access(access, svc_generic, avail);
	if (want & ~avail)
		return fail(ERROR_ACCESS_DENIED), NULL;
	handle_t *h = new_handle(H_SVC, m->computer, s, want);
	if (!h)
		return fail(ERROR_NOT_ENOUGH_MEMORY), NULL;
	ok();
	return h;
}

API BOOL CloseServiceHandle(void *p)
{
	LOCK();
	handle_t *h = handle(p, H_SCM);
	if (!h)
		h = handle(p, H_SVC);
	if (!h)
		return fail(ERROR_INVALID_HANDLE);
	drop_handle(h);
	return ok();
}

API void *LockServiceDatabase(void *scm)
{
	LOCK();
	handle_t *m = handle(scm, H_SCM), *l;
	if (!m)
		return fail(ERROR_INVALID_HANDLE), NULL;
	if (!(m->granted & 8))
		return fail(ERROR_ACCESS_DENIED), NULL;
	if (m->computer->locked)
		return fail(ERROR_SERVICE_DATABASE_LOCKED), NULL;
	if (!(l = new_handle(H_LOCK, m->computer, NULL, 0)))
		return fail(ERROR_NOT_ENOUGH_MEMORY), NULL;
	m->computer->locked = 1;
	ok();
	return l;
}

API BOOL UnlockServiceDatabase(void *lock)
{
	LOCK();
	handle_t *l = handle(lock, H_LOCK);
	if (!l)
		return fail(ERROR_INVALID_SERVICE_LOCK);
	l->computer->locked = 0;
	drop_handle(l);
	return ok();
}

/* An open service handle with the needed right, or NULL with *err set. */
static handle_t *svc(void *p, DWORD right, int *err)
{
	handle_t *h = handle(p, H_SVC);
	*err = !h ? ERROR_INVALID_HANDLE : (h->granted & right) != right ? ERROR_ACCESS_DENIED : 0;
	return *err ? NULL : h;
}

/* SERVICE_STATUS; a pending start or stop completes once it has been reported. */
static void status(rec_t *s, DWORD *st)
{
	DWORD state = getu(s, "state", 1);
	st[0] = getu(s, "type", 0x10);
	st[1] = state;
	st[2] = state >= 4 ? getu(s, "accept", 0) : 0;
	st[3] = getu(s, "exit", 0);
	st[4] = getu(s, "specific", 0);
	st[5] = state == 2 || state == 3;
	st[6] = 0;
	if (state == 2)
		setu(s, "state", 4);
	else if (state == 3)
		setu(s, "state", 1);
}

API BOOL QueryServiceStatus(void *p, DWORD *st)
{
	int err;
	LOCK();
	handle_t *h = svc(p, 4, &err);
	if (!h)
		return fail(err);
	status(h->service, st);
	return ok();
}

/* Starts a stopped service after the services it depends on; 0 or a Windows error. */
static int start(rec_t *c, rec_t *s, int depth)
{
	if (getu(s, "state", 1) != 1)
		return depth ? 0 : ERROR_SERVICE_ALREADY_RUNNING;
	if (getu(s, "start", 3) == 4)
		return depth ? ERROR_SERVICE_DEPENDENCY_FAIL : ERROR_SERVICE_DISABLED;
	char *list = strdup(gets_(s, "deps")), *save = NULL;
	int err = 0;
	for (char *d = strtok_r(list, ",", &save); d && !err; d = strtok_r(NULL, ",", &save)) {
		rec_t *dep = find("service", c->name, d);
		err = !dep || depth > 16 ? ERROR_SERVICE_DEPENDENCY_FAIL : start(c, dep, depth + 1);
	}
	free(list);
	if (!err) {
		setu(s, "state", depth ? 4 : 2);
		setu(s, "exit", 0);
	}
	return err;
}

API BOOL StartServiceW(void *p, DWORD argc, WCHAR **argv)
{
	int err;
	(void)argc, (void)argv;
	LOCK();
	handle_t *h = svc(p, 0x10, &err);
	if (!h)
		return fail(err);
	if (h->service->deleted)
		return fail(ERROR_SERVICE_MARKED_FOR_DELETE);
	if ((err = start(h->computer, h->service, 0)))
		return fail(err);
	return ok();
}

API BOOL ControlService(void *p, DWORD control, DWORD *st)
{
	static const DWORD right[5] = { 0, 0x20, 0x40, 0x40, 0x80 };
	int err;
	LOCK();
	handle_t *h = svc(p, control >= 1 && control <= 4 ? right[control] : 0x100, &err);
	if (!h)
		return fail(err);
	rec_t *s = h->service;
	DWORD state = getu(s, "state", 1), accept = getu(s, "accept", 0);
	if (control < 1 || control > 4)
		return fail(ERROR_INVALID_SERVICE_CONTROL);
	if (state == 1 || (control == 1 && state == 3))
		return fail(ERROR_SERVICE_NOT_ACTIVE);
	if (control == 1) {
		if (!(accept & 1))
			return fail(ERROR_INVALID_SERVICE_CONTROL);
		for (int i = 0; i < nrecs; i++) {
			rec_t *o = recs[i];
			if (!strcmp(o->kind, "service") && !o->deleted && ieq(o->owner, s->owner) && getu(o, "state", 1) != 1) {
				char *list = strdup(gets_(o, "deps")), *save = NULL;
				int depends = 0;
				for (char *d = strtok_r(list, ",", &save); d; d = strtok_r(NULL, ",", &save))
					depends |= ieq(d, s->name);
				free(list);
				if (depends)
					return fail(ERROR_DEPENDENT_SERVICES_RUNNING);
			}
		}
		setu(s, "state", 3);
	} else if (control == 2 || control == 3) {
		if (!(accept & 2))
			return fail(ERROR_INVALID_SERVICE_CONTROL);
		setu(s, "state", control == 2 ? 7 : 4);
	}
	status(s, st);
	return ok();
}

/* A logon account that the computer knows: LocalSystem, a service account, or a user. */
static int account_ok(rec_t *c, const char *account)
{
	if (ieq(account, "LocalSystem") || ieq(account, "NT AUTHORITY\\LocalService") ||
	    ieq(account, "NT AUTHORITY\\NetworkService"))
		return 1;
	char name[512];
	if (!strncmp(account, ".\\", 2))
		snprintf(name, sizeof name, "%s\\%s", sam_of(c), account + 2);
	else
		snprintf(name, sizeof name, "%s", account);
	rec_t *r = lookup_name(c, name);
	return r && acct_use(r) == 1;
}

API BOOL ChangeServiceConfigW(void *p, DWORD type, DWORD startType, DWORD errorControl, const char *path,
			      const char *loadOrder, DWORD *tag, const char *deps, const char *account,
			      const char *password, const char *display)
{
	int err;
	(void)password;
	LOCK();
	handle_t *h = svc(p, 2, &err);
	if (!h)
		return fail(err);
	rec_t *s = h->service;
	DWORD newType = type == NO_CHANGE ? getu(s, "type", 0x10) : type;
	if (s->deleted)
		return fail(ERROR_SERVICE_MARKED_FOR_DELETE);
	if ((type != NO_CHANGE && type != 1 && type != 2 && (type & ~0x100u) != 0x10 && (type & ~0x100u) != 0x20) ||
	    (startType != NO_CHANGE && (startType > 4 || (startType < 2 && (newType & 0x30)))) ||
	    (errorControl != NO_CHANGE && errorControl > 3))
		return fail(ERROR_INVALID_PARAMETER);
	if (account && !account_ok(h->computer, account))
		return fail(ERROR_INVALID_SERVICE_ACCOUNT);
	if (type != NO_CHANGE) setu(s, "type", type);
	if (startType != NO_CHANGE) setu(s, "start", startType);
	if (errorControl != NO_CHANGE) setu(s, "error", errorControl);
	if (path) set(s, "path", path);
	if (loadOrder) set(s, "loadorder", loadOrder);
	if (deps) set(s, "deps", deps);
	if (account) set(s, "account", account);
	if (display) set(s, "display", display);
	if (tag)
		*tag = getu(s, "tag", 0);
	return ok();
}

API BOOL DeleteService(void *p)
{
	int err;
	LOCK();
	handle_t *h = svc(p, 0x10000, &err);
	if (!h)
		return fail(err);
	if (h->service->deleted)
		return fail(ERROR_SERVICE_MARKED_FOR_DELETE);
	h->service->deleted = 1;
	return ok();
}

static void emit_config(buf_t *b, rec_t *s)
{
	w32(b, 0, getu(s, "type", 0x10));
	w32(b, 4, getu(s, "start", 3));
	w32(b, 8, getu(s, "error", 1));
	w32(b, 12, put_str(b, gets_(s, "path")));
	w32(b, 16, put_str(b, gets_(s, "loadorder")));
	w32(b, 20, getu(s, "tag", 0));
	w32(b, 24, put_multi(b, get(s, "deps")));
	w32(b, 28, put_str(b, get(s, "account") ? get(s, "account") : "LocalSystem"));
	w32(b, 32, put_str(b, get(s, "display") ? get(s, "display") : s->name));
}

static void emit_config2(buf_t *b, rec_t *s, DWORD level)
{
	if (level == 1) {
		w32(b, 0, put_str(b, get(s, "description")));
		return;
	}
	DWORD acts[64][2], n = 0;
	char *list = strdup(gets_(s, "actions")), *save = NULL;
	for (char *a = strtok_r(list, ",", &save); a && n < 32; a = strtok_r(NULL, ",", &save)) {
		char *slash;
		acts[n][0] = (DWORD)strtoul(a, &slash, 0);
		acts[n++][1] = *slash == '/' ? (DWORD)strtoul(slash + 1, NULL, 0) : 0;
	}
	free(list);
	w32(b, 0, getu(s, "reset", 0));
	w32(b, 4, put_str(b, get(s, "rebootmsg")));
	w32(b, 8, put_str(b, get(s, "command")));
	w32(b, 12, n);
	w32(b, 16, n ? put(b, acts, 8 * n) : 0);
}

/* Fills a caller's buffer: measure, report the size needed, then write below 2 GB only. */
static BOOL fill_caller(void *p, DWORD right, DWORD level, uint8_t *buf, DWORD size, DWORD *needed)
{
	int err;
	LOCK();
	handle_t *h = svc(p, right, &err);
	if (!h)
		return fail(err);
	if (level != 0 && level != 1 && level != 2)
		return fail(ERROR_INVALID_LEVEL);
	uint32_t fixed = level == 0 ? 36 : level == 1 ? 4 : 20;
	buf_t b = { NULL, fixed };
	level ? emit_config2(&b, h->service, level) : emit_config(&b, h->service);
	if (needed)
		*needed = b.var;
	if (!buf || size < b.var)
		return fail(ERROR_INSUFFICIENT_BUFFER);
	if ((uintptr_t)buf + b.var > LOW_LIMIT)
		return fail(ERROR_INVALID_USER_BUFFER);
	memset(buf, 0, b.var);
	b = (buf_t){ buf, fixed };
	level ? emit_config2(&b, h->service, level) : emit_config(&b, h->service);
	return ok();
}

API BOOL QueryServiceConfigW(void *p, uint8_t *buf, DWORD size, DWORD *needed)
{
	return fill_caller(p, 1, 0, buf, size, needed);
}

API BOOL QueryServiceConfig2W(void *p, DWORD level, uint8_t *buf, DWORD size, DWORD *needed)
{
	return level == 1 || level == 2 ? fill_caller(p, 1, level, buf, size, needed)
					 : (errno = ERROR_INVALID_LEVEL, 0);
}

/* SE_SERVICE (2) "\\computer\service" or "service", SE_LMSHARE (5) "\\computer\share" or "share". */
API DWORD GetNamedSecurityInfoW(const char *object, int type, DWORD info, void **owner, void **group, void **dacl,
				void **sacl, void **sd)
{
	LOCK();
	ensure();
	char *o = strdup(object ? object : ""), *name = o;
	rec_t *c;
	if (!strncmp(o, "\\\\", 2)) {
		char *bs = strchr(o + 2, '\\');
		if (bs)
			*bs = 0;
		c = computer(o + 2);
		name = bs ? bs + 1 : o + strlen(o);
	} else
		c = computer(NULL);
	rec_t *r = c ? find(type == 2 ? "service" : "share", c->name, name) : NULL;
	free(o);
	if (type != 2 && type != 5)
		return done(ERROR_FILE_NOT_FOUND);
	if (!c)
		return done(type == 2 ? RPC_S_SERVER_UNAVAILABLE : ERROR_BAD_NETPATH);
	if (!r)
		return done(type == 2 ? ERROR_SERVICE_DOES_NOT_EXIST : NERR_NetNameNotFound);
	uint32_t len, off;
	uint8_t *tmp = make_sd(r, info & 7, &len), *block = low_alloc(len);
	if (!block) {
		free(tmp);
		return done(ERROR_NOT_ENOUGH_MEMORY);
	}
	memcpy(block, tmp, len);
	free(tmp);
	void **outs[4] = { owner, group, sacl, dacl };
	for (int i = 0; i < 4; i++)
		if (outs[i]) {
			memcpy(&off, block + 4 + 4 * i, 4);
			*outs[i] = off ? block + off : NULL;
		}
	if (sd)
		*sd = block;
	return done(0);
}

/* ================= kernel32 ================= */

API void *LocalAlloc(DWORD flags, DWORD bytes)
{
	void *p = flags & 0x40 ? low_zalloc(bytes) : low_alloc(bytes);
	errno = p ? 0 : ERROR_NOT_ENOUGH_MEMORY;
	return p;
}

API void *LocalFree(void *p)
{
	if (!p || low_free(p))
		return NULL;
	errno = ERROR_INVALID_HANDLE;
	return p;
}

API DWORD GetTickCount(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (DWORD)((uint64_t)ts.tv_sec * 1000 + (uint64_t)ts.tv_nsec / 1000000);
}

API void Sleep(DWORD ms)
{
	if (ms == 0) {
		sched_yield();
		return;
	}
	while (ms == NO_CHANGE) /* INFINITE */
		pause();
	struct timespec ts = { ms / 1000, (long)(ms % 1000) * 1000000 };
	while (nanosleep(&ts, &ts) && errno == EINTR)
		;
}

/* Only named pipes on the described computers: "\\computer\pipe\name", answered when the
 * computer's pipes= list holds the name. Returns INVALID_HANDLE_VALUE (-1) on failure. */
API void *CreateFileA(const char *path, DWORD access, DWORD share, void *sa, DWORD disposition, DWORD flags,
		      void *tmpl)
{
	(void)access, (void)share, (void)sa, (void)disposition, (void)flags, (void)tmpl;
	LOCK();
	ensure();
	char *p = strdup(path ? path : ""), *server = p + 2, *pipe = NULL, *pname = NULL;
	rec_t *c = NULL;
	int found = 0;
	if (!strncmp(p, "\\\\", 2) && (pipe = strchr(server, '\\'))) {
		*pipe++ = 0;
		c = computer(server);
		if ((pname = strchr(pipe, '\\')) && (*pname++ = 0, ieq(pipe, "pipe")) && c) {
			char *list = strdup(gets_(c, "pipes")), *save = NULL;
			for (char *x = strtok_r(list, ",", &save); x; x = strtok_r(NULL, ",", &save))
				found |= ieq(x, pname);
			free(list);
		}
	}
	int bad = pipe && !c;
	free(p);
	if (!found) {
		fail(bad ? ERROR_BAD_NETPATH : ERROR_FILE_NOT_FOUND);
		return (void *)(intptr_t)-1;
	}
	handle_t *h = new_handle(H_FILE, c, NULL, access);
	if (!h) {
		fail(ERROR_NOT_ENOUGH_MEMORY);
		return (void *)(intptr_t)-1;
	}
	ok();
	return h;
}

API BOOL CloseHandle(void *p)
{
	LOCK();
	handle_t *h = handle(p, H_FILE);
	if (!h)
		return fail(ERROR_INVALID_HANDLE);
	drop_handle(h);
	return ok();
}

/* No module is ever loaded here, so there is none to free. */
API BOOL FreeLibrary(void *module)
{
	(void)module;
	errno = ERROR_INVALID_HANDLE;
	return 0;
}

static int file_error(int e)
{
	return e == ENOENT || e == ENOTDIR ? ERROR_PATH_NOT_FOUND
	       : e == EACCES || e == EPERM || e == EISDIR || e == EROFS ? ERROR_ACCESS_DENIED : ERROR_WRITE_FAULT;
}

static char *trim(char *s)
{
	while (isspace((unsigned char)*s))
		s++;
	size_t n = strlen(s);
	while (n && isspace((unsigned char)s[n - 1]))
		s[--n] = 0;
	return s;
}

/* Is line the header of section app (NULL: of any section)? */
static int is_section(const char *line, const char *app)
{
	char *t = strdup(line), *s = trim(t), *end;
	int r = *s == '[' && (end = strchr(s, ']')) && (*end = 0, !app || ieq(trim(s + 1), app));
	free(t);
	return r;
}

/* Is line "key = value" for this key? */
static int is_key(const char *line, const char *key)
{
	char *t = strdup(line), *eq = strchr(t, '=');
	int r = eq && *trim(t) != ';' && (*eq = 0, ieq(trim(t), key));
	free(t);
	return r;
}

/* Writes "key=value" into [app] of an INI file, creating both as needed. A NULL value deletes the
 * key; a NULL key deletes the whole section. Lines keep the file's own line ends (CRLF for a new
 * file). */
API BOOL WritePrivateProfileStringW(const char *app, const char *key, const char *value, const char *file)
{
	if (!app || !file) {
		errno = ERROR_INVALID_PARAMETER;
		return 0;
	}
	FILE *f = fopen(file, "rb");
	if (!f && errno != ENOENT) {
		errno = file_error(errno);
		return 0;
	}
	char **lines = NULL, *text = NULL;
	size_t n = 0, len = 0;
	int crlf = 1;
	if (f) {
		fseek(f, 0, SEEK_END);
		len = (size_t)ftell(f);
		fseek(f, 0, SEEK_SET);
		text = calloc(1, len + 1);
		len = fread(text, 1, len, f);
		fclose(f);
		crlf = !len || strstr(text, "\r\n") || !strchr(text, '\n');
		for (char *s = text; *s; ) {
			size_t l = strcspn(s, "\n");
			lines = realloc(lines, sizeof *lines * (n + 2));
			lines[n++] = strndup(s, l && s[l - 1] == '\r' ? l - 1 : l);
			s += l + (s[l] == '\n');
		}
	}
	size_t sec = n, end = n, at = n;
	for (size_t i = 0; i < n; i++)
		if (is_section(lines[i], app)) {
			sec = i;
			break;
		}
	if (sec < n)
		for (end = sec + 1; end < n && !is_section(lines[end], NULL); end++)
			if (key && is_key(lines[end], key) && at == n)
				at = end;
	int changed = 1;
	char *entry = NULL;
	if (!key || !value) {
		size_t from = !key ? sec : at, to = !key ? end : at + 1;
		changed = from < n;
		if (changed) {
			for (size_t i = from; i < to; i++)
				free(lines[i]);
			memmove(lines + from, lines + to, sizeof *lines * (n - to));
			n -= to - from;
		}
	} else {
		entry = malloc(strlen(key) + strlen(value) + 2);
		sprintf(entry, "%s=%s", key, value);
		lines = realloc(lines, sizeof *lines * (n + 3));
		if (at < n) {
			free(lines[at]);
			lines[at] = entry;
		} else {
			if (sec == n) {
				char *hdr = malloc(strlen(app) + 3);
				sprintf(hdr, "[%s]", app);
				lines[n++] = hdr;
				end = n;
			}
			while (end > sec + 1 && !*trim(lines[end - 1]))
				end--;
			memmove(lines + end + 1, lines + end, sizeof *lines * (n - end));
			lines[end] = entry;
			n++;
		}
	}
	int err = 0;
	if (changed) {
		if (!(f = fopen(file, "wb")))
			err = file_error(errno);
		else {
			for (size_t i = 0; i < n; i++)
				fprintf(f, "%s%s", lines[i], crlf ? "\r\n" : "\n");
			if (fclose(f))
				err = ERROR_WRITE_FAULT;
		}
	}
	for (size_t i = 0; i < n; i++)
		free(lines[i]);
	free(lines);
	free(text);
	errno = err;
	return !err;
}

/* ================= ws2_32 ================= */

/* WSAStartup is never called, so there is nothing to clean up: SOCKET_ERROR. */
API int WSACleanup(void)
{
	errno = WSANOTINITIALISED;
	return -1;
}
