/* 替身：医保电子凭证设备 SDK（libECDevice.so）。
 * ReadECToken 读出设备上的电子凭证：本库旁 StandInData.json 中 "device" 对象的 JSON 文本。
 * type 为 "1"（扫码）或 "3"（刷脸）；成功返回 0，失败返回非 0 并在 out 中写原因。 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

int ReadECToken(const char *type, const char *businessType, char *out, int size)
{
    Dl_info info;
    char path[4096], *slash, *data, *p;
    long len;
    int depth = 0, quoted = 0;
    FILE *f;
    (void)businessType;
    if (strcmp(type, "1") != 0 && strcmp(type, "3") != 0) {
        snprintf(out, size, "不支持的读取方式：%s", type);
        return -1;
    }
    dladdr((void *)ReadECToken, &info);
    snprintf(path, sizeof(path), "%s", info.dli_fname);
    slash = strrchr(path, '/');
    snprintf(slash ? slash + 1 : path, sizeof(path) - (slash ? (size_t)(slash + 1 - path) : 0), "StandInData.json");
    if (!(f = fopen(path, "rb"))) {
        snprintf(out, size, "设备未就绪：%s", path);
        return -2;
    }
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    data = calloc(1, (size_t)len + 1);
    fread(data, 1, (size_t)len, f);
    fclose(f);
    p = strstr(data, "\"device\"");
    p = p ? strchr(p, '{') : NULL;
    if (!p) {
        free(data);
        snprintf(out, size, "设备上没有电子凭证");
        return -3;
    }
    /* 取出配对的花括号之间的对象 */
    for (len = 0; p[len]; len++) {
        if (p[len] == '"' && (len == 0 || p[len - 1] != '\\')) quoted = !quoted;
        if (!quoted && p[len] == '{') depth++;
        if (!quoted && p[len] == '}' && --depth == 0) break;
    }
    snprintf(out, size, "%.*s", (int)len + 1, p);
    free(data);
    return 0;
}
