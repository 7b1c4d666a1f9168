/*
 * Stand-in for the Windows DLL entry points that the program calls (user32, shell32, ole32,
 * kernel32, msvcrt), for Mono on Linux, where those DLLs do not exist. Mono maps the DLL names
 * to this library through the dllmap entries in the assemblies' .config files.
 * The X11 display is the desktop here: a window handle is an X window, as Mono's Windows Forms
 * hands it out. Window calls answer from the X server; for no window they answer as Windows does.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sched.h>
#include <pthread.h>
#include <sys/stat.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/Xatom.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>
#include <X11/extensions/record.h>

typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;

/* ---- user32 ---- */

static Display *display;
static int ignore_error(Display *d, XErrorEvent *e) { (void)d; (void)e; return 0; }

static Display *get_display(void)
{
    if (!display && getenv("DISPLAY")) {
        display = XOpenDisplay(NULL);
        if (display) XSetErrorHandler(ignore_error);
    }
    return display;
}

/* The child of the root window that holds the window: its top-level window. */
static Window top_level(Display *d, Window w)
{
    Window root, parent, *children;
    unsigned int n;
    while (w && XQueryTree(d, w, &root, &parent, &children, &n)) {
        if (children) XFree(children);
        if (parent == root) return w;
        w = parent;
    }
    return 0;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    Display *d = get_display();
    XWindowAttributes a;
    Window child;
    int x, y;
    if (!d || !hwnd || !XGetWindowAttributes(d, (Window)hwnd, &a)) return 0;
    XTranslateCoordinates(d, (Window)hwnd, a.root, 0, 0, &x, &y, &child);
    rect->left = x;
    rect->top = y;
    rect->right = x + a.width;
    rect->bottom = y + a.height;
    return 1;
}

static int32_t window_long(void *hwnd, int index);
#define GWL_EXSTYLE (-20)
#define WS_EX_TRANSPARENT 0x20

/* Whether the window is marked WS_EX_TRANSPARENT, itself or through the window directly inside
   it (Mono's window handle is the client window inside the frame window). */
static int passed_through(Display *d, Window w)
{
    Window root, parent, *children = NULL;
    unsigned int n;
    int marked = (window_long((void *)w, GWL_EXSTYLE) & WS_EX_TRANSPARENT) != 0;
    if (!marked && XQueryTree(d, w, &root, &parent, &children, &n))
        for (unsigned int i = 0; i < n && !marked; i++)
            marked = (window_long((void *)children[i], GWL_EXSTYLE) & WS_EX_TRANSPARENT) != 0;
    if (children) XFree(children);
    return marked;
}

/* The deepest shown window under the point (coordinates of w); a window marked
   WS_EX_TRANSPARENT is passed through, as Windows' hit test passes it. */
static Window window_at(Display *d, Window w, int x, int y)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int n;
    XWindowAttributes a;
    if (!XQueryTree(d, w, &root, &parent, &children, &n)) return w;
    for (int i = (int)n - 1; i >= 0 && !found; i--) {
        if (!XGetWindowAttributes(d, children[i], &a) || a.map_state != IsViewable) continue;
        if (x < a.x || y < a.y || x >= a.x + a.width || y >= a.y + a.height) continue;
        if (passed_through(d, children[i])) continue;
        found = window_at(d, children[i], x - a.x - a.border_width, y - a.y - a.border_width);
    }
    if (children) XFree(children);
    return found ? found : w;
}

void *WindowFromPoint(POINT pt)
{
    Display *d = get_display();
    Window w;
    if (!d) return NULL;
    w = window_at(d, DefaultRootWindow(d), pt.x, pt.y);
    return w == DefaultRootWindow(d) ? NULL : (void *)w;
}

/* The window with the input focus; without one (no window manager gives it), the topmost shown
   top-level window. */
