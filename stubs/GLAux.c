/* Stand-in for GLAux's auxDIBImageLoadA: reads an uncompressed 24-bit BMP into an image of RGB
   pixels, its rows bottom-up as the file stores them, allocated with malloc so that the program
   releases it with the C runtime's free. Null for a missing file or another format. */
#include <stdio.h>
#include <stdlib.h>
#include "windows.h"

static int little_endian(const unsigned char *bytes, int count)
{
	int value = 0;
	while (count--)
		value = value << 8 | bytes[count];
	return value;
}

AUX_RGBImageRec *auxDIBImageLoadA(const char *name)
{
	unsigned char header[54];
	AUX_RGBImageRec *image = NULL;
	FILE *file = fopen(name, "rb");
	if (!file)
		return NULL;
	int width = 0, height = 0, stride = 0;
	if (fread(header, 1, sizeof header, file) == sizeof header && header[0] == 'B' && header[1] == 'M'
		&& little_endian(header + 28, 2) == 24 && little_endian(header + 30, 4) == 0
		&& (width = little_endian(header + 18, 4)) > 0 && (height = little_endian(header + 22, 4)) > 0
		&& fseek(file, little_endian(header + 10, 4), SEEK_SET) == 0) {
		stride = (width * 3 + 3) & ~3;
		image = malloc(sizeof *image);
		*image = (AUX_RGBImageRec){ width, height, malloc((size_t)stride * height) };
		if (fread(image->data, stride, height, file) != (size_t)height) {
			free(image->data);
			free(image);
			image = NULL;
		}
	}
	fclose(file);
	/* Packs the rows (each padded to 4 bytes in the file) and turns BGR into RGB, in place. */
	for (int i = 0; image && i < width * height; i++) {
		unsigned char *pixel = image->data + i / width * stride + i % width * 3;
		unsigned char blue = pixel[0], green = pixel[1], red = pixel[2];
		image->data[i * 3] = red;
		image->data[i * 3 + 1] = green;
		image->data[i * 3 + 2] = blue;
	}
	return image;
}
