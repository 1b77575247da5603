/*
 * Stand-in for coredll.dll, the Windows CE system library that ObmeMex calls through P/Invoke
 * (ObmeMex.Helpers.NativeMethods, Beeper). Mono loads this library in its place through the dllmap in
 * ObmeMex.exe.config. It answers from this machine: the battery from /sys/class/power_supply, the device id
 * from /etc/machine-id; beeps are no-ops. Only the entry points the program calls are here.
 */
#include <dirent.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/utsname.h>

typedef uint8_t BYTE;
typedef uint32_t DWORD;
typedef int32_t BOOL;
typedef int32_t HRESULT;

#define TRUE 1
#define FALSE 0
#define S_OK 0
#define E_INVALIDARG ((HRESULT)0x80070057)
#define ERROR_NOT_SUPPORTED 50
#define ERROR_INSUFFICIENT_BUFFER 122
#define IOCTL_HAL_GET_DEVICEID ((0x101 << 16) | (21 << 2))

#define AC_LINE_OFFLINE 0
#define AC_LINE_ONLINE 1
#define AC_LINE_UNKNOWN 255
#define BATTERY_FLAG_HIGH 1
#define BATTERY_FLAG_LOW 2
#define BATTERY_FLAG_CRITICAL 4
#define BATTERY_FLAG_CHARGING 8
#define BATTERY_FLAG_NO_BATTERY 128
#define BATTERY_FLAG_UNKNOWN 255
#define BATTERY_PERCENTAGE_UNKNOWN 255
#define BATTERY_LIFE_UNKNOWN 0xFFFFFFFF

typedef struct {
    BYTE ACLineStatus;
    BYTE BatteryFlag;
    BYTE BatteryLifePercent;
    BYTE Reserved1;
    DWORD BatteryLifeTime;
    DWORD BatteryFullLifeTime;
    BYTE Reserved2;
    BYTE BackupBatteryFlag;
    BYTE BackupBatteryLifePercent;
    BYTE Reserved3;
    DWORD BackupBatteryLifeTime;
    DWORD BackupBatteryFullLifeTime;
} SYSTEM_POWER_STATUS_EX;

typedef struct {
    DWORD dwSize;
    DWORD dwPresetIDOffset;
    DWORD dwPresetIDSize;
    DWORD dwPlatformIDOffset;
    DWORD dwPlatformIDSize;
} DEVICE_ID;

/* Reads the first line of a file into buf (without the line end); returns its length or -1. */
static int read_line(const char *path, char *buf, size_t size)
{
    FILE *f = fopen(path, "r");
    if (!f) return -1;
    if (!fgets(buf, (int)size, f)) { fclose(f); return -1; }
    fclose(f);
    size_t n = strcspn(buf, "\r\n");
    buf[n] = 0;
    return (int)n;
}

/* The 16 bytes of this machine's id (/etc/machine-id); the host name when there is none. */
static int machine_id(BYTE *id, int size)
{
    char hex[64];
    int n = read_line("/etc/machine-id", hex, sizeof hex);
    if (n < 32) n = read_line("/var/lib/dbus/machine-id", hex, sizeof hex);
    if (n >= 32) {
        int i;
        for (i = 0; i < 16 && i < size; i++) {
            unsigned v;
            if (sscanf(hex + 2 * i, "%2x", &v) != 1) break;
            id[i] = (BYTE)v;
        }
        if (i == 16) return 16;
    }
    struct utsname u;
    memset(id, 0, (size_t)size);
    if (uname(&u) == 0) {
        size_t len = strlen(u.nodename);
        memcpy(id, u.nodename, len < (size_t)size ? len : (size_t)size);
    }
    return size < 16 ? size : 16;
}

/* ---- SHA-1 (FIPS 180-1), for GetDeviceUniqueID ---- */
typedef struct { uint32_t h[5]; uint64_t len; BYTE buf[64]; size_t used; } sha1_ctx;

#define ROL(x, n) (((x) << (n)) | ((x) >> (32 - (n))))

