/* A stand-in for wintab32, the driver of a pen tablet, which no machine here has. It answers
   only the calls that the library's WinTabCapture makes: WTInfoA, WTOpenA, WTClose and
   WTPacketsGet, one context at a time. Its devices and their pen packets come from the text
   file that the environment variable WINTAB_FEED names, read again each time the devices are
   counted:
     device WIDTH HEIGHT NAME   a device, NAME to the end of the line
     X Y DOWN                   a pen packet of the device above; DOWN is 1 while the tip touches
   X and Y are device units, Y upwards as in WinTab. With no file it reports no device.
   Build: cc -shared -fPIC -o libwintab32.so wintab32.c */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int32_t min, max; uint32_t units, resolution; } AXIS;
typedef struct {
	char name[40];
	uint32_t options, status, locks, msgbase, device, pktrate, pktdata, pktmode, movemask, btndnmask, btnupmask;
	int32_t inorg[3], inext[3], outorg[3], outext[3];
	uint32_t sens[3];
	int32_t sysmode, sysorg[2], sysext[2];
	uint32_t syssens[2];
} LOGCONTEXT;
typedef struct { uint32_t buttons; int32_t x, y; } PACKET; /* PK_BUTTONS | PK_X | PK_Y */
typedef struct { char name[64]; int width, height, count; PACKET *packets; } DEVICE;

static DEVICE devices[16];
static int ndevices, device_open = -1, next_packet;

static void load(void)
{
	const char *path = getenv("WINTAB_FEED");
	FILE *f = path ? fopen(path, "r") : NULL;
	char line[256];
	for (int i = 0; i < ndevices; i++)
		free(devices[i].packets);
	ndevices = 0;
	while (f && fgets(line, sizeof line, f)) {
		DEVICE *d = &devices[ndevices];
		PACKET p;
		int n;
		if (ndevices < 16 && sscanf(line, "device %d %d %n", &d->width, &d->height, &n) == 2) {
			line[strcspn(line, "\r\n")] = 0;
			snprintf(d->name, sizeof d->name, "%s", line + n);
			d->count = 0;
			d->packets = NULL;
			ndevices++;
		} else if (ndevices > 0 && sscanf(line, "%d %d %u", &p.x, &p.y, &p.buttons) == 3) {
			d = &devices[ndevices - 1];
			d->packets = realloc(d->packets, ++d->count * sizeof(PACKET));
			d->packets[d->count - 1] = p;
		}
	}
	if (f)
		fclose(f);
}

static unsigned answer(void *out, const void *data, unsigned size)
{
	if (out)
		memcpy(out, data, size);
	return size;
}

unsigned WTInfoA(unsigned category, unsigned index, void *out)
{
	int n = (int)category % 100;
	if (category == 0)
		return sizeof(LOGCONTEXT);
	if (category == 1 && index == 4) {
		load();
		return answer(out, &ndevices, sizeof ndevices);
	}
	if (n >= ndevices)
		return 0;
	DEVICE *d = &devices[n];
	if (category / 100 == 1 && index == 1)
		return answer(out, d->name, strlen(d->name) + 1);
	if (category / 100 == 1 && (index == 12 || index == 13)) {
		AXIS a = { 0, index == 12 ? d->width : d->height, 0, 0 };
		return answer(out, &a, sizeof a);
	}
	if (category / 100 == 4 && index == 0) {
		LOGCONTEXT c = { "Stand-in" };
		c.device = n;
		c.pktdata = 0x40 | 0x80 | 0x100;
		c.inext[0] = c.outext[0] = d->width;
		c.inext[1] = c.outext[1] = d->height;
		return answer(out, &c, sizeof c);
	}
	return 0;
}

/* Opens a context on lc's device, for packets of buttons, x and y alone; its packets start over. */
void *WTOpenA(void *window, LOGCONTEXT *lc, int enable)
{
	if (lc->device >= (unsigned)ndevices || lc->pktdata != (0x40 | 0x80 | 0x100))
		return NULL;
	device_open = lc->device;
	next_packet = 0;
	return (void *)(intptr_t)(device_open + 1);
}

int WTClose(void *context)
{
	device_open = -1;
	return 1;
}

int WTPacketsGet(void *context, int most, PACKET *packets)
{
	int n = 0;
	if ((intptr_t)context != device_open + 1 || device_open < 0)
		return 0;
	DEVICE *d = &devices[device_open];
	while (n < most && next_packet < d->count)
		packets[n++] = d->packets[next_packet++];
	return n;
}
