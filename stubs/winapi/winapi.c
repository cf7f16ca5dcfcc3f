/* Stand-in for the kernel32/user32 calls the console declares: ini file read/write (UTF-16 strings, file in UTF-8) and last input time. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

#define EXPORT __attribute__((visibility("default")))

typedef uint16_t WCHAR;

typedef struct {
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

/* UTF-16 (as Mono passes CharSet.Unicode strings) to a new UTF-8 string; NULL stays NULL. */
static char *to_utf8(const WCHAR *s)
{
    size_t n = 0, i;
    char *out, *p;
    if (!s)
        return NULL;
    while (s[n])
        n++;
    out = p = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | (c >> 18));
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

/* Copies UTF-8 text into a UTF-16 buffer of size units, truncated to size-1; returns units written. */
static uint32_t copy_utf16(const char *s, WCHAR *buf, uint32_t size)
{
    const unsigned char *p = (const unsigned char *)s;
    uint32_t n = 0;
    if (!buf || size == 0)
        return 0;
    while (*p && n + 1 < size) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- > 0 && (*p & 0xC0) == 0x80)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (n + 2 >= size)
                break;
            c -= 0x10000;
            buf[n++] = (WCHAR)(0xD800 + (c >> 10));
            buf[n++] = (WCHAR)(0xDC00 + (c & 0x3FF));
        } else {
            buf[n++] = (WCHAR)c;
        }
    }
    buf[n] = 0;
    return n;
}

/* The file's lines, without line ends (a UTF-8 byte order mark is dropped). */
typedef struct {
    char **line;
    int count;
} Lines;

static void add_line(Lines *ls, int at, char *text)
{
    ls->line = realloc(ls->line, sizeof(char *) * (ls->count + 1));
    memmove(ls->line + at + 1, ls->line + at, sizeof(char *) * (ls->count - at));
    ls->line[at] = text;
    ls->count++;
}

static void remove_lines(Lines *ls, int from, int to)
{
    int i;
    for (i = from; i < to; i++)
        free(ls->line[i]);
    memmove(ls->line + from, ls->line + to, sizeof(char *) * (ls->count - to));
    ls->count -= to - from;
}

static int read_lines(const char *path, Lines *ls)
{
    FILE *f = fopen(path, "rb");
    char *text, *p;
    long len;
    ls->line = NULL;
    ls->count = 0;
    if (!f)
        return 0;
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(len + 1);
    len = (long)fread(text, 1, len, f);
    text[len] = 0;
    fclose(f);
    p = strncmp(text, "\xEF\xBB\xBF", 3) == 0 ? text + 3 : text;
    while (*p) {
        size_t n = strcspn(p, "\n");
        char *line = strndup(p, n);
        if (n > 0 && line[n - 1] == '\r')
            line[n - 1] = 0;
        add_line(ls, ls->count, line);
        p += n;
        if (*p)
            p++;
    }
    free(text);
    return 1;
}

static int write_lines(const char *path, const Lines *ls)
{
    FILE *f = fopen(path, "wb");
    int i;
    if (!f)
        return 0;
    for (i = 0; i < ls->count; i++)
        fprintf(f, "%s\n", ls->line[i]);
    return fclose(f) == 0;
}

static void free_lines(Lines *ls)
{
    remove_lines(ls, 0, ls->count);
    free(ls->line);
}

/* Start and length of s without surrounding blanks. */
static const char *trim(const char *s, size_t *len)
{
    size_t n = strlen(s);
    while (*s == ' ' || *s == '\t')
        s++, n--;
    while (n > 0 && (s[n - 1] == ' ' || s[n - 1] == '\t'))
        n--;
    *len = n;
    return s;
}

/* 1 when the line is a header, and of the section when one is given (names compare without case). */
static int is_header(const char *line, const char *section)
{
    size_t n;
    const char *t = trim(line, &n), *end;
    if (n == 0 || t[0] != '[' || !(end = memchr(t, ']', n)))
        return 0;
    if (!section)
        return 1;
    for (t++; t < end && (*t == ' ' || *t == '\t'); t++)
        ;
    while (end > t && (end[-1] == ' ' || end[-1] == '\t'))
        end--;
    n = strlen(section);
    return (size_t)(end - t) == n && strncasecmp(t, section, n) == 0;
}

