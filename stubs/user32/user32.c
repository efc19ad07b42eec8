/*
 * Stand-in for user32 under Mono on X11, which has no user32 library. It holds only FindWindow,
 * FindWindowEx and PostMessage, and works on the windows that Mono's Windows Forms puts on the X
 * server: each control is an X window named with its text, whose single child is the window that
 * Control.Handle returns.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>

#define WM_LBUTTONDOWN 0x0201
#define WM_LBUTTONUP 0x0202

static Display *display;

static Display *open_display(void)
{
     if (display == NULL)
          display = XOpenDisplay(NULL);
     return display;
}

static int name_equals(Window window, const char *caption)
{
     char *name = NULL;
     int equal;

     if (!XFetchName(display, window, &name) || name == NULL)
          return 0;
     equal = strcmp(name, caption) == 0;
     XFree(name);
     return equal;
}

static Window first_child(Window window)
{
     Window root, parent, *children = NULL, child = 0;
     unsigned int count = 0;

     if (XQueryTree(display, window, &root, &parent, &children, &count) && count > 0)
          child = children[0];
     if (children != NULL)
          XFree(children);
     return child;
}

/* Depth first below parent, or among parent's children only when deep is 0. */
static Window find_named(Window parent, const char *caption, int deep)
{
     Window root, up, *children = NULL, found = 0;
     unsigned int count = 0, i;

     if (!XQueryTree(display, parent, &root, &up, &children, &count))
          return 0;
     for (i = 0; i < count && found == 0; i++)
     {
          if (name_equals(children[i], caption))
               found = first_child(children[i]);
          else if (deep)
               found = find_named(children[i], caption, deep);
     }
     if (children != NULL)
          XFree(children);
     return found;
}

intptr_t FindWindow(const char *class_name, const char *window_name)
{
     if (open_display() == NULL || window_name == NULL)
          return 0;
     return (intptr_t)find_named(DefaultRootWindow(display), window_name, 0);
}

intptr_t FindWindowEx(intptr_t parent, intptr_t child_after, const char *class_name, const char *window_name)
{
     char caption[256];
     size_t from, to;

     if (open_display() == NULL || window_name == NULL)
          return 0;
     /* Mono names a control without its '&' mnemonics; "&&" stands for one '&'. */
     for (from = to = 0; window_name[from] != '\0' && to < sizeof(caption) - 1; from++)
     {
          if (window_name[from] == '&' && window_name[++from] == '\0')
               break;
          caption[to++] = window_name[from];
     }
     caption[to] = '\0';
     return (intptr_t)find_named((Window)parent, caption, 1);
}

/* Only the left button's press and release, sent as X button events at the point in lparam. */
int32_t PostMessage(intptr_t hwnd, uint32_t msg, int32_t wparam, int32_t lparam)
{
     XEvent event;
     Window child;

     if (open_display() == NULL || (msg != WM_LBUTTONDOWN && msg != WM_LBUTTONUP))
          return 0;

     memset(&event, 0, sizeof(event));
     event.xbutton.type = msg == WM_LBUTTONDOWN ? ButtonPress : ButtonRelease;
     event.xbutton.display = display;
     event.xbutton.window = (Window)hwnd;
     event.xbutton.root = DefaultRootWindow(display);
     event.xbutton.time = CurrentTime;
     event.xbutton.x = lparam & 0xFFFF;
     event.xbutton.y = (lparam >> 16) & 0xFFFF;
     XTranslateCoordinates(display, (Window)hwnd, event.xbutton.root, event.xbutton.x, event.xbutton.y,
          &event.xbutton.x_root, &event.xbutton.y_root, &child);
     event.xbutton.state = msg == WM_LBUTTONUP ? Button1Mask : 0;
     event.xbutton.button = Button1;
     event.xbutton.same_screen = True;

     if (!XSendEvent(display, (Window)hwnd, True, msg == WM_LBUTTONDOWN ? ButtonPressMask : ButtonReleaseMask, &event))
          return 0;
     XFlush(display);
     return 1;
}