void *GetForegroundWindow(void)
{
    Display *d = get_display();
    Window focus = None, root, parent, *children = NULL;
    unsigned int n;
    XWindowAttributes a;
    int revert;
    if (!d) return NULL;
    XGetInputFocus(d, &focus, &revert);
    if (focus != None && focus != PointerRoot && focus != DefaultRootWindow(d)) return (void *)focus;
    focus = None;
    if (XQueryTree(d, DefaultRootWindow(d), &root, &parent, &children, &n)) {
        for (int i = (int)n - 1; i >= 0 && focus == None; i--)
            if (XGetWindowAttributes(d, children[i], &a) && a.map_state == IsViewable && a.width > 1 && a.height > 1) focus = children[i];
        if (children) XFree(children);
    }
    return focus == None ? NULL : (void *)focus;
}

/* Raises the window and makes it the active one, as a window manager records it on the root
   window (_NET_ACTIVE_WINDOW). */
int SetForegroundWindow(void *hwnd)
{
    Display *d = get_display();
    Window w = d && hwnd ? top_level(d, (Window)hwnd) : 0, active = (Window)hwnd;
    if (!w) return 0;
    XRaiseWindow(d, w);
    XSetInputFocus(d, w, RevertToParent, CurrentTime);
    XChangeProperty(d, DefaultRootWindow(d), XInternAtom(d, "_NET_ACTIVE_WINDOW", False), XA_WINDOW, 32,
                    PropModeReplace, (unsigned char *)&active, 1);
    XFlush(d);
    return 1;
}

#define GW_HWNDNEXT 2
#define GW_OWNER 4
/* GW_OWNER answers the window the top-level window is transient for, GW_HWNDNEXT the sibling
   below the window in the stacking order. */
void *GetWindow(void *hwnd, uint32_t cmd)
{
    Display *d = get_display();
    Window owner = 0, root, parent, *children = NULL, next = 0;
    unsigned int n;
    if (!d || !hwnd) return NULL;
    if (cmd == GW_OWNER) {
        Window w = top_level(d, (Window)hwnd);
        return w && XGetTransientForHint(d, w, &owner) ? (void *)owner : NULL;
    }
    if (cmd != GW_HWNDNEXT || !XQueryTree(d, (Window)hwnd, &root, &parent, &children, &n)) return NULL;
    if (children) XFree(children);
    if (XQueryTree(d, parent, &root, &parent, &children, &n)) {
        for (unsigned int i = 1; i < n; i++)
            if (children[i] == (Window)hwnd) next = children[i - 1];
        if (children) XFree(children);
    }
    return (void *)next;
}

int GetWindowTextLength(void *hwnd)
{
    Display *d = get_display();
    Window w = d && hwnd ? top_level(d, (Window)hwnd) : 0;
    char *name = NULL;
    int length = 0;
    if (w && XFetchName(d, w, &name) && name) {
        length = (int)strlen(name);
        XFree(name);
    }
    return length;
}

/* Window longs (styles) are kept per window and index, as the program sets them. */
#define MAX_LONGS 64
static struct { void *hwnd; int index; int32_t value; } longs[MAX_LONGS];
static pthread_mutex_t longs_lock = PTHREAD_MUTEX_INITIALIZER;

static int32_t window_long(void *hwnd, int index)
{
    int32_t value = 0;
    pthread_mutex_lock(&longs_lock);
    for (int i = 0; i < MAX_LONGS; i++)
        if (longs[i].hwnd == hwnd && longs[i].index == index) value = longs[i].value;
    pthread_mutex_unlock(&longs_lock);
    return value;
}

int32_t GetWindowLong(void *hwnd, int index)
{
    return window_long(hwnd, index);
}

int32_t SetWindowLong(void *hwnd, int index, int32_t value)
{
    int32_t old = 0, slot = -1;
    pthread_mutex_lock(&longs_lock);
    for (int i = 0; i < MAX_LONGS; i++) {
        if (longs[i].hwnd == hwnd && longs[i].index == index) { slot = i; old = longs[i].value; break; }
        if (!longs[i].hwnd && slot < 0) slot = i;
    }
    if (slot >= 0) { longs[slot].hwnd = hwnd; longs[slot].index = index; longs[slot].value = value; }
    pthread_mutex_unlock(&longs_lock);
    return old;
}

