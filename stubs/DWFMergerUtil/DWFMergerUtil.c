/* Stand-in for the DWF merger's native library (DWFMergerUtil.dll, the native side of 077) and its
   DoWatermarkOrStamp, which the .dwf extension handler (035, DwfPrintUtil.cs) calls to write a copy of
   a DWF package (a zip) with a watermark or plot stamp on the page's sheet, which the viewer's helper
   then loads and prints as it opens. No renderer is here: it draws nothing; the output package is
   the input one (DWFSettingsFile.filename) with only the sheet's section (DWFSettingsFile.sheet) left
   in its manifest. It answers 0 when the output is written, -1 when it is not (the caller's
   "no output"). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <zlib.h>

/* The structures as 035 declares them (sequential, strings as UTF-16 pointers). */
typedef struct { double left, right, bottom, top; } DWFView;
typedef struct {
    const uint16_t *m_waterMarkText;
    unsigned char m_colorAlpha, m_colorRed, m_colorGreen, m_colorBlue;
    const uint16_t *m_fontName;
    int m_position, m_size;
} WMParameters;
typedef struct { WMParameters parameters; int location; unsigned char isHorizontal; } StampSettings;
typedef struct {
    DWFView currentView;
    const uint16_t *filename;
    const uint16_t *sheet;
    WMParameters wmSettings;
    StampSettings stSettings;
} DWFSettingsFile;

