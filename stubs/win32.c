/*
 * Replacement for the Windows DLL functions that _900_VB6Modules P/Invokes,
 * for Mono on Linux (mapped in by _900VB6LIKEMODULES.dll.config):
 *   kernel32.dll  LCMapStringW               (strConv: width, case and kana)
 *   kernel32.dll  GetPrivateProfileString    (getiniFile)
 *   kernel32.dll  WritePrivateProfileString  (putiniFile)
 *   shell32.dll   SHFormatDrive              (FDFormat)
 * SHFormatDrive is a plain stand-in for the floppy drive: no disk is touched.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LCMAP_LOWERCASE 0x00000100
#define LCMAP_UPPERCASE 0x00000200
#define LCMAP_HIRAGANA  0x00100000
#define LCMAP_KATAKANA  0x00200000
#define LCMAP_HALFWIDTH 0x00400000
#define LCMAP_FULLWIDTH 0x00800000

/* U+FF61..U+FF9F の全角 */
static const uint16_t kanaWide[] = {
    0x3002, 0x300C, 0x300D, 0x3001, 0x30FB, 0x30F2, 0x30A1, 0x30A3, 0x30A5, 0x30A7,
    0x30A9, 0x30E3, 0x30E5, 0x30E7, 0x30C3, 0x30FC, 0x30A2, 0x30A4, 0x30A6, 0x30A8,
    0x30AA, 0x30AB, 0x30AD, 0x30AF, 0x30B1, 0x30B3, 0x30B5, 0x30B7, 0x30B9, 0x30BB,
    0x30BD, 0x30BF, 0x30C1, 0x30C4, 0x30C6, 0x30C8, 0x30CA, 0x30CB, 0x30CC, 0x30CD,
    0x30CE, 0x30CF, 0x30D2, 0x30D5, 0x30D8, 0x30DB, 0x30DE, 0x30DF, 0x30E0, 0x30E1,
    0x30E2, 0x30E4, 0x30E6, 0x30E8, 0x30E9, 0x30EA, 0x30EB, 0x30EC, 0x30ED, 0x30EF,
    0x30F3, 0x309B, 0x309C
};
#define KANA_COUNT (sizeof(kanaWide) / sizeof(kanaWide[0]))

/* 半角ｶ～ﾄ、ﾊ～ﾎ は濁点、ﾊ～ﾎ は半濁点を取る */
static int voiced(uint16_t h) { return (h >= 0xFF76 && h <= 0xFF84) || (h >= 0xFF8A && h <= 0xFF8E); }
static int semiVoiced(uint16_t h) { return h >= 0xFF8A && h <= 0xFF8E; }

static uint16_t narrowKana(uint16_t w)
{
    for (unsigned i = 0; i < KANA_COUNT; i++)
        if (kanaWide[i] == w)
            return (uint16_t)(0xFF61 + i);
    return 0;
}

static void put(uint16_t *dest, int cchDest, int *n, uint16_t c)
{
    if (cchDest > 0 && *n < cchDest)
        dest[*n] = c;
    (*n)++;
}

int LCMapStringW(int locale, uint32_t flags, const uint16_t *src, int cchSrc, uint16_t *dest, int cchDest)
{
    int n = 0;
    (void)locale;
    if (cchSrc < 0)
        for (cchSrc = 0; src[cchSrc] != 0; cchSrc++);
    for (int i = 0; i < cchSrc; i++) {
        uint16_t c = src[i];
        if (flags & LCMAP_HALFWIDTH) {
            uint16_t h;
            if (c >= 0xFF01 && c <= 0xFF5E)
                c = (uint16_t)(c - 0xFEE0);
            else if (c == 0x3000)
                c = 0x20;
            else if ((h = narrowKana(c)) != 0)
                c = h;
            else if (c == 0x30F4) {
                put(dest, cchDest, &n, 0xFF73);
                c = 0xFF9E;
            } else if ((h = narrowKana((uint16_t)(c - 1))) != 0 && voiced(h)) {
                put(dest, cchDest, &n, h);
                c = 0xFF9E;
            } else if ((h = narrowKana((uint16_t)(c - 2))) != 0 && semiVoiced(h)) {
                put(dest, cchDest, &n, h);
                c = 0xFF9F;
            }
        }
        if (flags & LCMAP_FULLWIDTH) {
            uint16_t next = (i + 1 < cchSrc) ? src[i + 1] : 0;
            if (c >= 0x21 && c <= 0x7E)
                c = (uint16_t)(c + 0xFEE0);
            else if (c == 0x20)
                c = 0x3000;
            else if (c >= 0xFF61 && c <= 0xFF9F) {
                uint16_t w = kanaWide[c - 0xFF61];
                if (next == 0xFF9E && c == 0xFF73) {
                    w = 0x30F4;
                    i++;
                } else if (next == 0xFF9E && voiced(c)) {
                    w = (uint16_t)(w + 1);
                    i++;
                } else if (next == 0xFF9F && semiVoiced(c)) {
                    w = (uint16_t)(w + 2);
                    i++;
                }
                c = w;
            }
        }
        if ((flags & LCMAP_UPPERCASE) && ((c >= 'a' && c <= 'z') || (c >= 0xFF41 && c <= 0xFF5A)))
            c = (uint16_t)(c - 0x20);
        if ((flags & LCMAP_LOWERCASE) && ((c >= 'A' && c <= 'Z') || (c >= 0xFF21 && c <= 0xFF3A)))
            c = (uint16_t)(c + 0x20);
        if ((flags & LCMAP_KATAKANA) && ((c >= 0x3041 && c <= 0x3096) || c == 0x309D || c == 0x309E))
            c = (uint16_t)(c + 0x60);
        if ((flags & LCMAP_HIRAGANA) && ((c >= 0x30A1 && c <= 0x30F6) || c == 0x30FD || c == 0x30FE))
            c = (uint16_t)(c - 0x60);
        put(dest, cchDest, &n, c);
    }
    return (cchDest > 0 && n > cchDest) ? cchDest : n;
}