/* The program's own top-level window that holds the window: the one a window manager manages
   (it carries WM_STATE), or without a window manager the child of the root window. */
static Window managed_top_level(Display *d, Window w)
{
    Atom wm_state = XInternAtom(d, "WM_STATE", False), type;
    Window root, parent, *children;
    unsigned int n;
    int format;
    unsigned long items, left;
    unsigned char *data;
    while (w && XQueryTree(d, w, &root, &parent, &children, &n)) {
        if (children) XFree(children);
        data = NULL;
        if (XGetWindowProperty(d, w, wm_state, 0, 1, False, AnyPropertyType, &type, &format, &items, &left, &data) == Success && data) {
            XFree(data);
            if (type != None) return w;
        }
        if (parent == root) return w;
        w = parent;
    }
    return 0;
}

#define WM_NCLBUTTONDOWN 0xA1
#define HTCAPTION 2
#define HTLEFT 10
#define HTRIGHT 11
#define HTTOP 12
#define HTTOPLEFT 13
#define HTTOPRIGHT 14
#define HTBOTTOM 15
#define HTBOTTOMLEFT 16
#define HTBOTTOMRIGHT 17

/* WM_NCLBUTTONDOWN with a hit-test code runs the system's move and size loop: while the left
   button stays down (the press is the program's own, read with XQueryPointer), the window follows
   the pointer; HTCAPTION moves it, HTLEFT to HTBOTTOMRIGHT size that edge or corner. The loop ends
   when the button is released. Other messages have nothing to answer. */
intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    Display *d = get_display();
    Window w = d && hwnd ? managed_top_level(d, (Window)hwnd) : 0, root, child;
    int start_x, start_y, x, y, wx, wy;
    unsigned int mask;
    RECT start, now, frame;
    (void)lparam;
    if (msg != WM_NCLBUTTONDOWN || !w || (wparam != HTCAPTION && (wparam < HTLEFT || wparam > HTBOTTOMRIGHT))
        || !GetWindowRect((void *)w, &start) || !GetWindowRect((void *)top_level(d, w), &frame)
        || !XQueryPointer(d, DefaultRootWindow(d), &root, &child, &start_x, &start_y, &wx, &wy, &mask))
        return 0;
    /* A window manager places the frame it puts around the window where the window asks to be. */
    int frame_dx = start.left - frame.left, frame_dy = start.top - frame.top;
    RECT last = start;
    while (XQueryPointer(d, root, &root, &child, &x, &y, &wx, &wy, &mask) && (mask & Button1Mask)) {
        int dx = x - start_x, dy = y - start_y;
        now = start;
        if (wparam == HTCAPTION) {
            now.left += dx; now.right += dx; now.top += dy; now.bottom += dy;
        } else {
            /* The edges that the code names follow the pointer; the window keeps at least 1 pixel. */
            if (wparam == HTLEFT || wparam == HTTOPLEFT || wparam == HTBOTTOMLEFT)
                now.left = start.left + dx < start.right - 1 ? start.left + dx : start.right - 1;
            if (wparam == HTRIGHT || wparam == HTTOPRIGHT || wparam == HTBOTTOMRIGHT)
                now.right = start.right + dx > start.left + 1 ? start.right + dx : start.left + 1;
            if (wparam == HTTOP || wparam == HTTOPLEFT || wparam == HTTOPRIGHT)
                now.top = start.top + dy < start.bottom - 1 ? start.top + dy : start.bottom - 1;
            if (wparam == HTBOTTOM || wparam == HTBOTTOMLEFT || wparam == HTBOTTOMRIGHT)
                now.bottom = start.bottom + dy > start.top + 1 ? start.bottom + dy : start.top + 1;
        }
        if (memcmp(&now, &last, sizeof now)) {
            XMoveResizeWindow(d, w, now.left - frame_dx, now.top - frame_dy, (unsigned)(now.right - now.left), (unsigned)(now.bottom - now.top));
            XFlush(d);
            last = now;
        }
        usleep(10000);
    }
    return 0;
}

