/*
 * Stand-in for AtJniIsp.dll, the native library of Atmel's FLIP programmer, so the program runs
 * without a remote control. Built as libAtJniIsp.so; Mono loads it for [DllImport("AtJniIsp.dll")].
 *
 * The remote's memories live in the image file named by the environment variable MR_STUB_IMAGE:
 * flash (512 KiB) followed by the user page (512 bytes). Erased memory reads 0xFF, and so does
 * every byte a shorter file does not hold. An empty file is a remote as delivered: its properties
 * in the user page (version 3, the stand-in's own IDs and serial, firmware 1.22, no name, display
 * TM024HDH29) and device tables holding no devices; the rest of the flash is erased. MR_STUB_IMAGE
 * unset or naming no file means no remote is attached.
 *
 * Only the entry points IspBridge's wrappers call. Every int function returns 0 on success, else
 * the error code that ispGetLastError also returns. Returned strings are allocated with malloc
 * (the marshaller frees them). Backslashes in the paths received become '/'.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FLASH_SIZE    0x80000u
#define USERPAGE_SIZE 0x200u
#define IMAGE_SIZE    (FLASH_SIZE + USERPAGE_SIZE)

/* memory numbers passed to ispSelectMemory: the order of IspBridge.FlipMemoryArea */
#define MEMORY_FLASH    0
#define MEMORY_USERPAGE 1

enum
{
    ERR_NONE = 0,
    ERR_NO_DEVICE,
    ERR_MEMORY,
    ERR_ADDRESS,
    ERR_DATA,
    ERR_FILE
};

static const char *errorTexts[] =
{
    "No error.",
    "No device attached.",
    "Unknown memory.",
    "Address range outside the selected memory.",
    "Buffer data is not a hex string covering the range.",
    "File could not be written."
};

static int lastError = ERR_NONE;
static int memory = MEMORY_FLASH;
static unsigned char buffer[FLASH_SIZE];
static unsigned char image[IMAGE_SIZE];
static uint32_t bufferLo = 0, bufferHi = 0;
static int bufferFilled = 0;

static int fail(int error)
{
    lastError = error;
    return error;
}

static int ok(void)
{
    lastError = ERR_NONE;
    return ERR_NONE;
}

static uint32_t memorySize(void)
{
    return memory == MEMORY_USERPAGE ? USERPAGE_SIZE : FLASH_SIZE;
}

static uint32_t memoryOffset(void)
{
    return memory == MEMORY_USERPAGE ? FLASH_SIZE : 0;
}

/* The delivered remote's properties, in the user page layout the program reads (big-endian). */
static const unsigned char deliveredProperties[] =
{
    0x00, 0x03,             /* user page version */
    0x5A, 0x17,             /* manufacturer ID */
    0x00, 0x01,             /* product ID */
    0x00, 0x00, 0x00, 0x01, /* serial number */
    1, 22,                  /* firmware 1.22 */
    0x00, 0x00,             /* capabilities */
    0x00                    /* time in cradle off; the name and the area's rest follow as zeros */
};
#define PROPERTIES_AREA    0x2Bu    /* user page bytes the program reads as properties */
#define DISPLAY_INFO       0x1AFu   /* user page byte with the display code */
#define DISPLAY_TM024HDH29 2
#define DEVICE_CONFIG      0x7FA00u /* flash: device config version, zone count, device count, ... */
#define DEVICE_CONFIG_SIZE 1015u

/* Reads the whole image; bytes missing from the file stay 0xFF, and an empty file gives the
 * remote as delivered. 0 if no remote is attached. */
static int loadImage(void)
{
    const char *name = getenv("MR_STUB_IMAGE");
    FILE *f;
    unsigned char *userPage = image + FLASH_SIZE;

    if (name == NULL || (f = fopen(name, "rb")) == NULL)
        return 0;
    memset(image, 0xFF, IMAGE_SIZE);
    if (fread(image, 1, IMAGE_SIZE, f) == 0)
    {
        memset(userPage, 0, PROPERTIES_AREA);
        memcpy(userPage, deliveredProperties, sizeof deliveredProperties);
        userPage[DISPLAY_INFO] = DISPLAY_TM024HDH29;
        /* device config version 1; no zones, no devices (every record's type 0: empty) */
        memset(image + DEVICE_CONFIG, 0, DEVICE_CONFIG_SIZE);
        image[DEVICE_CONFIG + 1] = 1;
    }
    fclose(f);
    return 1;
}

static int saveImage(void)
{
    FILE *f = fopen(getenv("MR_STUB_IMAGE"), "wb");
    size_t written;

    if (f == NULL)
        return 0;
    written = fwrite(image, 1, IMAGE_SIZE, f);
    return fclose(f) == 0 && written == IMAGE_SIZE;
}

static char *copyString(const char *text)
{
    char *copy = malloc(strlen(text) + 1);
    strcpy(copy, text);
    return copy;
}