/* 前後の空白を除いた [p, *end) を返す */
static const char *trim(const char *p, const char **end)
{
    while (p < *end && (*p == ' ' || *p == '\t'))
        p++;
    while (*end > p && ((*end)[-1] == ' ' || (*end)[-1] == '\t' || (*end)[-1] == '\r' || (*end)[-1] == '\n'))
        (*end)--;
    return p;
}

static int same(const char *p, const char *end, const char *name)
{
    size_t len = strlen(name);
    return (size_t)(end - p) == len && strncasecmp(p, name, len) == 0;
}

static char *readAll(const char *file)
{
    FILE *f = fopen(file, "rb");
    if (f == NULL)
        return NULL;
    fseek(f, 0, SEEK_END);
    long len = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = calloc((size_t)len + 1, 1);
    if (text != NULL && fread(text, 1, (size_t)len, f) != (size_t)len)
        text[0] = 0;
    fclose(f);
    return text;
}

/*
 * 一行ずつ: 節の見出しなら name に節名、key=value なら key と value。
 * 返り値は次の行の先頭。
 */
enum { LINE_OTHER, LINE_SECTION, LINE_KEY };
static const char *nextLine(const char *line, int *kind, const char **a, const char **aEnd, const char **b, const char **bEnd)
{
    const char *eol = strchr(line, '\n');
    const char *end = eol ? eol + 1 : line + strlen(line);
    const char *e = end;
    const char *p = trim(line, &e);
    const char *eq = memchr(p, '=', (size_t)(e - p));
    *kind = LINE_OTHER;
    if (p < e && *p == '[' && e[-1] == ']') {
        *kind = LINE_SECTION;
        *a = p + 1;
        *aEnd = e - 1;
    } else if (eq != NULL) {
        *kind = LINE_KEY;
        *aEnd = eq;
        *a = trim(p, aEnd);
        *bEnd = e;
        *b = trim(eq + 1, bEnd);
    }
    return end;
}

uint32_t GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, uint32_t size, const char *file)
{
    const char *value = def ? def : "";
    size_t len = strlen(value);
    char *text = readAll(file);
    if (text != NULL) {
        int in = 0, kind;
        const char *a, *aEnd, *b, *bEnd;
        for (const char *line = text; *line; ) {
            line = nextLine(line, &kind, &a, &aEnd, &b, &bEnd);
            if (kind == LINE_SECTION)
                in = same(a, aEnd, section);
            else if (kind == LINE_KEY && in && same(a, aEnd, key)) {
                value = b;
                len = (size_t)(bEnd - b);
                break;
            }
        }
    }
    if (size == 0)
        len = 0;
    else if (len > size - 1)
        len = size - 1;
    if (size > 0) {
        memcpy(buf, value, len);
        buf[len] = 0;
    }
    free(text);
    return (uint32_t)len;
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char *text = readAll(file);
    char *out = NULL;
    size_t outLen = 0;
    FILE *o = open_memstream(&out, &outLen);
    int in = 0, written = 0, kind;
    const char *a, *aEnd, *b, *bEnd;
    for (const char *line = text ? text : ""; *line; ) {
        const char *start = line;
        line = nextLine(line, &kind, &a, &aEnd, &b, &bEnd);
        if (kind == LINE_SECTION) {
            if (in && !written) {
                fprintf(o, "%s=%s\r\n", key, value);
                written = 1;
            }
            in = same(a, aEnd, section);
        } else if (kind == LINE_KEY && in && !written && same(a, aEnd, key)) {
            fprintf(o, "%s=%s\r\n", key, value);
            written = 1;
            continue;
        }
        fwrite(start, 1, (size_t)(line - start), o);
        if (line[-1] != '\n')
            fputs("\r\n", o);
    }
    if (!written) {
        if (!in)
            fprintf(o, "[%s]\r\n", section);
        fprintf(o, "%s=%s\r\n", key, value);
    }
    fclose(o);
    free(text);
    FILE *f = fopen(file, "wb");
    int ok = f != NULL && fwrite(out, 1, outLen, f) == outLen;
    if (f != NULL)
        ok = (fclose(f) == 0) && ok;
    free(out);
    return ok;
}

/* フロッピードライブの代わり: A:～Z: なら成功と答え、他は SHFMT_ERROR */
uint32_t SHFormatDrive(void *hwnd, uint32_t drive, uint32_t fmtID, uint32_t options)
{
    (void)hwnd;
    (void)options;
    return drive <= 25 ? fmtID : 0xFFFFFFFFu;
}
