/*
 * Stand-in for the user32.dll calls of ChangeConfig on a machine without Windows: built to
 * libuser32.so beside the program, where Mono looks for "user32.dll" first.
 * RegisterHotKey keeps a table of the hotkeys and refuses one that is taken, as Windows does;
 * nothing here listens to the keyboard, so WM_HOTKEY arrives only when it is sent to the window.
 * GetWindowLong knows no window styles and answers 0.
 */
#include <stdint.h>

#define MAX_HOTKEYS 256

struct hotkey { intptr_t hwnd; int id; unsigned modifiers; unsigned vk; int used; };

static struct hotkey hotkeys[MAX_HOTKEYS];

int RegisterHotKey(intptr_t hwnd, int id, unsigned modifiers, unsigned vk)
{
    int i, free_slot = -1;
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used) {
            if (free_slot < 0)
                free_slot = i;
        } else if ((hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk)
                   || (hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)) {
            return 0;
        }
    }
    if (free_slot < 0)
        return 0;
    hotkeys[free_slot] = (struct hotkey){ hwnd, id, modifiers, vk, 1 };
    return 1;
}

int UnregisterHotKey(intptr_t hwnd, int id)
{
    int i;
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            hotkeys[i].used = 0;
            return 1;
        }
    }
    return 0;
}

int GetWindowLong(intptr_t hwnd, int index)
{
    (void)hwnd;
    (void)index;
    return 0;
}
