/* Stand-in for libpowerinspectfop.dll, the native reader/updater of the file references of an
 * inspection project (.pwi). The real library parses the binary project; this stand-in keeps the
 * references as text lines of the file itself, "REF<TAB>id<TAB>path", and leaves every other line
 * as it is. Strings come in as UTF-16 and go out as BSTRs laid out as the Mono runtime expects
 * them off Windows (a 4-byte byte-length prefix, UTF-16 text, allocated with malloc). */
#include "../WireFileHandler/reflines.h"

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
