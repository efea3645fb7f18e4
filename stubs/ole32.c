/* Stand-in for the native SreAPI COM component, which cannot be had here: not the component.
 * Built into libole32.so, it is what Mono loads for the runtime's CoCreateInstance import of
 * "ole32.dll". It serves the four creatable classes of src/ with the vtables declared there, one
 * connection point for _ISreAPIEvents per object, and reports every call it gets: for each
 * argument, API(DispId, argument, &answer) on each attached sink; a non-zero answer aborts the call.
 * Build: gcc -shared -fPIC -o stubs/libole32.so stubs/ole32.c */
#include <stddef.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { uint16_t vt, r1, r2, r3; union { void *p; int64_t i; void *rec[2]; } u; } VARIANT;

#define S_OK 0
#define E_NOTIMPL ((HRESULT) 0x80004001)
#define E_NOINTERFACE ((HRESULT) 0x80004002)
#define E_ABORT ((HRESULT) 0x80004004)
#define REGDB_E_CLASSNOTREG ((HRESULT) 0x80040154)
#define CONNECT_E_NOCONNECTION ((HRESULT) 0x80040200)
#define CONNECT_E_CANNOTCONNECT ((HRESULT) 0x80040202)
#define VT_BSTR 8
#define VT_DISPATCH 9

