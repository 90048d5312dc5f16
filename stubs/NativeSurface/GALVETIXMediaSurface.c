/* Stands in for the native surface library GALVETIXMediaSurface that the device's players
   import: it hands out a surface for a texture and keeps the first-frame notify. Nothing is
   drawn here. Built by Stubs.csproj with the system C compiler. */
#include <stdint.h>

typedef int (*first_frame_notify)(int time);

static first_frame_notify notify;
static intptr_t last_surface;

int GALVETIX_Media_Surface_Set_Notify(first_frame_notify cb)
{
    notify = cb;
    return 0;
}

/* A new surface handle, never 0, for the texture. */
void *GALVETIX_Media_Surface(void *texture, int width, int height)
{
    last_surface++;
    return (void *)last_surface;
}
