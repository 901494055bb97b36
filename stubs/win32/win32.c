/*
 * Stand-in for the Windows functions the program's own code calls (user32, kernel32, dwmapi) and for ole32's
 * CoCreateInstance, through which Mono creates the taskbar list's COM object. The build makes this file into
 * lib<dll>.dll.so beside ZenviRio.exe, once for each of those dlls; each function does the least that lets its caller go on.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
#define S_OK 0
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define APPMODEL_ERROR_NO_PACKAGE 15700

/* user32: one message id a name, from 0xC000 */
#define MAX_MESSAGES 256
static uint16_t *message_names[MAX_MESSAGES];
static int message_count = 0;

static int name_equal(const uint16_t *a, const uint16_t *b)
{
    while (*a && *a == *b) { a++; b++; }
    return *a == *b;
}

uint32_t RegisterWindowMessageW(const uint16_t *name)
{
    int i, length = 0;
    for (i = 0; i < message_count; i++)
        if (name_equal(message_names[i], name))
            return 0xC000 + i;
    if (message_count == MAX_MESSAGES)
        return 0;
    while (name[length]) length++;
    message_names[message_count] = malloc((length + 1) * sizeof(uint16_t));
    memcpy(message_names[message_count], name, (length + 1) * sizeof(uint16_t));
    return 0xC000 + message_count++;
}

int ReleaseCapture(void) { return 1; }
intptr_t SendMessageW(void *hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }

/* kernel32: this program is not a packaged app */
int32_t GetCurrentPackageFullName(uint32_t *length, uint16_t *name)
{
    *length = 0;
    return APPMODEL_ERROR_NO_PACKAGE;
}

/* dwmapi: no window attribute is kept */
HRESULT DwmSetWindowAttribute(void *hwnd, uint32_t attribute, const void *value, uint32_t size) { return S_OK; }

/* ole32: a COM object whose every method succeeds, for the taskbar list (IUnknown and ITaskbarList3's 18 methods) */
struct com_object { void **vtable; int32_t refs; };
static HRESULT query_interface(struct com_object *self, const void *iid, void **object) { *object = self; self->refs++; return S_OK; }
static uint32_t add_ref(struct com_object *self) { return ++self->refs; }
static uint32_t release(struct com_object *self)
{
    int32_t refs = --self->refs;
    if (refs == 0) free(self);
    return refs;
}
static HRESULT succeed(void) { return S_OK; }
static void *vtable[3 + 18] = { (void *)query_interface, (void *)add_ref, (void *)release };

HRESULT CoCreateInstance(const void *clsid, void *outer, uint32_t context, const void *iid, void **object)
{
    int i;
    struct com_object *created = malloc(sizeof(struct com_object));
    for (i = 3; i < 3 + 18; i++) vtable[i] = (void *)succeed;
    created->vtable = vtable;
    created->refs = 1;
    *object = created;
    return S_OK;
}
