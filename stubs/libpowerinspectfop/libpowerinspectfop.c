/* Stand-in for libpowerinspectfop.dll, the native reader/updater of the file references of an
 * inspection project (.pwi). The real library parses the binary project; this stand-in keeps the
 * references as text lines of the file itself, "REF<TAB>id<TAB>path", and leaves every other line
 * as it is. Strings come in as UTF-16 and go out as BSTRs laid out as the Mono runtime expects
 * them off Windows (a 4-byte byte-length prefix, UTF-16 text, allocated with malloc). */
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

typedef struct { text_t text; } reader_t;
typedef struct { char *file; text_t text; } updater_t;

void *pif_create_reader(void)
{
    return calloc(1, sizeof(reader_t));
}

void pif_destroy_reader(void *reader)
{
    reader_t *r = reader;
    if (!r) return;
    free_text(&r->text);
    free(r);
}

int pif_read(void *reader, const wchar16 *pwi_file)
{
    reader_t *r = reader;
    char *name = utf16_to_utf8(pwi_file);
    text_t all;
    size_t i;
    int rc = read_text(name, &all);
    free(name);
    if (rc != 0) return 1;
    free_text(&r->text);
    r->text.lines = NULL; r->text.count = 0;
    for (i = 0; i < all.count; i++) {
        char *copy = strdup(all.lines[i]), *id, *path;
        if (split_ref(copy, &id, &path)) {
            r->text.lines = realloc(r->text.lines, (r->text.count + 1) * sizeof(char *));
            r->text.lines[r->text.count++] = strdup(all.lines[i]);
        }
        free(copy);
    }
    free_text(&all);
    return 0;
}

uint64_t pif_num_references(void *reader)
{
    return ((reader_t *)reader)->text.count;
}

void pif_get_reference_data(void *reader, uint64_t i, wchar16 **id_out, wchar16 **path_out)
{
    reader_t *r = reader;
    char *copy, *id, *path;
    if (i >= r->text.count) { *id_out = bstr_from_utf8(""); *path_out = bstr_from_utf8(""); return; }
    copy = strdup(r->text.lines[i]);
    split_ref(copy, &id, &path);
    *id_out = bstr_from_utf8(id);
    *path_out = bstr_from_utf8(path);
    free(copy);
}

void *pif_create_updater(const wchar16 *pwi_file)
{
    updater_t *u = calloc(1, sizeof(updater_t));
    u->file = utf16_to_utf8(pwi_file);
    if (read_text(u->file, &u->text) != 0) { u->text.lines = NULL; u->text.count = 0; }
    return u;
}

void pif_destroy_updater(void *updater)
{
    updater_t *u = updater;
    if (!u) return;
    free_text(&u->text);
    free(u->file);
    free(u);
}

/* Queues a new path for a reference; 0 when the file has no reference with that id. */
int pif_add_reference_data(void *updater, const wchar16 *id16, const wchar16 *path16)
{
    updater_t *u = updater;
    char *want = utf16_to_utf8(id16), *newpath = utf16_to_utf8(path16);
    int found = 0;
    size_t i;
    for (i = 0; i < u->text.count; i++) {
        char *copy = strdup(u->text.lines[i]), *id, *path;
        if (split_ref(copy, &id, &path) && strcmp(id, want) == 0) {
            char *line = malloc(strlen(id) + strlen(newpath) + 6);
            sprintf(line, "REF\t%s\t%s", id, newpath);
            free(u->text.lines[i]);
            u->text.lines[i] = line;
            found = 1;
        }
        free(copy);
    }
    free(want); free(newpath);
    return found;
}

/* Writes the queued paths into the file; 0 on success. */
int pif_update(void *updater)
{
    updater_t *u = updater;
    size_t i;
    FILE *f = fopen(u->file, "wb");
    if (!f) return 1;
    for (i = 0; i < u->text.count; i++) fprintf(f, "%s\n", u->text.lines[i]);
    fclose(f);
    return 0;
}