int ReleaseCapture(void)
{
    Display *d = get_display();
    if (d) { XUngrabPointer(d, CurrentTime); XFlush(d); }
    return 1;
}

/* Low-level keyboard hooks (WH_KEYBOARD_LL) see the key presses and releases of the whole display:
   the X server's RECORD extension hands every client's key events to a thread of this library,
   which calls each hook with a KBDLLHOOKSTRUCT. X keeps no key back from its window, so what a
   hook answers is not used; each hook is called by the library, and CallNextHookEx has nothing
   left to call. */
#define WH_KEYBOARD_LL 13
#define WM_KEYDOWN 0x100
#define WM_KEYUP 0x101
#define LLKHF_UP 0x80
#define MAX_HOOKS 8
typedef intptr_t (*HOOKPROC)(int code, intptr_t wparam, void *lparam);
typedef struct { uint32_t vkCode, scanCode, flags, time; uintptr_t dwExtraInfo; } KBDLLHOOKSTRUCT;
static HOOKPROC hooks[MAX_HOOKS];
static XRecordContext hook_context;
static uint8_t key_vk[256]; /* the Windows virtual-key code of each X key code */
static pthread_mutex_t hooks_lock = PTHREAD_MUTEX_INITIALIZER;

static uint8_t vk_of(KeySym s)
{
    static const struct { KeySym sym; uint8_t vk; } named[] = {
        { XK_BackSpace, 0x08 }, { XK_Tab, 0x09 }, { XK_Return, 0x0D }, { XK_Pause, 0x13 }, { XK_Escape, 0x1B },
        { XK_space, 0x20 }, { XK_Prior, 0x21 }, { XK_Next, 0x22 }, { XK_End, 0x23 }, { XK_Home, 0x24 },
        { XK_Print, 0x2C }, { XK_Insert, 0x2D }, { XK_Delete, 0x2E }, { XK_Shift_L, 0xA0 }, { XK_Shift_R, 0xA1 },
        { XK_Control_L, 0xA2 }, { XK_Control_R, 0xA3 }, { XK_Alt_L, 0xA4 }, { XK_Alt_R, 0xA5 } };
    if (s >= XK_a && s <= XK_z) return (uint8_t)('A' + (s - XK_a));
    if (s >= XK_0 && s <= XK_9) return (uint8_t)s;
    if (s >= XK_F1 && s <= XK_F24) return (uint8_t)(0x70 + (s - XK_F1));
    for (size_t i = 0; i < sizeof named / sizeof named[0]; i++)
        if (named[i].sym == s) return named[i].vk;
    return 0;
}

static void key_recorded(XPointer closure, XRecordInterceptData *data)
{
    HOOKPROC procs[MAX_HOOKS];
    int type = data->category == XRecordFromServer ? data->data[0] & 0x7f : 0;
    (void)closure;
    if (type == KeyPress || type == KeyRelease) {
        int up = type == KeyRelease;
        KBDLLHOOKSTRUCT info = { key_vk[data->data[1]], data->data[1], up ? LLKHF_UP : 0, (uint32_t)data->server_time, 0 };
        /* The hooks are called outside the lock, so a hook may wait for a thread that unhooks. */
        pthread_mutex_lock(&hooks_lock);
        memcpy(procs, hooks, sizeof procs);
        pthread_mutex_unlock(&hooks_lock);
        for (int i = 0; i < MAX_HOOKS; i++)
            if (procs[i]) procs[i](0, up ? WM_KEYUP : WM_KEYDOWN, &info);
    }
    XRecordFreeData(data);
}

