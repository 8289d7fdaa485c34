/*
 * Stand-in for the camera: the native library UVCDeviceControl.dll, built with gcc into
 * libUVCDeviceControl.so, which Mono loads in its place. The cameras are the subfolders of
 * uvcdevice/ in the working folder, in name order, each folder's name being the camera's display
 * name; an extension unit is a file in that folder named by its id.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>

#define DEVICE_FOLDER "uvcdevice"
#define NAME_SIZE 256

static int is_camera(const struct dirent *entry)
{
    return entry->d_type == DT_DIR && entry->d_name[0] != '.';
}

/* Returns the number of cameras, -1 without uvcdevice/, and copies the name of camera index. */
static int find_cameras(int index, char *name)
{
    struct dirent **list;
    int count = scandir(DEVICE_FOLDER, &list, is_camera, alphasort);
    for (int i = 0; i < count; i++) {
        if (i == index)
            snprintf(name, NAME_SIZE, "%s", list[i]->d_name);
        free(list[i]);
    }
    if (count >= 0)
        free(list);
    return count;
}

static FILE *open_unit(const char *name, int id, const char *mode)
{
    char path[2 * NAME_SIZE];
    snprintf(path, sizeof path, DEVICE_FOLDER "/%s/%d", name, id);
    return fopen(path, mode);
}

void *CreateInstance(void)
{
    return malloc(1);
}

void DisposeInstance(void *instance)
{
    free(instance);
}

int GetDeviceCount(void *instance, int *count)
{
    int found = find_cameras(-1, NULL);
    if (found < 0)
        return 0;
    *count = found;
    return 1;
}

int GetDeviceDisplayName(void *instance, int index, char *name)
{
    return index >= 0 && index < find_cameras(index, name);
}

int SetExtensionUnit(void *instance, const char *name, int id, const unsigned char *content, int size)
{
    FILE *unit = open_unit(name, id, "wb");
    if (!unit)
        return 0;
    int written = fwrite(content, 1, size, unit) == (size_t)size;
    return fclose(unit) == 0 && written;
}

int GetExtensionUnit(void *instance, const char *name, int id, unsigned char *content, int *size)
{
    FILE *unit = open_unit(name, id, "rb");
    if (!unit)
        return 0;
    *size = (int)fread(content, 1, *size, unit);
    fclose(unit);
    return 1;
}
