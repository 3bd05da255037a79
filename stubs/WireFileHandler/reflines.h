/* Shared by the native stand-ins for WireFileHandler.dll and libpowerinspectfop.dll: UTF-16 and
 * BSTR conversion, and the file's text lines with its "REF<TAB>id<TAB>path" references. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar16;

static char *utf16_to_utf8(const wchar16 *s)
{
    size_t n = 0, i, o = 0;
    char *r;
    if (!s) return strdup("");
    while (s[n]) n++;
    r = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        unsigned c = s[i];
        if (c < 0x80) r[o++] = (char)c;
        else if (c < 0x800) { r[o++] = 0xC0 | (c >> 6); r[o++] = 0x80 | (c & 0x3F); }
        else { r[o++] = 0xE0 | (c >> 12); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
    }
    r[o] = 0;
    return r;
}

static wchar16 *bstr_from_utf8(const char *s)
{
    size_t n = strlen(s), o = 0, i = 0;
    uint32_t *block = malloc(4 + (n + 1) * 2);
    wchar16 *r = (wchar16 *)(block + 1);
    while (i < n) {
        unsigned char c = s[i];
        if (c < 0x80) { r[o++] = c; i++; }
        else if ((c & 0xE0) == 0xC0) { r[o++] = ((c & 0x1F) << 6) | (s[i + 1] & 0x3F); i += 2; }
        else { r[o++] = ((c & 0x0F) << 12) | ((s[i + 1] & 0x3F) << 6) | (s[i + 2] & 0x3F); i += 3; }
    }
    r[o] = 0;
    *block = (uint32_t)(o * 2);
    return r;
}

typedef struct { char **lines; size_t count; } text_t;

static int read_text(const char *path, text_t *t)
{
    FILE *f = fopen(path, "rb");
    char buf[8192];
    t->lines = NULL; t->count = 0;
    if (!f) return -1;
    while (fgets(buf, sizeof buf, f)) {
        size_t l = strlen(buf);
        while (l && (buf[l - 1] == '\n' || buf[l - 1] == '\r')) buf[--l] = 0;
        t->lines = realloc(t->lines, (t->count + 1) * sizeof(char *));
        t->lines[t->count++] = strdup(buf);
    }
    fclose(f);
    return 0;
}

static void free_text(text_t *t)
{
    size_t i;
    for (i = 0; i < t->count; i++) free(t->lines[i]);
    free(t->lines);
}

/* Splits "REF\tid\tpath" in place; returns 0 when the line is no reference. */
static int split_ref(char *line, char **id, char **path)
{
    char *a, *b;
    if (strncmp(line, "REF\t", 4) != 0) return 0;
    a = line + 4;
    b = strchr(a, '\t');
    if (!b) return 0;
    *b = 0;
    *id = a; *path = b + 1;
    return 1;
}
