/*
 * Stand-in for the user32.dll calls of ChangeConfig under Mono on X11: built to libuser32.so beside
 * the program, where Mono looks for "user32.dll" first.
 * RegisterHotKey grabs the key on the X display and, when it is pressed, posts WM_HOTKEY to the window
 * as Mono's own PostMessage does (a _SWF_PostMessageAtom client message). A hotkey that is taken is
 * refused, as on Windows. Without a display the hotkeys are only kept in the table.
 * GetWindowLong knows no window styles and answers 0.
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <pthread.h>
#include <stdint.h>
#include <unistd.h>

#define MAX_HOTKEYS 256
#define WM_HOTKEY 0x0312
#define MOD_ALT 1
#define MOD_CONTROL 2
#define MOD_SHIFT 4

struct hotkey { intptr_t hwnd; int id; unsigned modifiers; unsigned vk; int used; };

static struct hotkey hotkeys[MAX_HOTKEYS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *display;
static int grab_failed;

static unsigned x_modifiers(unsigned modifiers)
{
    return (modifiers & MOD_ALT ? Mod1Mask : 0) | (modifiers & MOD_CONTROL ? ControlMask : 0)
        | (modifiers & MOD_SHIFT ? ShiftMask : 0);
}

/* Windows virtual keys: A-Z and 0-9 are their ASCII codes, F1-F12 are 0x70-0x7B */
static KeyCode keycode(unsigned vk)
{
    KeySym sym = vk >= 0x70 && vk <= 0x7B ? XK_F1 + (vk - 0x70) : vk >= 'A' && vk <= 'Z' ? XK_a + (vk - 'A') : vk;
    return XKeysymToKeycode(display, sym);
}

static int on_grab_error(Display *d, XErrorEvent *e)
{
    (void)d;
    (void)e;
    grab_failed = 1;
    return 0;
}

/* also with Num Lock and Caps Lock, which X counts as modifiers */
static int grab(struct hotkey *h, int on)
{
    static const unsigned locks[] = { 0, Mod2Mask, LockMask, Mod2Mask | LockMask };
    int (*old_handler)(Display *, XErrorEvent *) = XSetErrorHandler(on_grab_error);
    int i;
    grab_failed = 0;
    for (i = 0; i < 4; i++) {
        if (on)
            XGrabKey(display, keycode(h->vk), x_modifiers(h->modifiers) | locks[i], DefaultRootWindow(display),
                     False, GrabModeAsync, GrabModeAsync);
        else
            XUngrabKey(display, keycode(h->vk), x_modifiers(h->modifiers) | locks[i], DefaultRootWindow(display));
    }
    XSync(display, False);
    XSetErrorHandler(old_handler);
    if (grab_failed && on)
        grab(h, 0);
    return !grab_failed;
}

static void post_hotkey(struct hotkey *h)
{
    XEvent event = { 0 };
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)h->hwnd;
    event.xclient.format = 32;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.data.l[0] = h->hwnd;
    event.xclient.data.l[1] = WM_HOTKEY;
    event.xclient.data.l[2] = h->id;
    event.xclient.data.l[3] = (long)(h->vk << 16 | h->modifiers);
    XSendEvent(display, (Window)h->hwnd, False, NoEventMask, &event);
    XFlush(display);
}

static void *listen_keys(void *unused)
{
    XEvent event;
    int i;
    (void)unused;
    for (;;) {
        pthread_mutex_lock(&lock);
        while (XPending(display)) {
            XNextEvent(display, &event);
            if (event.type != KeyPress)
                continue;
            for (i = 0; i < MAX_HOTKEYS; i++)
                if (hotkeys[i].used && keycode(hotkeys[i].vk) == event.xkey.keycode
                    && x_modifiers(hotkeys[i].modifiers) == (event.xkey.state & (ShiftMask | ControlMask | Mod1Mask)))
                    post_hotkey(&hotkeys[i]);
        }
        pthread_mutex_unlock(&lock);
        usleep(20000);
    }
    return NULL;
}

/* opens the display and starts listening at the first hotkey */
static int connected(void)
{
    static int tried;
    pthread_t listener;
    if (!tried) {
        tried = 1;
        display = XOpenDisplay(NULL);
        if (display && pthread_create(&listener, NULL, listen_keys, NULL) == 0)
            pthread_detach(listener);
    }
    return display != NULL;
}

int RegisterHotKey(intptr_t hwnd, int id, unsigned modifiers, unsigned vk)
{
    int i, free_slot = -1, result = 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used) {
            if (free_slot < 0)
                free_slot = i;
        } else if ((hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk)
                   || (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)) {
            free_slot = -2;
            break;
        }
    }
    if (free_slot >= 0) {
        hotkeys[free_slot] = (struct hotkey){ hwnd, id, modifiers, vk, 1 };
        result = !connected() || grab(&hotkeys[free_slot], 1);
        hotkeys[free_slot].used = result;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int UnregisterHotKey(intptr_t hwnd, int id)
{
    int i, result = 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            if (display)
                grab(&hotkeys[i], 0);
            hotkeys[i].used = 0;
            result = 1;
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int GetWindowLong(intptr_t hwnd, int index)
{
    (void)hwnd;
    (void)index;
    return 0;
}
