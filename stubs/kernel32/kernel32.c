/* Stand-in for Windows kernel32's profile (INI) functions, used only under
 * Mono on Linux (built as libkernel32.so and placed beside the assemblies).
 * Implements only the two functions QuadaBex.IniFile calls:
 * GetPrivateProfileString and WritePrivateProfileString.
 * Build: gcc -shared -fPIC -O2 -o libkernel32.so stubs/kernel32/kernel32.c */
#include <ctype.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Result of scanning the file for a section/key. */
struct hit {
    int sec, key, nl;   /* section found, key found, insertion line had '\n' */
    size_t ins;         /* insertion point: after last non-empty line of section */
    size_t ls, le;      /* key line (without line ending) */
    size_t vs, ve;      /* value, trimmed */
};

/* Windows path -> Linux path: only '\' becomes '/'. */
static char *fixpath(const char *p)
{
    char *s = malloc(strlen(p) + 1), *c;
    for (c = s ? strcpy(s, p) : NULL; c && *c; c++)
        if (*c == '\\') *c = '/';
    return s;
}

/* Whole file in memory, NUL-terminated; NULL with errno set on failure. */
static char *load(const char *path, size_t *n)
{
    FILE *f = fopen(path, "rb");
    char *b = NULL;
    long len;
    if (!f) return NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (len = ftell(f)) >= 0 && fseek(f, 0, SEEK_SET) == 0 &&
        (b = malloc((size_t)len + 1)) && (*n = fread(b, 1, (size_t)len, f)) == (size_t)len)
        b[len] = '\0';
    else
        free(b), b = NULL;
    fclose(f);
    if (!b) errno = EIO;
    return b;
}

/* Trim spaces of span [*s,*e). */
static void trim(const char *b, size_t *s, size_t *e)
{
    while (*s < *e && isspace((unsigned char)b[*s])) (*s)++;
    while (*e > *s && isspace((unsigned char)b[*e - 1])) (*e)--;
}

/* Span [s,e) equals name, ignoring case and surrounding spaces. */
static int same(const char *b, size_t s, size_t e, const char *name)
{
    size_t ns = 0, ne = strlen(name);
    trim(b, &s, &e);
    trim(name, &ns, &ne);
    if (e - s != ne - ns) return 0;
    for (; s < e; s++, ns++)
        if (tolower((unsigned char)b[s]) != tolower((unsigned char)name[ns])) return 0;
    return 1;
}

static void scan(const char *b, size_t n, const char *sec, const char *key, struct hit *h)
{
    size_t p = 0, s, e, t0, t1;
    const char *eq;
    int in = 0;
    memset(h, 0, sizeof *h);
    while (p < n) {
        for (s = p; p < n && b[p] != '\n'; p++) ;
        e = p;                                  /* line is [s,e) */
        if (p < n) p++;                         /* skip '\n' */
        if (e > s && b[e - 1] == '\r') e--;
        t0 = s; t1 = e;
        trim(b, &t0, &t1);
        if (t0 == t1) continue;                 /* empty line */
        if (b[t0] == '[') {                     /* [section]: first match only */
            eq = memchr(b + t0, ']', t1 - t0);
            in = !h->sec && eq && same(b, t0 + 1, (size_t)(eq - b), sec);
            if (in) h->sec = 1;
        }
        if (!in) continue;
        h->ins = p;                             /* last non-empty line so far */
        h->nl = b[p - 1] == '\n';
        if (b[t0] == ';' || b[t0] == '[' || h->key) continue;
        eq = memchr(b + t0, '=', t1 - t0);
        if (eq && same(b, t0, (size_t)(eq - b), key)) {
            h->key = 1; h->ls = s; h->le = e;
            h->vs = (size_t)(eq - b) + 1; h->ve = t1;
            trim(b, &h->vs, &h->ve);
        }
    }
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    const char *v = def ? def : "";
    size_t vn = strlen(v), n = 0;
    char *fp = path ? fixpath(path) : NULL, *b = fp ? load(fp, &n) : NULL;
    struct hit h;
    if (b && section && key) {
        scan(b, n, section, key, &h);
        if (h.key) { v = b + h.vs; vn = h.ve - h.vs; }
    }
    if (!ret || size <= 0) vn = 0;
    else {
        if (vn > (size_t)size - 1)              /* truncate, not mid UTF-8 char */
            for (vn = (size_t)size - 1; vn > 0 && ((unsigned char)v[vn] & 0xC0) == 0x80; vn--) ;
        memcpy(ret, v, vn), ret[vn] = '\0';
    }
    free(b); free(fp);
    return (int)vn;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *path)
{
    size_t n = 0, cut, rest;
    char *fp, *b;
    const char *eol;
    struct hit h;
    FILE *f;
    int ok;
    if (!section || !key || !val || !path || !(fp = fixpath(path))) return 0;
    b = load(fp, &n);
    if (!b && (errno != ENOENT || !(b = calloc(1, 1)))) { free(fp); return 0; }
    eol = (n == 0 || strstr(b, "\r\n")) ? "\r\n" : "\n";  /* keep file's style */
    scan(b, n, section, key, &h);
    if (!(f = fopen(fp, "wb"))) { free(b); free(fp); return 0; }
    cut = h.key ? h.ls : h.sec ? h.ins : n;     /* keep b[0,cut) and b[rest,n) */
    rest = h.key ? h.le : cut;
    fwrite(b, 1, cut, f);
    if (h.key)                                  /* replace the key's line */
        fprintf(f, "%s=%s", key, val);
    else if (h.sec)                             /* new key at end of section */
        fprintf(f, "%s%s=%s%s", h.nl ? "" : eol, key, val, eol);
    else                                        /* new section at end of file */
        fprintf(f, "%s[%s]%s%s=%s%s", (n && b[n - 1] != '\n') ? eol : "",
                section, eol, key, val, eol);
    fwrite(b + rest, 1, n - rest, f);
    ok = !ferror(f);
    ok = !fclose(f) && ok;
    free(b); free(fp);
    return ok;
}