/* The value of the line when it is key=value for the key, else NULL. */
static const char *key_value(const char *line, const char *key)
{
    size_t n;
    const char *t = trim(line, &n), *eq = memchr(t, '=', n);
    size_t k;
    if (!eq || t[0] == ';' || t[0] == '#')
        return NULL;
    k = eq - t;
    while (k > 0 && (t[k - 1] == ' ' || t[k - 1] == '\t'))
        k--;
    return k == strlen(key) && strncasecmp(t, key, k) == 0 ? eq + 1 : NULL;
}

/* Finds the section: *start = its header line, *end = the next header (or count); -1 when absent. */
static int find_section(const Lines *ls, const char *section, int *start, int *end)
{
    int i;
    for (i = 0; i < ls->count && !is_header(ls->line[i], section); i++)
        ;
    if (i == ls->count)
        return -1;
    *start = i;
    for (i++; i < ls->count && !is_header(ls->line[i], NULL); i++)
        ;
    *end = i;
    return 0;
}

static int find_key(const Lines *ls, int start, int end, const char *key)
{
    int i;
    for (i = start + 1; i < end; i++)
        if (key_value(ls->line[i], key))
            return i;
    return -1;
}

/* Reads [section] key from the file into buf (size units); a missing key gives the default. Returns the units copied. */
EXPORT uint32_t GetPrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *def,
                                         WCHAR *buf, uint32_t size, const WCHAR *fileName)
{
    char *sec = to_utf8(section), *k = to_utf8(key), *d = to_utf8(def), *path = to_utf8(fileName);
    char *value = NULL;
    const char *result = d ? d : "";
    Lines ls;
    int start, end, at;
    uint32_t copied;
    if (sec && k && path && read_lines(path, &ls)) {
        if (find_section(&ls, sec, &start, &end) == 0 && (at = find_key(&ls, start, end, k)) >= 0) {
            size_t n;
            const char *v = trim(key_value(ls.line[at], k), &n);
            /* Surrounding quotes are dropped, as Windows does. */
            if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0])
                v++, n -= 2;
            result = value = strndup(v, n);
        }
        free_lines(&ls);
    }
    copied = copy_utf16(result, buf, size);
    free(sec), free(k), free(d), free(path), free(value);
    return copied;
}

/* Sets [section] key=value in the file (made when missing); a NULL value removes the key, a NULL key the section. Returns nonzero on success. */
EXPORT int64_t WritePrivateProfileStringW(const WCHAR *section, const WCHAR *key, const WCHAR *value, const WCHAR *fileName)
{
    char *sec = to_utf8(section), *k = to_utf8(key), *v = to_utf8(value), *path = to_utf8(fileName);
    Lines ls;
    int start, end, at, ok = 0, changed = 1;
    if (sec && path) {
        read_lines(path, &ls);
        int found = find_section(&ls, sec, &start, &end) == 0;
        at = found && k ? find_key(&ls, start, end, k) : -1;
        if (!k) {
            if ((changed = found))
                remove_lines(&ls, start, end);
        } else if (!v) {
            if ((changed = at >= 0))
                remove_lines(&ls, at, at + 1);
        } else {
            char *line = malloc(strlen(k) + strlen(v) + 2);
            sprintf(line, "%s=%s", k, v);
            if (at >= 0) {
                free(ls.line[at]);
                ls.line[at] = line;
            } else if (found) {
                /* New keys go after the section's last non-blank line. */
                size_t n;
                while (end - 1 > start && (trim(ls.line[end - 1], &n), n == 0))
                    end--;
                add_line(&ls, end, line);
            } else {
                char *header = malloc(strlen(sec) + 3);
                sprintf(header, "[%s]", sec);
                add_line(&ls, ls.count, header);
                add_line(&ls, ls.count, line);
            }
        }
        /* Nothing to remove leaves the file as it is. */
        ok = changed ? write_lines(path, &ls) : 1;
        free_lines(&ls);
    }
    free(sec), free(k), free(v), free(path);
    return ok;
}

/* Plain: reports input as a second ago, in milliseconds since boot like Environment.TickCount
   (a second back, so that Mono's TickCount, read from its own clock, is never earlier). */
EXPORT int GetLastInputInfo(LASTINPUTINFO *info)
{
    struct timespec ts;
    if (!info || info->cbSize != sizeof(LASTINPUTINFO))
        return 0;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    info->dwTime = (uint32_t)((uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000 - 1000);
    return 1;
}