/* Reads the recorded events on its own connection until the context is disabled. */
static void *record_keys(void *context)
{
    Display *d = XOpenDisplay(NULL);
    if (d) {
        XRecordEnableContext(d, (XRecordContext)(uintptr_t)context, key_recorded, NULL);
        XCloseDisplay(d);
    }
    return NULL;
}

void *SetWindowsHookEx(int type, HOOKPROC proc, void *module, uint32_t thread_id)
{
    Display *d = get_display();
    XRecordClientSpec clients = XRecordAllClients;
    XRecordRange *range;
    pthread_t thread;
    int slot = -1, min, max;
    (void)module; (void)thread_id;
    if (type != WH_KEYBOARD_LL || !proc || !d) return NULL;
    pthread_mutex_lock(&hooks_lock);
    if (!hook_context && (range = XRecordAllocRange())) {
        range->device_events.first = KeyPress;
        range->device_events.last = KeyRelease;
        hook_context = XRecordCreateContext(d, 0, &clients, 1, &range, 1);
        XFree(range);
        XDisplayKeycodes(d, &min, &max);
        for (int k = min; k <= max; k++) key_vk[k] = vk_of(XkbKeycodeToKeysym(d, (KeyCode)k, 0, 0));
        XSync(d, False);
        if (hook_context && !pthread_create(&thread, NULL, record_keys, (void *)(uintptr_t)hook_context)) pthread_detach(thread);
    }
    for (int i = 0; i < MAX_HOOKS && hook_context && slot < 0; i++)
        if (!hooks[i]) hooks[slot = i] = proc;
    pthread_mutex_unlock(&hooks_lock);
    return slot < 0 ? NULL : (void *)(intptr_t)(slot + 1);
}

/* With the last hook the recording ends. */
int UnhookWindowsHookEx(void *hook)
{
    Display *d = get_display();
    intptr_t slot = (intptr_t)hook - 1;
    int left = 0;
    if (slot < 0 || slot >= MAX_HOOKS || !d) return 0;
    pthread_mutex_lock(&hooks_lock);
    hooks[slot] = NULL;
    for (int i = 0; i < MAX_HOOKS; i++) left |= hooks[i] != NULL;
    if (!left && hook_context) {
        XRecordDisableContext(d, hook_context);
        XRecordFreeContext(d, hook_context);
        XFlush(d);
        hook_context = 0;
    }
    pthread_mutex_unlock(&hooks_lock);
    return 1;
}

intptr_t CallNextHookEx(void *hook, int code, intptr_t wparam, void *lparam)
{
    (void)hook; (void)code; (void)wparam; (void)lparam;
    return 0;
}

/* ---- shell32 ---- */

/* A UTF-16 string as UTF-8. */
static char *utf8(const uint16_t *s, size_t *consumed)
{
    size_t n = 0, o = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xd800 && c < 0xdc00 && i + 1 < n) c = 0x10000 + ((c - 0xd800) << 10) + (s[++i] - 0xdc00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xc0 | (c >> 6); out[o++] = 0x80 | (c & 0x3f); }
        else if (c < 0x10000) { out[o++] = 0xe0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3f); out[o++] = 0x80 | (c & 0x3f); }
        else { out = realloc(out, o + 5 + (n - i) * 3); out[o++] = 0xf0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3f); out[o++] = 0x80 | ((c >> 6) & 0x3f); out[o++] = 0x80 | (c & 0x3f); }
    }
    out[o] = 0;
    if (consumed) *consumed = n + 1;
    return out;
}

typedef struct {
    void *hwnd;
    uint32_t wFunc;
    const uint16_t *pFrom;
    const uint16_t *pTo;
    uint16_t fFlags;
    int32_t fAnyOperationsAborted;
    void *hNameMappings;
    const uint16_t *lpszProgressTitle;
} SHFILEOPSTRUCTW;

#define FO_DELETE 3
#define FOF_ALLOWUNDO 0x40

