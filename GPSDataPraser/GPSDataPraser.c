/*
 * GPSDataPraser: reads the GPS records that a dashcam writes into its recordings.
 *
 * The recording carries one 96-byte record a second, anywhere in its container. Each record is
 * laid out as GPSStruct in src/GPS_Struct_File.cs (packed, little-endian): IQVer[16], which begins
 * with the tag "IQGPS", IQBuildDate[16], RMCINFO (44 bytes) and Gsensor_Data (20 bytes).
 */
#include <stdio.h>
#include <string.h>

#ifdef _WIN32
#include <windows.h>
#define EXPORT __declspec(dllexport)
#define CALL __cdecl
#else
#define EXPORT __attribute__((visibility("default")))
#define CALL
#endif

#define RECORD_SIZE 96
#define RMC_OFFSET 32
#define RMC_SIZE 44
#define MAX_RECORDS 7200
#define BLOCK_SIZE 65536
/* Message that tells the registered window that the records are in the buffer. */
#define WM_PARSE_DONE 0x2033

static const char TAG[] = "IQGPS";

static void *window;
static int points;

EXPORT int CALL Add(int x, int y)
{
    return x + y;
}

EXPORT int CALL RisterHandle(void *hwnd)
{
    window = hwnd;
    return 0;
}

EXPORT int CALL GetPoints(void)
{
    return points;
}

/* Copies the records of the open file into buffer, in file order, and returns their count. */
static int scan(FILE *file, int ext_type, unsigned char *buffer)
{
    /* A block, plus the start of a record that the previous block cut off. */
    static unsigned char block[BLOCK_SIZE + RECORD_SIZE];
    size_t have = 0;
    int count = 0;

    for (;;) {
        size_t got = fread(block + have, 1, BLOCK_SIZE, file);
        size_t pos = 0;
        have += got;
        /* A tag with less than a whole record after it is not a record (yet). */
        while (count < MAX_RECORDS && pos + RECORD_SIZE <= have) {
            if (block[pos] == TAG[0] && memcmp(block + pos, TAG, sizeof TAG - 1) == 0) {
                if (ext_type == 1)
                    memcpy(buffer + (size_t)count * RMC_SIZE, block + pos + RMC_OFFSET, RMC_SIZE);
                else
                    memcpy(buffer + (size_t)count * RECORD_SIZE, block + pos, RECORD_SIZE);
                count++;
                pos += RECORD_SIZE;
            } else {
                pos++;
            }
        }
        if (count == MAX_RECORDS || got == 0)
            return count;
        /* Less than a record is left: keep it in front of the next block. */
        memmove(block, block + pos, have - pos);
        have -= pos;
    }
}

/*
 * Fills buffer, room for MAX_RECORDS records, with the recording's GPS records: whole GPSStruct
 * records for MP4 and TS (ext_type 0 and 2), their RMCINFO part alone for MOV (ext_type 1).
 * Returns the count, or -1 when the file can't be opened. Either way the window registered with
 * RisterHandle is told that parsing is over, so that the video plays, with or without GPS.
 */
EXPORT int CALL PraseData(int ext_type, const char *path, unsigned char *buffer)
{
    FILE *file = fopen(path, "rb");
    int result = -1;

    memset(buffer, 0, (size_t)MAX_RECORDS * (ext_type == 1 ? RMC_SIZE : RECORD_SIZE));
    if (file != NULL) {
        result = scan(file, ext_type, buffer);
        fclose(file);
    }
    points = result < 0 ? 0 : result;
#ifdef _WIN32
    PostMessage((HWND)window, WM_PARSE_DONE, 0, 0);
#endif
    return result;
}
