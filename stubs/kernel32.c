/*
 * Stand-in for kernel32 and the raw disks, for running SectorViewer off Windows.
 * It holds only the functions that Extern.cs and VolumeDisk.GetDriveType call, with
 * their signatures, and does the real reads on disk-image files: a device name
 * \\.\NAME opens the file NAME, less a trailing colon, in the folder that the
 * environment variable KERNEL32_DEVICES names; any other name opens as a path.
 * A handle is the file descriptor; the length of a device is the file's size.
 */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

#define IOCTL_DISK_GET_LENGTH_INFO 0x7405C
#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_FIXED 3

/* the path of the image file behind a device name such as \\.\PhysicalDrive0 or \\.\c: */
static void devicePath(const char *name, char *path, size_t size)
{
	const char *folder = getenv("KERNEL32_DEVICES");
	size_t length;

	if (strncmp(name, "\\\\.\\", 4) != 0) {
		snprintf(path, size, "%s", name);
		return;
	}
	name += 4;
	length = strlen(name);
	if (length > 0 && name[length - 1] == ':')
		length--;
	snprintf(path, size, "%s/%.*s", folder ? folder : ".", (int)length, name);
}

intptr_t CreateFile(const char *fileName, uint32_t desiredAccess, uint32_t shareMode, void *securityAttributes,
		    uint32_t creationDisposition, uint32_t flagsAndAttributes, void *templateFile)
{
	char path[4096];

	devicePath(fileName, path, sizeof path);
	return open(path, O_RDONLY);
}

int CloseHandle(intptr_t handle)
{
	return close((int)handle) == 0;
}

int SetFilePointerEx(intptr_t handle, int64_t distanceToMove, int64_t *newFilePointer, uint32_t moveMethod)
{
	off_t position = lseek((int)handle, distanceToMove, (int)moveMethod);

	if (position < 0)
		return 0;
	if (newFilePointer)
		*newFilePointer = position;
	return 1;
}

int ReadFile(intptr_t handle, uint8_t *buffer, uint32_t numberOfBytesToRead, uint32_t *numberOfBytesRead, void *overlapped)
{
	uint32_t done = 0;

	while (done < numberOfBytesToRead) {
		ssize_t n = read((int)handle, buffer + done, numberOfBytesToRead - done);
		if (n < 0)
			return 0;
		if (n == 0)
			break;
		done += (uint32_t)n;
	}
	*numberOfBytesRead = done;
	return 1;
}

int GetFileSizeEx(intptr_t handle, int64_t *fileSize)
{
	struct stat info;

	if (fstat((int)handle, &info) != 0)
		return 0;
	*fileSize = info.st_size;
	return 1;
}

int DeviceIoControl(intptr_t handle, uint32_t ioControlCode, void *inBuffer, uint32_t inBufferSize, int64_t *outBuffer,
		    uint32_t outBufferSize, uint32_t *bytesReturned, void *overlapped)
{
	if (ioControlCode != IOCTL_DISK_GET_LENGTH_INFO || !GetFileSizeEx(handle, outBuffer))
		return 0;
	*bytesReturned = sizeof(int64_t);
	return 1;
}

/* "c:\" is a fixed drive where the file c is in the device folder */
uint32_t GetDriveType(const char *rootPathName)
{
	char device[4096], path[4096];

	snprintf(device, sizeof device, "\\\\.\\%.*s", (int)strcspn(rootPathName, ":"), rootPathName);
	devicePath(device, path, sizeof path);
	return access(path, F_OK) == 0 ? DRIVE_FIXED : DRIVE_NO_ROOT_DIR;
}