/* Deletes the files of the double-null-terminated list; with FOF_ALLOWUNDO they go to the trash. */
int SHFileOperation(SHFILEOPSTRUCTW *op)
{
    int result = 0;
    if (op->wFunc != FO_DELETE || !op->pFrom) return 0x78; /* only the delete is asked for */
    for (const uint16_t *p = op->pFrom; *p; ) {
        size_t used;
        char *path = utf8(p, &used);
        p += used;
        int done = 0;
        const char *home = getenv("HOME");
        if ((op->fFlags & FOF_ALLOWUNDO) && home) {
            const char *name = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
            char dir[2048], target[4096];
            const char *parts[] = { "/.local", "/.local/share", "/.local/share/Trash", "/.local/share/Trash/files" };
            for (int i = 0; i < 4; i++) {
                snprintf(dir, sizeof dir, "%s%s", home, parts[i]);
                mkdir(dir, 0700);
            }
            snprintf(target, sizeof target, "%s/%s", dir, name);
            done = rename(path, target) == 0;
        }
        if (!done && remove(path) != 0) result = 2;
        free(path);
    }
    op->fAnyOperationsAborted = 0;
    return result;
}

/* The shell's recent-documents list: accepted. */
void SHAddToRecentDocs(uint32_t flags, const void *path)
{
    (void)flags; (void)path;
}

/* ---- ole32 ---- */

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

/* Parses "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}" (UTF-16). */
int32_t CLSIDFromString(const uint16_t *text, GUID *guid)
{
    char *s = text ? utf8(text, NULL) : NULL;
    unsigned int b[8], d2, d3;
    unsigned long d1;
    int ok = s && sscanf(s, "{%8lx-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x}", &d1, &d2, &d3,
                         &b[0], &b[1], &b[2], &b[3], &b[4], &b[5], &b[6], &b[7]) == 11 && strlen(s) == 38;
    free(s);
    if (!ok) { memset(guid, 0, sizeof *guid); return (int32_t)0x800401F3; /* CO_E_CLASSSTRING */ }
    guid->Data1 = (uint32_t)d1;
    guid->Data2 = (uint16_t)d2;
    guid->Data3 = (uint16_t)d3;
    for (int i = 0; i < 8; i++) guid->Data4[i] = (uint8_t)b[i];
    return 0;
}

void *CoTaskMemAlloc(uint32_t size) { return malloc(size ? size : 1); }
void CoTaskMemFree(void *p) { free(p); }

/* ---- msvcrt: operator new and delete (bound by their decorated names through dllentry) ---- */

void *win_new(uint32_t size) { return malloc(size ? size : 1); }
void win_delete(void *p) { free(p); }

/* ---- kernel32 ---- */

/* An event handle is a signalled flag (int32) of the caller's; SetEvent raises it. */
int SetEvent(void *event)
{
    if (!event) return 0;
    __atomic_store_n((int32_t *)event, 1, __ATOMIC_SEQ_CST);
    return 1;
}

typedef struct {
    void *DebugInfo;
    int32_t LockCount;
    int32_t RecursionCount;
    void *OwningThread;
    void *LockSemaphore;
    uintptr_t SpinCount;
} CRITICAL_SECTION;

/* A recursive lock kept in the structure itself; a zeroed structure is an unlocked one. */
void EnterCriticalSection(CRITICAL_SECTION *cs)
{
    void *self = (void *)pthread_self();
    if (__atomic_load_n(&cs->OwningThread, __ATOMIC_SEQ_CST) == self) { cs->RecursionCount++; return; }
    void *none = NULL;
    while (!__atomic_compare_exchange_n(&cs->OwningThread, &none, self, 0, __ATOMIC_SEQ_CST, __ATOMIC_SEQ_CST)) {
        none = NULL;
        sched_yield();
    }
    cs->RecursionCount = 1;
}

void LeaveCriticalSection(CRITICAL_SECTION *cs)
{
    if (--cs->RecursionCount == 0) __atomic_store_n(&cs->OwningThread, NULL, __ATOMIC_SEQ_CST);
}