static void sha1_block(sha1_ctx *c, const BYTE *p)
{
    uint32_t w[80], a = c->h[0], b = c->h[1], d = c->h[3], e = c->h[4], cc = c->h[2], t;
    int i;
    for (i = 0; i < 16; i++) w[i] = (uint32_t)p[4 * i] << 24 | (uint32_t)p[4 * i + 1] << 16 | (uint32_t)p[4 * i + 2] << 8 | p[4 * i + 3];
    for (; i < 80; i++) w[i] = ROL(w[i - 3] ^ w[i - 8] ^ w[i - 14] ^ w[i - 16], 1);
    for (i = 0; i < 80; i++) {
        uint32_t f, k;
        if (i < 20) { f = (b & cc) | (~b & d); k = 0x5A827999; }
        else if (i < 40) { f = b ^ cc ^ d; k = 0x6ED9EBA1; }
        else if (i < 60) { f = (b & cc) | (b & d) | (cc & d); k = 0x8F1BBCDC; }
        else { f = b ^ cc ^ d; k = 0xCA62C1D6; }
        t = ROL(a, 5) + f + e + k + w[i];
        e = d; d = cc; cc = ROL(b, 30); b = a; a = t;
    }
    c->h[0] += a; c->h[1] += b; c->h[2] += cc; c->h[3] += d; c->h[4] += e;
}

static void sha1_init(sha1_ctx *c)
{
    static const uint32_t init[5] = { 0x67452301, 0xEFCDAB89, 0x98BADCFE, 0x10325476, 0xC3D2E1F0 };
    memcpy(c->h, init, sizeof init);
    c->len = 0;
    c->used = 0;
}

static void sha1_update(sha1_ctx *c, const BYTE *p, size_t n)
{
    c->len += n;
    while (n--) {
        c->buf[c->used++] = *p++;
        if (c->used == 64) { sha1_block(c, c->buf); c->used = 0; }
    }
}

static void sha1_final(sha1_ctx *c, BYTE out[20])
{
    uint64_t bits = c->len * 8;
    BYTE pad = 0x80, zero = 0, len[8];
    int i;
    sha1_update(c, &pad, 1);
    while (c->used != 56) sha1_update(c, &zero, 1);
    for (i = 0; i < 8; i++) len[i] = (BYTE)(bits >> (56 - 8 * i));
    sha1_update(c, len, 8);
    for (i = 0; i < 20; i++) out[i] = (BYTE)(c->h[i / 4] >> (24 - 8 * (i % 4)));
}

/*
 * GetDeviceUniqueID: as on Windows Mobile, a 20-byte SHA-1 hash of the device id and the application's data,
 * so that every application gets its own stable id of the device.
 */
HRESULT GetDeviceUniqueID(const BYTE *pbApplicationData, DWORD cbApplictionData, DWORD dwDeviceIDVersion,
                          BYTE *pbDeviceIDOutput, DWORD *pcbDeviceIDOutput)
{
    BYTE id[16], hash[20];
    sha1_ctx c;
    if (!pbApplicationData || !pcbDeviceIDOutput || dwDeviceIDVersion != 1) return E_INVALIDARG;
    if (!pbDeviceIDOutput) { *pcbDeviceIDOutput = 20; return S_OK; }
    int n = machine_id(id, sizeof id);
    sha1_init(&c);
    sha1_update(&c, id, (size_t)n);
    sha1_update(&c, pbApplicationData, cbApplictionData);
    sha1_final(&c, hash);
    if (*pcbDeviceIDOutput > 20) *pcbDeviceIDOutput = 20;
    memcpy(pbDeviceIDOutput, hash, *pcbDeviceIDOutput);
    return S_OK;
}

/*
 * KernelIoControl: only IOCTL_HAL_GET_DEVICEID, which fills a DEVICE_ID with a preset id (the machine type) and a
 * platform id (this machine's id). A buffer too small gets the size needed in dwSize and ERROR_INSUFFICIENT_BUFFER.
 */
