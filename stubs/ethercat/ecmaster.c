/*
 * STAND-IN for the EtherCAT master library (libEcMaster) and the servo drives behind it.
 * No bus, no network card: the slaves are described by a text file (network.txt beside this
 * library, or the file named by the environment variable ECMASTER_NETWORK), read at ec_init when
 * its path differs from the one loaded. Each slave keeps 16-bit registers in memory per axis:
 * a read answers what was preset or written (unset registers read 0), a write stores, an EEPROM
 * write stores a word. A station that is not in the file does not answer (wkc 0).
 * 0x1F09 answers the register whose address was last written to 0x2E04.
 * Sampling: 0x1F15 answers 1 (done), 0x1F16 the byte count of P8-18 (0x0812) records of the
 * channels set in P8-00..P8-15 (0x0800..0x080F), 0x4000 onward those records.
 *
 * File format: '#' starts a comment;
 *   slave <vendor id>                       starts the next station (1, 2, ...)
 *   reg <axis> <address> <value> [value...] presets consecutive registers of that station
 * Numbers are decimal or 0x hex.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAXSLAVE 8
#define MAXAXIS 2
#define EC_MAXWORDS 100
#define SAMPLE_BASE 0x4000

typedef struct ec_adapter
{
    char name[128];
    char desc[128];
    struct ec_adapter *next;
} ec_adaptert;

static int slave_count;
static unsigned int vendor[MAXSLAVE + 1];
static short regs[MAXSLAVE + 1][MAXAXIS][65536];
static unsigned short eeprom[MAXSLAVE + 1][65536];
static char loaded_path[4096];

static void network_path(char *path, size_t size)
{
    const char *env = getenv("ECMASTER_NETWORK");
    Dl_info info;
    if (env && *env)
    {
        snprintf(path, size, "%s", env);
        return;
    }
    if (dladdr((void *)network_path, &info) && info.dli_fname)
    {
        const char *slash = strrchr(info.dli_fname, '/');
        int dirlen = slash ? (int)(slash - info.dli_fname) : 1;
        snprintf(path, size, "%.*s/network.txt", dirlen, slash ? info.dli_fname : ".");
        return;
    }
    snprintf(path, size, "network.txt");
}

static int load_network(const char *path)
{
    char line[4096];
    FILE *f = fopen(path, "r");
    if (!f)
        return 0;
    slave_count = 0;
    memset(vendor, 0, sizeof(vendor));
    memset(regs, 0, sizeof(regs));
    memset(eeprom, 0, sizeof(eeprom));
    while (fgets(line, sizeof(line), f))
    {
        char *p = strchr(line, '#'), *tok, *save;
        if (p)
            *p = 0;
        tok = strtok_r(line, " \t\r\n", &save);
        if (!tok)
            continue;
        if (strcmp(tok, "slave") == 0 && slave_count < MAXSLAVE)
        {
            tok = strtok_r(NULL, " \t\r\n", &save);
            vendor[++slave_count] = tok ? (unsigned int)strtoul(tok, NULL, 0) : 0;
        }
        else if (strcmp(tok, "reg") == 0 && slave_count > 0)
        {
            char *a = strtok_r(NULL, " \t\r\n", &save), *r = strtok_r(NULL, " \t\r\n", &save);
            long axis = a ? strtol(a, NULL, 0) : -1;
            unsigned long addr = r ? strtoul(r, NULL, 0) : 0;
            if (axis < 0 || axis >= MAXAXIS)
                continue;
            while ((tok = strtok_r(NULL, " \t\r\n", &save)) && addr < 65536)
                regs[slave_count][axis][addr++] = (short)strtol(tok, NULL, 0);
        }
    }
    fclose(f);
    snprintf(loaded_path, sizeof(loaded_path), "%s", path);
    return 1;
}

static int answers(unsigned short slave, unsigned char axis)
{
    return slave >= 1 && slave <= slave_count && axis < MAXAXIS;
}

/* Byte length of a sampling channel by the top nibble of its code: DOUBLE, INT64, UINT64 take 8. */
static int channel_length(unsigned short code)
{
    int type = code >> 12;
    return (type == 3 || type == 4 || type == 5) ? 8 : 4;
}

static int record_length(short *r)
{
    int i, len = 0;
    for (i = 0; i < 16; i++)
        if (r[0x0800 + i] != 0)
            len += channel_length((unsigned short)r[0x0800 + i]);
    return len;
}