#define OLE_GUID(d1, d2, d3) { d1, d2, d3, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } }
static const GUID IID_IUnknown = OLE_GUID(0x00000000, 0, 0);
static const GUID IID_IDispatch = OLE_GUID(0x00020400, 0, 0);
static const GUID IID_IConnectionPointContainer = { 0xB196B284, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_IConnectionPoint = { 0xB196B286, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID__ISreAPIEvents = { 0x4553E93B, 0xB4C5, 0x47DD, { 0x99, 0x43, 0x54, 0xA8, 0x91, 0xC1, 0x67, 0x3F } };

typedef struct Obj Obj;
typedef struct { void *sink; uint32_t cookie; } Sink;
typedef struct { void **vtbl; Obj *obj; } Cp;
typedef struct { GUID clsid, iid; void **vtbl; } Class;

struct Obj {
    void **vtbl;        /* IUnknown, IDispatch, then the class's interface */
    void **cpc_vtbl;    /* IConnectionPointContainer */
    Cp cp;              /* the one connection point, for _ISreAPIEvents */
    const Class *cls;
    long refs;
    Sink *sinks;
    int nsinks;
    uint32_t next_cookie;
};

#define CALL(p, slot, type, ...) ((type) (*(void ***) (p))[slot])(p, ##__VA_ARGS__)
#define FROM_CPC(p) ((Obj *) ((char *) (p) - offsetof(Obj, cpc_vtbl)))

static int same(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

static uint32_t obj_addref(Obj *o) { return ++o->refs; }

static uint32_t obj_release(Obj *o)
{
    long refs = --o->refs;
    if (refs == 0) {
        for (int i = 0; i < o->nsinks; i++)
            CALL(o->sinks[i].sink, 2, uint32_t (*)(void *));
        free(o->sinks);
        free(o);
    }
    return refs;
}

static HRESULT obj_qi(Obj *o, const GUID *iid, void **ppv)
{
    if (same(iid, &IID_IUnknown) || same(iid, &IID_IDispatch) || same(iid, &o->cls->iid))
        *ppv = &o->vtbl;
    else if (same(iid, &IID_IConnectionPointContainer))
        *ppv = &o->cpc_vtbl;
    else {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    obj_addref(o);
    return S_OK;
}

static HRESULT notimpl(void) { return E_NOTIMPL; }

/* Each argument in turn goes to each sink in Advise order; a non-zero answer stops the call. */
static HRESULT report(Obj *o, uint32_t dispid, const VARIANT *args, int n)
{
    for (int a = 0; a < n; a++)
        for (int i = 0; i < o->nsinks; i++) {
            uint32_t answer = 0;
            CALL(o->sinks[i].sink, 7, HRESULT (*)(void *, uint32_t, VARIANT, uint32_t *), dispid, args[a], &answer);
            if (answer != 0)
                return E_ABORT;
        }
    return S_OK;
}

static HRESULT report_one(Obj *o, uint32_t dispid, uint16_t vt, void *p)
{
    VARIANT v = { vt };
    v.u.p = p;
    return report(o, dispid, &v, 1);
}

static HRESULT Populate(Obj *o, void *pIData) { return report_one(o, 1, VT_DISPATCH, pIData); }
static HRESULT Get(Obj *o, void *pIData) { return report_one(o, 2, VT_DISPATCH, pIData); }
static HRESULT Add(Obj *o, VARIANT oData) { return report(o, 3, &oData, 1); }
static HRESULT Add2(Obj *o, void *pIData) { return report_one(o, 4, VT_DISPATCH, pIData); }
static HRESULT GetActiveDriversMissingFromSrd(Obj *o, void *sSrdRootPath) { return report_one(o, 6, VT_BSTR, sSrdRootPath); }

static HRESULT MineAndInject(Obj *o, void *sSymPlat, void *sWindowsRootPath)
{
    VARIANT v[2] = { { VT_BSTR }, { VT_BSTR } };
    v[0].u.p = sSymPlat;
    v[1].u.p = sWindowsRootPath;
    return report(o, 10, v, 2);
}

#define IUNKNOWN_IDISPATCH obj_qi, obj_addref, obj_release, notimpl, notimpl, notimpl, notimpl
/* The interface methods in src/'s declaration order. */
static void *vtbl_driver_info[] = { IUNKNOWN_IDISPATCH, Get, Populate };
static void *vtbl_driver_info_list[] = { IUNKNOWN_IDISPATCH, Add2, GetActiveDriversMissingFromSrd, MineAndInject, Add, Get, Populate };
static void *vtbl_err_info[] = { IUNKNOWN_IDISPATCH, Populate };
static void *vtbl_hardware_info[] = { IUNKNOWN_IDISPATCH, Get, Populate };

static const Class classes[] = {
    { { 0x23CD35FF, 0x6438, 0x41CD, { 0xBA, 0x2E, 0xBB, 0x80, 0x30, 0x03, 0xE9, 0xEA } },
      { 0xE68DFB17, 0xE364, 0x4B09, { 0xB3, 0x6D, 0x18, 0x6C, 0xC2, 0xB9, 0x53, 0x31 } }, vtbl_driver_info },
    { { 0xE58CD894, 0x8650, 0x409A, { 0xA9, 0x74, 0xC1, 0x73, 0xC1, 0x54, 0x14, 0xE4 } },
      { 0x0D2E674F, 0xFA59, 0x47C1, { 0xBE, 0xA7, 0x66, 0x80, 0x36, 0x61, 0x42, 0x7B } }, vtbl_driver_info_list },
    { { 0x5DCB1292, 0xFCD9, 0x48F5, { 0x9C, 0x2E, 0xDC, 0xA2, 0x02, 0x06, 0x31, 0x1B } },
      { 0xB737D216, 0xD796, 0x41DF, { 0xAF, 0x78, 0x68, 0x42, 0x9E, 0x8B, 0x3D, 0x79 } }, vtbl_err_info },
    { { 0x4037FE7C, 0x98D4, 0x4B7F, { 0x81, 0x35, 0x21, 0xB4, 0x45, 0xF5, 0x95, 0xED } },
      { 0x43F91D50, 0x0BD1, 0x4A83, { 0xAC, 0xA6, 0x17, 0xBF, 0x56, 0x70, 0x1F, 0xC7 } }, vtbl_hardware_info },
};

/* IConnectionPointContainer */
static HRESULT cpc_qi(void *p, const GUID *iid, void **ppv) { return obj_qi(FROM_CPC(p), iid, ppv); }
static uint32_t cpc_addref(void *p) { return obj_addref(FROM_CPC(p)); }
static uint32_t cpc_release(void *p) { return obj_release(FROM_CPC(p)); }

static HRESULT cpc_find(void *p, const GUID *iid, void **ppCP)
{
    Obj *o = FROM_CPC(p);
    if (!same(iid, &IID__ISreAPIEvents)) {
        *ppCP = NULL;
        return CONNECT_E_NOCONNECTION;
    }
    *ppCP = &o->cp;
    obj_addref(o);
    return S_OK;
}

static void *vtbl_cpc[] = { cpc_qi, cpc_addref, cpc_release, notimpl, cpc_find };

/* IConnectionPoint: its own identity, keeping its object alive */
static uint32_t cp_addref(Cp *cp) { return obj_addref(cp->obj); }
static uint32_t cp_release(Cp *cp) { return obj_release(cp->obj); }

static HRESULT cp_qi(Cp *cp, const GUID *iid, void **ppv)
{
    if (!same(iid, &IID_IUnknown) && !same(iid, &IID_IConnectionPoint)) {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    *ppv = cp;
    cp_addref(cp);
    return S_OK;
}

static HRESULT cp_advise(Cp *cp, void *unk, uint32_t *cookie)
{
    Obj *o = cp->obj;
    void *sink = NULL;
    if (CALL(unk, 0, HRESULT (*)(void *, const GUID *, void **), &IID__ISreAPIEvents, &sink) != S_OK || !sink)
        return CONNECT_E_CANNOTCONNECT;
    o->sinks = realloc(o->sinks, (o->nsinks + 1) * sizeof(Sink));
    o->sinks[o->nsinks].sink = sink;
    o->sinks[o->nsinks].cookie = *cookie = ++o->next_cookie;
    o->nsinks++;
    return S_OK;
}

static HRESULT cp_unadvise(Cp *cp, uint32_t cookie)
{
    Obj *o = cp->obj;
    for (int i = 0; i < o->nsinks; i++)
        if (o->sinks[i].cookie == cookie) {
            void *sink = o->sinks[i].sink;
            memmove(&o->sinks[i], &o->sinks[i + 1], (o->nsinks - i - 1) * sizeof(Sink));
            o->nsinks--;
            CALL(sink, 2, uint32_t (*)(void *));
            return S_OK;
        }
    return CONNECT_E_NOCONNECTION;
}

static void *vtbl_cp[] = { cp_qi, cp_addref, cp_release, notimpl, notimpl, cp_advise, cp_unadvise, notimpl };

HRESULT CoCreateInstance(const GUID *rclsid, void *outer, uint32_t context, const GUID *riid, void **ppv)
{
    *ppv = NULL;
    for (size_t c = 0; c < sizeof(classes) / sizeof(classes[0]); c++)
        if (same(rclsid, &classes[c].clsid)) {
            Obj *o = calloc(1, sizeof(Obj));
            o->vtbl = classes[c].vtbl;
            o->cpc_vtbl = vtbl_cpc;
            o->cp.vtbl = vtbl_cp;
            o->cp.obj = o;
            o->cls = &classes[c];
            o->refs = 1;
            HRESULT hr = obj_qi(o, riid, ppv);
            obj_release(o);
            return hr;
        }
    return REGDB_E_CLASSNOTREG;
}
