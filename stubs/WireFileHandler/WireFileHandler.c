/* Stand-in for WireFileHandler.dll, the native reader/writer of the references of a .wire scene
 * file. The real library parses the binary scene format; this stand-in keeps the references as
 * text lines of the file itself, "REF<TAB>id<TAB>path", and leaves every other line as it is.
 * Strings cross the boundary as BSTRs laid out as the Mono runtime expects them off Windows
 * (a 4-byte byte-length prefix, UTF-16 text, allocated with malloc). */
#include "reflines.h"

/* "id,path,id,path" of every reference, or the given text when there is none. */
static wchar16 *list_refs(text_t *t, const char *none)
{
    size_t i, len = 1;
    char *out = malloc(1);
    out[0] = 0;
    for (i = 0; i < t->count; i++) {
        char *copy = strdup(t->lines[i]), *id, *path;
        if (split_ref(copy, &id, &path)) {
            len += strlen(id) + strlen(path) + 2;
            out = realloc(out, len);
            if (out[0]) strcat(out, ",");
            strcat(out, id); strcat(out, ","); strcat(out, path);
        }
        free(copy);
    }
    {
        wchar16 *r = bstr_from_utf8(out[0] ? out : none);
        free(out);
        return r;
    }
}

wchar16 *get_FileRefs(const wchar16 *fileName)
{
    char *name = utf16_to_utf8(fileName);
    text_t t;
    wchar16 *r;
    if (read_text(name, &t) != 0) { free(name); return bstr_from_utf8("No References"); }
    r = list_refs(&t, "No References");
    free_text(&t); free(name);
    return r;
}

/* Gives each listed id its new path, writes the file back and returns its references. */
wchar16 *update_FileRefs(const wchar16 *fileName, const wchar16 *uuidsCSV, const wchar16 *filePathCSV)
{
    char *name = utf16_to_utf8(fileName), *ids = utf16_to_utf8(uuidsCSV), *paths = utf16_to_utf8(filePathCSV);
    char *idsave = NULL, *pathsave = NULL, *uid, *upath;
    text_t t;
    wchar16 *r;
    size_t i;
    FILE *f;
    if (read_text(name, &t) != 0) { free(name); free(ids); free(paths); return bstr_from_utf8(""); }
    for (uid = strtok_r(ids, ",", &idsave), upath = strtok_r(paths, ",", &pathsave); uid && upath;
         uid = strtok_r(NULL, ",", &idsave), upath = strtok_r(NULL, ",", &pathsave)) {
        for (i = 0; i < t.count; i++) {
            char *copy = strdup(t.lines[i]), *id, *path;
            if (split_ref(copy, &id, &path) && strcmp(id, uid) == 0) {
                char *line = malloc(strlen(id) + strlen(upath) + 6);
                sprintf(line, "REF\t%s\t%s", id, upath);
                free(t.lines[i]);
                t.lines[i] = line;
            }
            free(copy);
        }
    }
    f = fopen(name, "wb");
    if (f) {
        for (i = 0; i < t.count; i++) fprintf(f, "%s\n", t.lines[i]);
        fclose(f);
    }
    r = list_refs(&t, "");
    free_text(&t); free(name); free(ids); free(paths);
    return r;
}