/* UTF-16 text as UTF-8 (a file name to open), or NULL. */
static char *utf8(const uint16_t *text)
{
    size_t length = 0, i, o = 0;
    char *result;
    if (!text)
        return NULL;
    while (text[length])
        length++;
    result = malloc(length * 3 + 1);
    for (i = 0; result && i < length; i++) {
        uint32_t c = text[i];
        if (c >= 0xD800 && c < 0xDC00 && text[i + 1] >= 0xDC00 && text[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (text[++i] - 0xDC00);
        if (c < 0x80)
            result[o++] = (char)c;
        else if (c < 0x800) {
            result[o++] = (char)(0xC0 | c >> 6);
            result[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            result[o++] = (char)(0xE0 | c >> 12);
            result[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            result[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            result[o++] = (char)(0xF0 | c >> 18);
            result[o++] = (char)(0x80 | (c >> 12 & 0x3F));
            result[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            result[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    if (result)
        result[o] = 0;
    return result;
}

static unsigned long get(const unsigned char *p, int bytes)
{
    return bytes == 2 ? (unsigned long)(p[0] | p[1] << 8) : get(p, 2) | get(p + 2, 2) << 16;
}

static void put(FILE *file, unsigned long value, int bytes)
{
    for (; bytes > 0; bytes--, value >>= 8)
        fputc((int)(value & 0xFF), file);
}

/* Drops from the manifest text every Section element whose name attribute is not the sheet. */
static size_t keepSheet(char *text, size_t length, const char *sheet)
{
    char *tag = text;
    text[length] = 0;
    while ((tag = strchr(tag, '<')) != NULL) {
        char *name = tag + 1, *close = strchr(tag, '>'), *end = NULL, *attribute = NULL, ending[128];
        size_t nameLength = strcspn(name, " \t\r\n/>");
        char *colon = memchr(name, ':', nameLength), *local = colon ? colon + 1 : name;
        if (close && nameLength < 100 && name + nameLength - local == 7 && !strncmp(local, "Section", 7)) {
            snprintf(ending, sizeof ending, "</%.*s>", (int)nameLength, name);
            if (close[-1] == '/')
                end = close + 1;
            else if ((end = strstr(close, ending)) != NULL)
                end += strlen(ending);
            if ((attribute = strstr(name, " name=\"")) > close)
                attribute = NULL;
        }
        if (end && !(attribute && !strncmp(attribute + 7, sheet, strlen(sheet)) && attribute[7 + strlen(sheet)] == '"')) {
            memmove(tag, end, text + length + 1 - end);
            length -= end - tag;
        } else
            tag++;
    }
    return length;
}

/* One entry of the package as written: where, how packed, and its sizes. */
typedef struct { unsigned long offset, method, crc, packed, plain; } Entry;

/* The output name comes as the platform's text (CharSet.Auto: UTF-8 under Mono); watermark only
   tells which of the two steps runs, and both write the same package. */
int DoWatermarkOrStamp(DWFSettingsFile inputFile, const char *outputFileName, int watermark)
{
    char *inputName = utf8(inputFile.filename), *sheet = utf8(inputFile.sheet);
    FILE *input = inputName ? fopen(inputName, "rb") : NULL, *output = NULL;
    long size = input && !fseek(input, 0, SEEK_END) ? ftell(input) : -1;
    unsigned char *zip = size >= 22 ? malloc(size) : NULL, *last = NULL, *record;
    unsigned long count = 0, i, at = 0, directory;
    Entry *entries = NULL;
    int result = -1;
    (void)watermark;
    if (zip && !fseek(input, 0, SEEK_SET) && fread(zip, 1, size, input) == (size_t)size)
        for (last = zip + size - 22; last > zip && get(last, 4) != 0x06054b50; last--)
            ;
    if (last && get(last, 4) == 0x06054b50 && get(last + 16, 4) < (unsigned long)size && sheet && outputFileName) {
        count = get(last + 10, 2);
        entries = calloc(count + 1, sizeof(Entry));
        output = entries ? fopen(outputFileName, "wb") : NULL;
    }
    /* Each entry as it was, but the manifest, which is stored anew with only the sheet's section. */
    for (i = 0, record = zip + get(last ? last + 16 : zip, 4); output && i < count; i++) {
        unsigned long nameLength = get(record + 28, 2);
        unsigned char *local = zip + get(record + 42, 4), *data = local + 30 + get(local + 26, 2) + get(local + 28, 2), *text = NULL;
        Entry *e = &entries[i];
        e->offset = at, e->method = get(record + 10, 2), e->crc = get(record + 16, 4), e->packed = get(record + 20, 4), e->plain = get(record + 24, 4);
        if (get(record, 4) != 0x02014b50 || data + e->packed > zip + size)
            break;
        if (nameLength == 12 && !memcmp(record + 46, "manifest.xml", 12) && (text = malloc(e->plain + 1)) != NULL) {
            z_stream stream;
            memset(&stream, 0, sizeof stream);
            if (e->method == 8 && inflateInit2(&stream, -MAX_WBITS) == Z_OK) {
                stream.next_in = data, stream.avail_in = e->packed, stream.next_out = text, stream.avail_out = e->plain;
                inflate(&stream, Z_FINISH);
                inflateEnd(&stream);
            } else
                memcpy(text, data, e->plain);
            e->plain = e->packed = keepSheet((char *)text, e->plain, sheet);
            e->crc = crc32(0, text, e->plain), e->method = 0, data = text;
        }
        put(output, 0x04034b50, 4), put(output, 20, 2), put(output, 0, 2), put(output, e->method, 2), put(output, get(record + 12, 4), 4);
        put(output, e->crc, 4), put(output, e->packed, 4), put(output, e->plain, 4), put(output, nameLength, 2), put(output, 0, 2);
        fwrite(record + 46, 1, nameLength, output), fwrite(data, 1, e->packed, output);
        at += 30 + nameLength + e->packed;
        free(text);
        record += 46 + nameLength + get(record + 30, 2) + get(record + 32, 2);
    }
    /* The central directory of what was written. */
    directory = at;
    if (output && i == count) {
        for (i = 0, record = zip + get(last + 16, 4); i < count; i++) {
            unsigned long nameLength = get(record + 28, 2);
            Entry *e = &entries[i];
            put(output, 0x02014b50, 4), put(output, 20, 2), put(output, 20, 2), put(output, 0, 2), put(output, e->method, 2), put(output, get(record + 12, 4), 4);
            put(output, e->crc, 4), put(output, e->packed, 4), put(output, e->plain, 4), put(output, nameLength, 2);
            put(output, 0, 2), put(output, 0, 2), put(output, 0, 2), put(output, 0, 2), put(output, 0, 4), put(output, e->offset, 4);
            fwrite(record + 46, 1, nameLength, output);
            at += 46 + nameLength;
            record += 46 + nameLength + get(record + 30, 2) + get(record + 32, 2);
        }
        put(output, 0x06054b50, 4), put(output, 0, 4), put(output, count, 2), put(output, count, 2), put(output, at - directory, 4), put(output, directory, 4), put(output, 0, 2);
        result = ferror(output) ? -1 : 0;
    }
    if (output && fclose(output) != 0)
        result = -1;
    if (input)
        fclose(input);
    free(entries), free(zip), free(inputName), free(sheet);
    return result;
}