static int sample_bytes(short *r)
{
    long n = (long)(unsigned short)r[0x0812] * record_length(r);
    return n > 65534 ? 65534 : (int)n;
}

/* One sample value: a triangle wave between -1 and 1 per record k, shifted per slot. */
static void encode_sample(unsigned char *out, unsigned short code, int k, int slot)
{
    double v = (((k + 25 * slot) % 200) - 100) / 100.0;
    int type = code >> 12;
    union { float f; int i; unsigned int u; double d; long long l; unsigned long long ul; } x;
    memset(&x, 0, sizeof(x));
    switch (type)
    {
    case 1: x.i = (int)(v * 1000); break;
    case 2: x.u = (unsigned int)((v + 1) * 1000); break;
    case 3: x.d = v; break;
    case 4: x.l = (long long)(v * 1000); break;
    case 5: x.ul = (unsigned long long)((v + 1) * 1000); break;
    case 6: x.i = (int)(v * 65536.0); break;
    case 7: x.i = (int)(v * 16777216.0); break;
    case 8: x.i = (int)(v * 0.999 * 2147483648.0); break;
    default: x.f = (float)v; break;
    }
    memcpy(out, &x, channel_length(code)); /* little-endian: low word first */
}

/* Records are whole multiples of 4 bytes, so both bytes of a word lie in one record. */
static short sample_word(short *r, int word)
{
    unsigned char rec[16 * 8];
    int len = record_length(r), pos = 0, slot = 0, j, off = word * 2;
    if (len == 0 || off >= sample_bytes(r))
        return 0;
    for (j = 0; j < 16; j++)
    {
        unsigned short code = (unsigned short)r[0x0800 + j];
        if (code == 0)
            continue;
        encode_sample(rec + pos, code, off / len, slot++);
        pos += channel_length(code);
    }
    return (short)(rec[off % len] | (rec[off % len + 1] << 8));
}

static short read_register(unsigned short slave, unsigned char axis, unsigned int address)
{
    short *r = regs[slave][axis];
    if (address == 0x1F09) /* indirect read of the register whose address was written to 0x2E04 */
        return r[(unsigned short)r[0x2E04]];
    if (address == 0x1F15)
        return 1;
    if (address == 0x1F16)
        return (short)sample_bytes(r);
    if (address >= SAMPLE_BASE)
        return sample_word(r, (int)(address - SAMPLE_BASE));
    return r[address];
}

void *ec_find_adapters(void)
{
    ec_adaptert *a = calloc(1, sizeof(ec_adaptert));
    strcpy(a->name, "stand-in");
    strcpy(a->desc, "EtherCAT master stand-in");
    return a;
}

int ec_init(const char *ifname)
{
    char path[4096];
    (void)ifname;
    network_path(path, sizeof(path));
    if (strcmp(path, loaded_path) == 0)
        return 1;
    return load_network(path);
}

int ec_config_init(unsigned char usetable)
{
    (void)usetable;
    return slave_count;
}

unsigned int EctGetSlaveVendID(unsigned short slave)
{
    return answers(slave, 0) ? vendor[slave] : 0;
}

void ec_close(void)
{
}

int ec_writeeeprom(unsigned short slave, unsigned short eeproma, unsigned short data, int timeout)
{
    (void)timeout;
    if (!answers(slave, 0))
        return 0;
    eeprom[slave][eeproma] = data;
    return 1;
}

unsigned int ec_readeeprom(unsigned short slave, unsigned short eeproma, int timeout)
{
    (void)timeout;
    return answers(slave, 0) ? eeprom[slave][eeproma] : 0;
}

int EctReadRegisters(unsigned short slave, unsigned char axis, unsigned short address, unsigned short count,
                     short *values, int timeout)
{
    int i;
    (void)timeout;
    if (count > EC_MAXWORDS)
        return -1;
    if (!answers(slave, axis))
        return 0;
    for (i = 0; i < count; i++)
        values[i] = read_register(slave, axis, (unsigned int)address + i);
    return 1;
}

int EctWriteRegister(unsigned short slave, unsigned char axis, unsigned short address, short value, int timeout)
{
    (void)timeout;
    if (!answers(slave, axis))
        return 0;
    regs[slave][axis][address] = value;
    return 1;
}
