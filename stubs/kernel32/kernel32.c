/* 替身：Windows kernel32 的 INI 读写函数，供 Linux 上的 Mono 使用（libkernel32.so）。
 * 只有 Ini.IniFile 调用的 GetPrivateProfileString、WritePrivateProfileString；
 * 读写真实的 INI 文件，路径中的 '\' 与 Windows 一样当作目录分隔符。 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static void unix_path(const char *in, char *out, size_t n)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < n; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* 行是 "[section]" 时返回 1，并把节名放进 name */
static int section_of(const char *line, char *name, size_t n)
{
    char buf[1024], *s, *e;
    strncpy(buf, line, sizeof(buf) - 1);
    buf[sizeof(buf) - 1] = 0;
    s = trim(buf);
    if (*s != '[' || !(e = strchr(s, ']'))) return 0;
    *e = 0;
    strncpy(name, trim(s + 1), n - 1);
    name[n - 1] = 0;
    return 1;
}

/* 行是 "key=value" 且键相同时返回值的起点 */
static char *value_of(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    char k[1024];
    size_t len;
    if (!eq || *trim(line) == ';') return NULL;
    len = (size_t)(eq - line) < sizeof(k) - 1 ? (size_t)(eq - line) : sizeof(k) - 1;
    memcpy(k, line, len);
    k[len] = 0;
    if (strcasecmp(trim(k), key) != 0) return NULL;
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char path[4096], line[4096], name[1024];
    int in = 0;
    FILE *f;
    const char *v = def ? def : "";
    if (size <= 0) return 0;
    unix_path(file, path, sizeof(path));
    f = fopen(path, "r");
    while (f && fgets(line, sizeof(line), f)) {
        char *val;
        if (section_of(line, name, sizeof(name))) { in = strcasecmp(name, section) == 0; continue; }
        if (in && (val = value_of(line, key))) { v = val; break; }
    }
    strncpy(ret, v, (size_t)size - 1);
    ret[size - 1] = 0;
    if (f) fclose(f);
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char path[4096], line[4096], name[1024];
    char *out = NULL;
    size_t len = 0, cap = 0, end = (size_t)-1;
    int in = 0, done = 0;
    FILE *f;
    unix_path(file, path, sizeof(path));
    f = fopen(path, "r");
    /* 读出全部行，遇到同节同键时换成新值，记下该节最后一行之后的位置 */
    while (f && fgets(line, sizeof(line), f)) {
        char copy[4096];
        const char *piece = line;
        size_t n;
        strcpy(copy, line);
        if (section_of(line, name, sizeof(name))) {
            if (in && !done) end = len;
            in = strcasecmp(name, section) == 0;
        } else if (in && !done && value_of(copy, key)) {
            snprintf(copy, sizeof(copy), "%s=%s\n", key, val ? val : "");
            piece = copy;
            done = 1;
        }
        n = strlen(piece);
        if (len + n + 1 > cap) { cap = (len + n + 1) * 2; out = realloc(out, cap); }
        memcpy(out + len, piece, n);
        len += n;
    }
    if (f) fclose(f);
    if (in && !done && end == (size_t)-1) end = len;
    f = fopen(path, "w");
    if (!f) { free(out); return 0; }
    if (done) {
        fwrite(out, 1, len, f);
    } else if (end != (size_t)-1) {
        fwrite(out, 1, end, f);
        if (end && out[end - 1] != '\n') fputc('\n', f);
        fprintf(f, "%s=%s\n", key, val ? val : "");
        fwrite(out + end, 1, len - end, f);
    } else {
        if (len) fwrite(out, 1, len, f);
        if (len && out[len - 1] != '\n') fputc('\n', f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, val ? val : "");
    }
    fclose(f);
    free(out);
    return 1;
}