static int hexDigit(char c)
{
    if (c >= '0' && c <= '9') return c - '0';
    if (c >= 'A' && c <= 'F') return c - 'A' + 10;
    if (c >= 'a' && c <= 'f') return c - 'a' + 10;
    return -1;
}

int ispInit(void)
{
    return ok();
}

int ispSelectDevice(const char *deviceName)
{
    return ok();
}

int ispSelectCommHardware(int hardware)
{
    return ok();
}

/* The remote is attached while MR_STUB_IMAGE names an existing file. */
int ispOpenUsbPort(void)
{
    if (!loadImage())
        return fail(ERR_NO_DEVICE);
    return ok();
}

int ispSelectMemory(int memoryNumber)
{
    if (memoryNumber != MEMORY_FLASH && memoryNumber != MEMORY_USERPAGE)
        return fail(ERR_MEMORY);
    memory = memoryNumber;
    return ok();
}

/*
 * Reads startAddress..endAddress (inclusive) of the selected memory into the Intel-hex file
 * fileName: an 04 record with the upper address bits (again at each 64 KiB boundary), 00 records
 * of up to 16 bytes aligned to 16-byte addresses, and the 01 end record. mode is not used.
 */
int ispReadAddrRange(uint32_t startAddress, uint32_t endAddress, const char *fileName, int mode)
{
    char path[4096];
    FILE *f;
    uint32_t address = startAddress, upper = 0xFFFFFFFFu;
    size_t i;

    if (startAddress > endAddress || endAddress >= memorySize())
        return fail(ERR_ADDRESS);
    if (!loadImage())
        return fail(ERR_NO_DEVICE);

    snprintf(path, sizeof path, "%s", fileName);
    for (i = 0; path[i] != '\0'; i++)
        if (path[i] == '\\')
            path[i] = '/';
    if ((f = fopen(path, "w")) == NULL)
        return fail(ERR_FILE);

    while (address <= endAddress)
    {
        uint32_t count = 16 - (address & 15), k;
        unsigned sum;

        if (count > endAddress - address + 1)
            count = endAddress - address + 1;
        if ((address >> 16) != upper)
        {
            upper = address >> 16;
            fprintf(f, ":02000004%04X%02X\n", upper,
                    (unsigned)(-(0x02 + 0x04 + (upper >> 8) + (upper & 0xFF))) & 0xFF);
        }
        fprintf(f, ":%02X%04X00", count, address & 0xFFFF);
        sum = count + ((address >> 8) & 0xFF) + (address & 0xFF);
        for (k = 0; k < count; k++)
        {
            unsigned char value = image[memoryOffset() + address + k];
            fprintf(f, "%02X", value);
            sum += value;
        }
        fprintf(f, "%02X\n", (-sum) & 0xFF);
        address += count;
    }
    fprintf(f, ":00000001FF\n");
    if (fclose(f) != 0)
        return fail(ERR_FILE);
    return ok();
}

/*
 * Puts startAddress..endAddress (inclusive) into the buffer from the hex string value: two hex
 * digits a byte, an odd count read with a leading 0 ("3" is 0x03). Digits beyond the range are
 * ignored; too few are an error.
 */
int ispFillBufferAddrRange(uint32_t startAddress, uint32_t endAddress, const char *value)
{
    size_t digits = strlen(value), i;
    uint32_t address = startAddress;

    if (startAddress > endAddress || endAddress >= memorySize())
        return fail(ERR_ADDRESS);
    if ((digits + 1) / 2 < endAddress - startAddress + 1)
        return fail(ERR_DATA);
    for (i = 0; i < digits; i++)
        if (hexDigit(value[i]) < 0)
            return fail(ERR_DATA);
    if (digits % 2)
        buffer[address++] = (unsigned char)hexDigit(*value++);
    for (; address <= endAddress; address++, value += 2)
        buffer[address] = (unsigned char)(hexDigit(value[0]) * 16 + hexDigit(value[1]));
    bufferLo = startAddress;
    bufferHi = endAddress;
    bufferFilled = 1;
    return ok();
}

/* Writes the range of the last fill from the buffer into the selected memory of the image. */
int ispProgramDevice(void)
{
    if (!bufferFilled || bufferHi >= memorySize())
        return fail(ERR_ADDRESS);
    if (!loadImage())
        return fail(ERR_NO_DEVICE);
    memcpy(image + memoryOffset() + bufferLo, buffer + bufferLo, bufferHi - bufferLo + 1);
    if (!saveImage())
        return fail(ERR_FILE);
    return ok();
}

/* Erases the flash (all 0xFF); the user page stays. */
int ispEraseDevice(void)
{
    if (!loadImage())
        return fail(ERR_NO_DEVICE);
    memset(image, 0xFF, FLASH_SIZE);
    if (!saveImage())
        return fail(ERR_FILE);
    return ok();
}

void ispExit(void)
{
    bufferFilled = 0;
    memory = MEMORY_FLASH;
}

int ispGetLastError(void)
{
    return lastError;
}

char *ispGetLastErrorMssg(void)
{
    return copyString(errorTexts[lastError]);
}
