/*
 * STAND-IN for the Futronic scanner library (ftrScanAPI), with only the calls Valid.Futronic's FS
 * makes. Valid.Futronic.csproj builds it with gcc into libftrScanAPI.so beside Valid.Futronic.dll,
 * where Mono finds it for DllImport("ftrScanAPI.dll").
 * The finger is the 8-bit BMP named by the environment variable VALID_FINGER_IMAGE, read when the
 * device is opened (no readable file: no device opens); ftrScanCloseDevice releases the device.
 * Each frame takes 50 ms; the first three frames are empty and from then on the finger lies on the
 * sensor. With VALID_FINGER_FAKE=1 and the fake-finger check switched on, ftrScanGetFrame fails
 * with the fake-finger error 0x20000002.
 * Frames hold raw sensor values: ridges (dark in the image) are high values.
 */
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define FRAMES_BEFORE_FINGER 3
#define FRAME_MICROSECONDS 50000
#define OPTION_CHECK_FAKE_REPLICA 0x00000001
#define ERROR_FAKE_FINGER 0x20000002
#define ERROR_EMPTY_FRAME 4306

typedef struct { int nWidth; int nHeight; int nImageSize; } FTRSCAN_IMAGE_SIZE;

typedef struct {
    int width, height, options, frames;
    unsigned char *raw;
} DEVICE;

static unsigned int le32(const unsigned char *p)
{
    return p[0] | p[1] << 8 | p[2] << 16 | (unsigned int)p[3] << 24;
}

static int load_finger(DEVICE *d)
{
    const char *path = getenv("VALID_FINGER_IMAGE");
    FILE *f = path ? fopen(path, "rb") : NULL;
    if (!f)
        return 0;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    rewind(f);
    unsigned char *b = malloc(n > 54 ? n : 54);
    int ok = n > 54 && fread(b, 1, n, f) == (size_t)n && b[0] == 'B' && b[1] == 'M' && b[28] == 8;
    fclose(f);
    if (ok)
    {
        long off = le32(b + 10), width = (int)le32(b + 18), height = (int)le32(b + 22);
        int topDown = height < 0;
        if (topDown)
            height = -height;
        long stride = (width + 3) & ~3L;
        const unsigned char *palette = b + 14 + le32(b + 14);
        ok = width > 0 && height > 0 && off + stride * height <= n && palette + 1024 <= b + off;
        if (ok)
        {
            d->width = width;
            d->height = height;
            d->raw = malloc(width * height);
            for (long y = 0; y < height; y++)
                for (long x = 0; x < width; x++)
                    d->raw[y * width + x] = 255 - palette[4 * b[off + (topDown ? y : height - 1 - y) * stride + x] + 1];
        }
    }
    free(b);
    return ok;
}

void *ftrScanOpenDevice(void)
{
    DEVICE *d = calloc(1, sizeof *d);
    if (load_finger(d))
        return d;
    free(d);
    errno = ENODEV;
    return NULL;
}

void ftrScanCloseDevice(void *handle)
{
    DEVICE *d = handle;
    if (!d)
        return;
    free(d->raw);
    free(d);
}

int ftrScanGetImageSize(void *handle, FTRSCAN_IMAGE_SIZE *size)
{
    DEVICE *d = handle;
    if (!d)
        return 0;
    size->nWidth = d->width;
    size->nHeight = d->height;
    size->nImageSize = d->width * d->height;
    return 1;
}

int ftrScanSetOptions(void *handle, int mask, int flags)
{
    DEVICE *d = handle;
    if (!d)
        return 0;
    d->options = (d->options & ~mask) | (flags & mask);
    return 1;
}

/* Takes one frame into buffer; returns whether the finger was on the sensor. */
static int take_frame(DEVICE *d, unsigned char *buffer)
{
    usleep(FRAME_MICROSECONDS);
    int finger = __sync_add_and_fetch(&d->frames, 1) > FRAMES_BEFORE_FINGER;
    if (finger)
        memcpy(buffer, d->raw, d->width * d->height);
    else
        memset(buffer, 0, d->width * d->height);
    return finger;
}

int ftrScanGetImage2(void *handle, int dose, unsigned char *buffer)
{
    if (!handle)
        return 0;
    take_frame(handle, buffer);
    return 1;
}

int ftrScanGetFrame(void *handle, unsigned char *buffer, void *frameParameters)
{
    DEVICE *d = handle;
    const char *fake = getenv("VALID_FINGER_FAKE");
    if (!d)
        errno = EINVAL;
    else if (!take_frame(d, buffer))
        errno = ERROR_EMPTY_FRAME;
    else if ((d->options & OPTION_CHECK_FAKE_REPLICA) && fake && strcmp(fake, "1") == 0)
        errno = ERROR_FAKE_FINGER;
    else
        return 1;
    return 0;
}