BOOL KernelIoControl(DWORD dwIoControlCode, void *lpInBuf, DWORD nInBufSize, void *lpOutBuf, DWORD nOutBufSize,
                     DWORD *lpBytesReturned)
{
    (void)lpInBuf; (void)nInBufSize;
    if (dwIoControlCode != IOCTL_HAL_GET_DEVICEID) { errno = ERROR_NOT_SUPPORTED; return FALSE; }

    struct utsname u;
    char preset[sizeof u.machine];
    BYTE platform[16];
    if (uname(&u) != 0) strcpy(u.machine, "unknown");
    strcpy(preset, u.machine);
    DWORD presetSize = (DWORD)strlen(preset);
    DWORD platformSize = (DWORD)machine_id(platform, sizeof platform);
    DWORD size = (DWORD)sizeof(DEVICE_ID) + presetSize + platformSize;

    if (!lpOutBuf || nOutBufSize < sizeof(DWORD)) { errno = ERROR_INSUFFICIENT_BUFFER; return FALSE; }
    if (nOutBufSize < size) {
        memcpy(lpOutBuf, &size, sizeof size);
        errno = ERROR_INSUFFICIENT_BUFFER;
        return FALSE;
    }
    DEVICE_ID d = { size, sizeof(DEVICE_ID), presetSize, (DWORD)sizeof(DEVICE_ID) + presetSize, platformSize };
    memcpy(lpOutBuf, &d, sizeof d);
    memcpy((BYTE *)lpOutBuf + d.dwPresetIDOffset, preset, presetSize);
    memcpy((BYTE *)lpOutBuf + d.dwPlatformIDOffset, platform, platformSize);
    if (lpBytesReturned) *lpBytesReturned = size;
    return TRUE;
}

/* GetSystemPowerStatusEx: the first battery and the mains supply that /sys/class/power_supply reports. */
DWORD GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX *s, BOOL fUpdate)
{
    const char *root = "/sys/class/power_supply";
    char path[512], line[64];
    int battery = 0, mains = -1, percent = -1, charging = 0;
    struct dirent *e;
    DIR *dir;
    (void)fUpdate;
    if (!s) return FALSE;

    if ((dir = opendir(root)) != NULL) {
        while ((e = readdir(dir)) != NULL) {
            if (e->d_name[0] == '.') continue;
            snprintf(path, sizeof path, "%s/%s/type", root, e->d_name);
            if (read_line(path, line, sizeof line) < 0) continue;
            if (strcmp(line, "Battery") == 0 && !battery) {
                snprintf(path, sizeof path, "%s/%s/present", root, e->d_name);
                if (read_line(path, line, sizeof line) >= 0 && strcmp(line, "0") == 0) continue;
                battery = 1;
                snprintf(path, sizeof path, "%s/%s/capacity", root, e->d_name);
                if (read_line(path, line, sizeof line) > 0) percent = (int)strtol(line, NULL, 10);
                snprintf(path, sizeof path, "%s/%s/status", root, e->d_name);
                if (read_line(path, line, sizeof line) > 0) charging = strcmp(line, "Charging") == 0;
            } else if (strcmp(line, "Mains") == 0 || strcmp(line, "USB") == 0) {
                snprintf(path, sizeof path, "%s/%s/online", root, e->d_name);
                if (read_line(path, line, sizeof line) > 0 && mains != 1) mains = strcmp(line, "1") == 0;
            }
        }
        closedir(dir);
    }

    memset(s, 0, sizeof *s);
    s->BatteryLifeTime = s->BatteryFullLifeTime = BATTERY_LIFE_UNKNOWN;
    s->BackupBatteryFlag = BATTERY_FLAG_UNKNOWN;
    s->BackupBatteryLifePercent = BATTERY_PERCENTAGE_UNKNOWN;
    s->BackupBatteryLifeTime = s->BackupBatteryFullLifeTime = BATTERY_LIFE_UNKNOWN;
    if (!battery) {
        /* A machine without a battery runs on mains. */
        s->ACLineStatus = mains == 0 ? AC_LINE_OFFLINE : AC_LINE_ONLINE;
        s->BatteryFlag = BATTERY_FLAG_NO_BATTERY;
        s->BatteryLifePercent = BATTERY_PERCENTAGE_UNKNOWN;
        return TRUE;
    }
    s->ACLineStatus = mains < 0 ? (charging ? AC_LINE_ONLINE : AC_LINE_UNKNOWN) : (BYTE)mains;
    if (percent < 0 || percent > 100) {
        s->BatteryFlag = BATTERY_FLAG_UNKNOWN;
        s->BatteryLifePercent = BATTERY_PERCENTAGE_UNKNOWN;
    } else {
        s->BatteryLifePercent = (BYTE)percent;
        s->BatteryFlag = percent > 66 ? BATTERY_FLAG_HIGH : percent < 5 ? BATTERY_FLAG_CRITICAL
                       : percent < 33 ? BATTERY_FLAG_LOW : 0;
        if (charging) s->BatteryFlag |= BATTERY_FLAG_CHARGING;
    }
    return TRUE;
}

/* MessageBeep: this machine makes no sound for the program; the beep is a no-op. */
BOOL MessageBeep(DWORD uType)
{
    (void)uType;
    return TRUE;
}
