/* Stand-in for the DVR SDK CybeRix.dll that 009 (CybeRix.CSharpWrapper.VideoSearch) calls through P/Invoke.
   Built with gcc into libCybeRix.so beside the wrapper assembly. It keeps small in-memory units read at
   VELNERIO_SDKInitialize from the file that the environment variable CYBERIX_UNIT_FILE names (format: unit.txt
   beside this file). Cameras are numbered 1..16 in scalar arguments and 0..15 in arrays. Structs and strings
   follow the wrapper's declarations as Mono marshals them on Linux (1-byte chars, natural alignment). */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef unsigned char B;
typedef unsigned short US;
typedef unsigned U;
typedef struct { char ip[65]; US port; char user[65], pass[65], domain[129]; } UI;
typedef struct { int y, mo, d, h, mi, s, dst; } SYNCT;
typedef struct { char name[65]; int pin; U priv; } USR;
typedef struct { char name[129], ver[20]; int tzd; B recmode, recstate; US recrate; U span, total, rem; B ncams, ntsc, schedmode, ipsrc;
                 U maxcams, aggr; B ratemode; int lic; char licver[20]; int mainp, livep, evp; short naudio, ntext, secmode;
                 U term, ccflag; int liveperm, maxlive; U baseimg; } USTAT;
typedef struct { char name[11]; B conn, always; U q, eq, cq, ecq, sens, csens, state, pre; B alarmed, stopped, seq; U tool, fps; } CSTAT;
typedef struct { B conn, always; U q, eq, cq, ecq, sens, csens, state, pre; B alarmed, stopped, seq; U tool, fps; } RCSTAT;
typedef struct { char name[129]; B ipsrc, maxcams; int lic; char licver[20]; int mainp, livep, evp; short naudio, ntext, secmode;
                 U term, ccflag; int liveperm, maxlive; U baseimg; } RUNIT;
typedef struct { char name[11]; int assign, res, q, sens, maxrate; B bwon; int bw; char iptype[129], server[129]; } CAMSET;
typedef struct { B mode; int days[16]; B en[16]; int all, h, m; } LIFE;
typedef struct { int dwell; B lock, overlay; US pbmode, ovpos; B v2[4], v3[9], v4[16], playmon; US callmode, touch; B callpreset;
                 short callcam; U vacd; } DISP;
typedef struct { int y, m, d; } HOL;
typedef struct { int dsh, dsm, nsh, nsm, res; US q; int sens; } REGS;
typedef struct { B incwe, inchol; int first, last; B wes, wee; int wsh, wsm, weh, wem; B hs, he; int hsh, hsm, heh, hem; } CUSTS;
typedef struct { US type; float start, end; US q; int sens; B r320; int res, pre; } SLIST;
typedef struct { float min[16], norm[16], alarm[16]; B pinned[16]; int cam; } RATE;
typedef struct { int n, a, s; } AUTOR;
typedef struct { int dur, sens, res; US q; char names[16][11]; US pol[16]; U recdur[16]; B latch, out, disp, loss, msg; } ALARMS;
typedef struct { char disp[257], prog[257]; } HINFO;
typedef struct { short addr; char port[257]; short mon; } STDCONF;
typedef struct { B found; char prog[257], serial[257]; short addr, mon; char user[65], pass[65]; short secure; B ad168; } CHCONF;

typedef int (*CONN)(const char *, int, void *);
typedef int (*CERR)(const char *, int, const char *, int, void *);
typedef int (*ALRM)(const char *, int, short, const char *, int, const char *, int, void *);
typedef int (*APOS)(const char *, int, short, const char *, int, const char *, int, const char *, int, int, int, int,
                    const char *, int, void *);
typedef int (*XML)(const char *, int, const char *, int, void *);
typedef int (*SYSEV)(const char *, int, U, const char *, int, const char *, int, void *);
typedef int (*USRCB)(USR *, void *);
typedef int (*IPDEV)(const char *, int, void *);
typedef int (*HOLCB)(HOL *, int, void *);
typedef int (*RATECB)(float, void *);
typedef int (*CLIPCB)(const char *, int, const char *, int, int, void *);
typedef int (*ERRCB)(const char *, int, void *);
typedef int (*DONECB)(void *);
typedef int (*PROGCB)(int, int, void *);

typedef struct { int cam, x0, y0, x1, y1; char start[40], end[40]; } CLIP;
typedef struct {
    char ip[65], user[65], pass[65], name[129], ver[20], ports[257]; US port; int tz, tzd, status, inited, notify, nport, ncams;
    time_t off, alarmed[16]; short audio[16]; int recmode, reclimit, ratemode, covert, term, secmode, gain[16], assoc[16];
    CAMSET cam[16]; B present[16]; RATE rate; AUTOR autor; LIFE life; DISP disp; ALARMS alarm; REGS reg; CUSTS cust;
    SLIST sl[16][3][49]; int segs[16][3]; HOL hol[32]; B holused[32]; USR users[32]; int nusers; HINFO h[8]; int nh;
    CHCONF hc[16]; U ccflag; B recstate; CLIP clip[64]; int nclips;
    CONN onconn, ondisc; CERR onerr; SYSEV sysev; ALRM abegin, aend; void *para;
} UNIT;
typedef struct { int id, active, cancel, n, cand[64]; B hit[64]; UNIT *u; CLIPCB clip; ERRCB err; DONECB done; PROGCB prog; void *para; } SESS;

static UNIT units[4];
static int nunits, sdk, timeouts[2], lastid;
static U refresh;
static SESS ss[16];
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static CONN gconn, gdisc; static CERR gerr; static ALRM gbegin, gend; static APOS gpos; static XML gaxml, gunexp, gsxml; static SYSEV gsys;
#define L() pthread_mutex_lock(&mu)
#define UL() pthread_mutex_unlock(&mu)
#define CP(d, s) (strncpy(d, s, sizeof(d) - 1), d[sizeof(d) - 1] = 0)
#define GET0(n) UNIT *u; int rc_ = look(pi, &u, n); if (rc_ != 1) return rc_
#define GET GET0(1)
#define CAM(c) if ((c) < 1 || (c) > 16 || !u->present[(c) - 1]) return -200

static UNIT *byaddr(const char *ip, int port)
{
    for (int i = 0; i < nunits; i++)
        if (!strcmp(units[i].ip, ip) && (port < 0 || units[i].port == port)) return &units[i];
    return 0;
}

/* 1, or the SDK's error code: SDK down, unit unknown, credentials refused, unit not initialised */
static int look(const UI *pi, UNIT **pu, int needinit)
{
    if (sdk != 1) return sdk ? -12 : -11;
    UNIT *u = *pu = byaddr(pi->ip, pi->port);
    if (!u) return -7;
    if (strcmp(u->user, pi->user) || strcmp(u->pass, pi->pass)) return -208;
    return needinit && !u->inited ? -16 : 1;
}

static char *stamp(time_t t, char *b)
{
    struct tm tm;
    gmtime_r(&t, &tm);
    strftime(b, 40, "%Y-%m-%dT%H:%M:%SZ", &tm);
    return b;
}

static long long secs(const char *s)
{
    struct tm tm = {0};
    if (!s || sscanf(s, "%d-%d-%d%*c%d:%d:%d", &tm.tm_year, &tm.tm_mon, &tm.tm_mday, &tm.tm_hour, &tm.tm_min, &tm.tm_sec) != 6) return -1;
    tm.tm_year -= 1900; tm.tm_mon--;
    return timegm(&tm);
}

static int load(const char *path)
{
    FILE *f = fopen(path, "r");
    char line[512], s1[257], s2[129], s3[129];
    int a, b, c;
    U pr;
    UNIT *u = 0;
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        if (sscanf(line, "unit %64s %d %64s %64s", s1, &a, s2, s3) == 4 && nunits < 4) {
            u = &units[nunits++];
            CP(u->ip, s1); u->port = a; CP(u->user, s2); CP(u->pass, s3);
            for (int i = 0; i < 16; i++) u->assoc[i] = -1;
        } else if (!u) continue;
        else if (sscanf(line, "name %128[^\n]", s1) == 1) CP(u->name, s1);
        else if (sscanf(line, "version %19s", s1) == 1) CP(u->ver, s1);
        else if (sscanf(line, "timezone %d %d", &a, &b) == 2) u->tz = a, u->tzd = b;
        else if (sscanf(line, "ports %256s", s1) == 1) CP(u->ports, s1);
        else if (sscanf(line, "camera %d %10s %d %d", &a, s1, &b, &c) == 4 && a >= 1 && a <= 16) {
            u->present[a - 1] = 1; u->ncams++; CP(u->cam[a - 1].name, s1); u->cam[a - 1].maxrate = b; u->audio[a - 1] = c;
        } else if (sscanf(line, "user %64s %d %u", s1, &a, &pr) == 3 && u->nusers < 32) {
            USR *r = &u->users[u->nusers++];
            CP(r->name, s1); r->pin = a; r->priv = pr;
        } else if (sscanf(line, "handler %128s %128[^\n]", s1, s2) == 2 && u->nh < 8) {
            CP(u->h[u->nh].prog, s1); CP(u->h[u->nh].disp, s2); u->nh++;
        } else if (u->nclips < 64) {
            CLIP *k = &u->clip[u->nclips];
            if (sscanf(line, "clip %d %39s %39s %d %d %d %d", &k->cam, k->start, k->end, &k->x0, &k->y0, &k->x1, &k->y1) == 7) u->nclips++;
        }
    }
    fclose(f);
    return 1;
}

/* --- SDK lifetime --- */
int VELNERIO_SDKInitialize(int nTimeOut, const char *szTrace, int nLevel)
{
    const char *path = getenv("CYBERIX_UNIT_FILE");
    L();
    if (sdk != 1) {
        memset(units, 0, sizeof units); nunits = 0;
        timeouts[0] = timeouts[1] = nTimeOut;
        sdk = !path || load(path) ? 1 : 0;
    }
    UL();
    return sdk == 1 ? 1 : -13;
}

int VELNERIO_SDKUnInitialize(void)
{
    if (sdk != 1) return -11;
    L();
    for (int i = 0; i < 16; i++) ss[i].cancel = 1;
    for (int i = 0; i < nunits; i++) units[i].inited = 0;
    sdk = 2;
    UL();
    return 1;
}

int VELNERIO_SetTimeout(int ms, int type)
{
    if (type < 0 || type > 1 || ms <= 0) return -200;
    timeouts[type] = ms;
    return 1;
}

int VELNERIO_SetRefreshUnitInterval(U sec) { refresh = sec; return 1; }

/* --- unit session and connection events --- */
#define REG(name, T, var) int VELNERIO_Register##name##Callback(T cb) { var = cb; return 1; }
REG(OnConnected, CONN, gconn) REG(OnDisconnected, CONN, gdisc) REG(OnConnectError, CERR, gerr) REG(AlarmBegin, ALRM, gbegin)
REG(AlarmEnd, ALRM, gend) REG(AlarmPosInfo, APOS, gpos) REG(AlarmXML, XML, gaxml) REG(UnexpectedXML, XML, gunexp)
REG(SystemXML, XML, gsxml) REG(SystemEvent, SYSEV, gsys)

static void conn(UNIT *u, CONN g, CONN own)
{
    if (g) g(u->ip, strlen(u->ip), u->para);
    if (own) own(u->ip, strlen(u->ip), u->para);
}

int VELNERIO_UnitInitialize(UI *pi)
{
    UNIT *u;
    int rc = look(pi, &u, 0);
    const char *why = rc == -7 ? "unit not found" : rc == -208 ? "invalid user name or password" : 0;
    if (why) {
        void *para = u ? u->para : 0;
        if (gerr) gerr(pi->ip, strlen(pi->ip), why, strlen(why), para);
        if (u && u->onerr) u->onerr(pi->ip, strlen(pi->ip), why, strlen(why), para);
    }
    if (rc != 1 || u->inited) return rc;
    u->inited = u->status = 1;
    conn(u, gconn, u->onconn);
    return 1;
}

int VELNERIO_UnitUnInitialize(UI *pi)
{
    GET;
    u->inited = 0; u->status = 2;
    conn(u, gdisc, u->ondisc);
    return 1;
}

int VELNERIO_GetCommunicationStatus(UI *pi, int *st) { GET0(0); *st = u->status; return 1; }
int VELNERIO_RegisterUserPtr(UI *pi, void *p) { GET0(0); u->para = p; return 1; }

int VELNERIO_RegisterUserPtrAll(UI *pi, CONN c, CONN d, CERR e, SYSEV s, ALRM ab, ALRM ae, void *p)
{
    GET0(0);
    u->onconn = c; u->ondisc = d; u->onerr = e; u->sysev = s; u->abegin = ab; u->aend = ae; u->para = p;
    return 1;
}

/* --- unit and camera status, the clock --- */
#define CAMFILL(d, i) (d)->conn = u->present[i], (d)->always = u->recmode == 0, (d)->q = u->cam[i].q, (d)->sens = u->cam[i].sens, \
    (d)->state = u->recstate, (d)->alarmed = u->alarmed[i] > 0, (d)->fps = (U)u->rate.norm[i]
#define UFILL(d) CP((d)->name, u->name), CP((d)->licver, u->ver), (d)->ipsrc = ipsrc(u), (d)->lic = 1, (d)->mainp = u->port, \
    (d)->livep = u->port + 1, (d)->evp = u->port + 2, (d)->naudio = naudio(u), (d)->secmode = u->secmode, (d)->term = u->term, \
    (d)->ccflag = u->ccflag, (d)->liveperm = 1, (d)->maxlive = 4

static int ipsrc(UNIT *u) { for (int i = 0; i < 16; i++) if (u->cam[i].iptype[0]) return 1; return 0; }
static int naudio(UNIT *u) { int n = 0; for (int i = 0; i < 16; i++) n += u->audio[i] > 0; return n; }

int VELNERIO_GetUnitCamStatus(UI *pi, USTAT *st, CSTAT *cs)
{
    GET;
    memset(st, 0, sizeof *st);
    UFILL(st);
    CP(st->ver, u->ver); st->tzd = u->tzd; st->recmode = u->recmode; st->recstate = u->recstate; st->recrate = u->autor.n;
    st->ncams = u->ncams; st->ntsc = 1; st->maxcams = 16; st->ratemode = u->ratemode;
    for (int i = 0; i < 16; i++) {
        memset(&cs[i], 0, sizeof cs[i]); CP(cs[i].name, u->cam[i].name); CAMFILL(&cs[i], i);
        st->aggr += (U)u->rate.norm[i];
    }
    return 1;
}

int VELNERIO_GetRemoteUnitInfo(UI *pi, RUNIT *r) { GET; memset(r, 0, sizeof *r); UFILL(r); r->maxcams = 16; return 1; }

int VELNERIO_GetRemoteCamStatus(UI *pi, RCSTAT *cs)
{
    GET;
    for (int i = 0; i < 16; i++) { memset(&cs[i], 0, sizeof cs[i]); CAMFILL(&cs[i], i); }
    return 1;
}

int VELNERIO_GetIntellexCurrentTime(const char *ip, int *tz, int *y, int *mo, int *d, int *h, int *mi, int *s, int port)
{
    if (sdk != 1) return -11;
    UNIT *u = byaddr(ip ? ip : "", port);
    if (!u) return -7;
    time_t t = time(0) + u->off;
    struct tm tm;
    gmtime_r(&t, &tm);
    *tz = u->tz; *y = tm.tm_year + 1900; *mo = tm.tm_mon + 1; *d = tm.tm_mday; *h = tm.tm_hour; *mi = tm.tm_min; *s = tm.tm_sec;
    return 1;
}

static void sysevent(UNIT *u, U id, const char *msg)
{
    char t[40], x[300];
    stamp(time(0) + u->off, t);
    if (gsys) gsys(u->ip, strlen(u->ip), id, t, strlen(t), msg, strlen(msg), u->para);
    if (u->sysev) u->sysev(u->ip, strlen(u->ip), id, t, strlen(t), msg, strlen(msg), u->para);
    snprintf(x, sizeof x, "<SystemEvent ip=\"%s\" id=\"%u\" time=\"%s\">%s</SystemEvent>", u->ip, id, t, msg);
    if (u->notify && gsxml) gsxml(u->ip, strlen(u->ip), x, strlen(x), u->para);
}

int VELNERIO_SyncTime(UI *pi, SYNCT t, short *st)
{
    struct tm tm = { .tm_year = t.y - 1900, .tm_mon = t.mo - 1, .tm_mday = t.d, .tm_hour = t.h, .tm_min = t.mi, .tm_sec = t.s };
    *st = 3;
    GET;
    if (t.mo < 1 || t.mo > 12 || t.d < 1 || t.d > 31) return -200;
    u->off = timegm(&tm) - time(0);
    *st = 2;
    sysevent(u, 2, "Time synchronized");
    return 1;
}

/* --- recording mode, rates, retention --- */
int VELNERIO_BeginRecording(UI *pi) { GET; u->recstate = 1; sysevent(u, 1, "Recording started"); return 1; }
int VELNERIO_GetRecordMode(UI *pi, int *m, int *l) { GET; *m = u->recmode; *l = u->reclimit; return 1; }
int VELNERIO_SetRecordMode(UI *pi, int m, int l) { GET; u->recmode = m; u->reclimit = l; return 1; }
int VELNERIO_GetRateMode(UI *pi, int *m) { GET; *m = u->ratemode; return 1; }

int VELNERIO_GetCamRateInfoBase(UI *pi, RATE *r, float *caps)
{
    GET;
    int c = r->cam;
    *r = u->rate; r->cam = c;
    for (int i = 0; i < 16; i++) caps[i] = u->cam[i].maxrate;
    return 1;
}

/* the valid rates of camera r->cam (1..16): its top rate halved down to 1 */
int VELNERIO_GetCamRateInfo(UI *pi, RATE *r, float *caps, RATECB cb, void *p)
{
    int c = r->cam, rc = VELNERIO_GetCamRateInfoBase(pi, r, caps);
    if (rc == 1 && cb && c >= 1 && c <= 16)
        for (float f = caps[c - 1]; f >= 1; f /= 2) cb(f, p);
    return rc;
}

int VELNERIO_SetCamRateInfo(UI *pi, RATE *r)
{
    GET;
    for (int i = 0; i < 16; i++)
        if (r->min[i] > r->norm[i] || r->norm[i] > u->cam[i].maxrate || r->alarm[i] > u->cam[i].maxrate) return -200;
    u->rate = *r;
    return 1;
}

#define PAIR(name, T, field) int VELNERIO_Get##name(UI *pi, T *p) { GET; *p = u->field; return 1; } \
                             int VELNERIO_Set##name(UI *pi, T *p) { GET; u->field = *p; return 1; }
PAIR(AutoRateInfo, AUTOR, autor) PAIR(DataLifetime, LIFE, life) PAIR(DisplayInfo, DISP, disp) PAIR(AlarmSettings, ALARMS, alarm)
PAIR(RegularScheduleInfo, REGS, reg) PAIR(CustomScheduleInfo, CUSTS, cust)

/* --- camera configuration and display --- */
int VELNERIO_GetCameraSettingsBase(UI *pi, CAMSET *c) { GET; memcpy(c, u->cam, sizeof u->cam); return 1; }

int VELNERIO_GetCameraSettings(UI *pi, CAMSET *c, IPDEV cb, void *p)
{
    char b[300];
    int rc = VELNERIO_GetCameraSettingsBase(pi, c);
    for (int i = 0; rc == 1 && cb && i < 16; i++)
        if (c[i].iptype[0]) cb(b, snprintf(b, sizeof b, "camera=%d;type=%s;server=%s", i + 1, c[i].iptype, c[i].server), p);
    return rc;
}

int VELNERIO_SetCameraSettings(UI *pi, CAMSET *c)
{
    GET;
    for (int i = 0; i < 16; i++) if (c[i].maxrate < 0 || c[i].res < 0 || c[i].res > 14) return -200;
    memcpy(u->cam, c, sizeof u->cam);
    return 1;
}

int VELNERIO_GetCamNames(UI *pi, char (*n)[11]) { GET; for (int i = 0; i < 16; i++) CP(n[i], u->cam[i].name); return 1; }
int VELNERIO_SetCamNames(UI *pi, char (*n)[11]) { GET; for (int i = 0; i < 16; i++) CP(u->cam[i].name, n[i]); return 1; }
int VELNERIO_GetCamCovertFlags(UI *pi, int *f) { GET; *f = u->covert; return 1; }
int VELNERIO_SetCamCovertFlags(UI *pi, int f) { GET; u->covert = f; return 1; }
int VELNERIO_GetCamGainModes(UI *pi, int *m) { GET; memcpy(m, u->gain, sizeof u->gain); return 1; }
int VELNERIO_SetCamGainModes(UI *pi, int *m) { GET; memcpy(u->gain, m, sizeof u->gain); return 1; }
int VELNERIO_GetCamTermination(UI *pi, int *t) { GET; *t = u->term; return 1; }
int VELNERIO_SetCamTermination(UI *pi, int t) { GET; u->term = t; return 1; }
int VELNERIO_GetAudioAssociations(UI *pi, short *a) { GET; memcpy(a, u->audio, sizeof u->audio); return 1; }

/* --- camera-control (PTZ) handlers --- */
int VELNERIO_GetNumCameraControlHandlers(UI *pi, int *n) { GET; *n = u->nh; return 1; }

int VELNERIO_GetCameraControlHandlerInfo(UI *pi, int id, HINFO *h)
{
    GET;
    if (id < 0 || id >= u->nh) return -200;
    *h = u->h[id];
    return 1;
}

int VELNERIO_AssociateCameraControlHandler(UI *pi, short cam, int id)
{
    GET; CAM(cam);
    if (id < 0 || id >= u->nh) return -200;
    u->assoc[cam - 1] = id;
    return 1;
}

int VELNERIO_DisassociateCameraControlHandler(UI *pi, short cam) { GET; CAM(cam); u->assoc[cam - 1] = -1; return 1; }
int VELNERIO_GetCameraControlAssociation(UI *pi, short cam, int *id) { GET; CAM(cam); *id = u->assoc[cam - 1]; return 1; }
int VELNERIO_GetCameraControlAvailablePorts(UI *pi, char *p) { GET; strcpy(p, u->ports); return 1; }

int VELNERIO_GetCameraControlStandardConfigurationInfo(UI *pi, short cam, STDCONF *s)
{
    GET; CAM(cam);
    CHCONF *h = &u->hc[cam - 1];
    s->addr = h->addr; CP(s->port, h->serial); s->mon = h->mon;
    return 1;
}

int VELNERIO_SetCameraControlStandardConfigurationInfo(UI *pi, short cam, STDCONF *s)
{
    GET; CAM(cam);
    CHCONF *h = &u->hc[cam - 1];
    h->addr = s->addr; CP(h->serial, s->port); h->mon = s->mon;
    return 1;
}

/* marks the cameras that have a handler as validated */
int VELNERIO_SaveCameraControlConfiguration(UI *pi)
{
    GET;
    u->ccflag = 0;
    for (int i = 0; i < 16; i++) if (u->assoc[i] >= 0) u->ccflag |= 1u << i;
    return 1;
}

int VELNERIO_GetCamHandlers(UI *pi, CHCONF *c)
{
    GET;
    for (int i = 0; i < 16; i++) {
        c[i] = u->hc[i];
        c[i].found = u->assoc[i] >= 0;
        CP(c[i].prog, c[i].found ? u->h[u->assoc[i]].prog : "");
    }
    return 1;
}

int VELNERIO_GetCamHandlerConfig(UI *pi, CHCONF *c) { return VELNERIO_GetCamHandlers(pi, c); }
int VELNERIO_SetCamHandlerConfig(UI *pi, CHCONF *c) { GET; memcpy(u->hc, c, sizeof u->hc); return 1; }

/* also (dis)associates each camera with the handler its program id names */
int VELNERIO_SetCamHandlers(UI *pi, CHCONF *c)
{
    GET;
    int a[16];
    for (int i = 0; i < 16; i++) {
        a[i] = -1;
        for (int k = 0; k < u->nh; k++) if (!strcmp(c[i].prog, u->h[k].prog)) a[i] = k;
        if (c[i].prog[0] && a[i] < 0) return -200;
    }
    memcpy(u->assoc, a, sizeof a);
    return VELNERIO_SetCamHandlerConfig(pi, c);
}

/* --- alarms --- */
static UNIT *listener(const char *ip) { return sdk == 1 && ip ? byaddr(ip, -1) : 0; }

int VELNERIO_StartAlarmNotification(const char *ip, short port)
{
    UNIT *u = listener(ip);
    if (!u) return sdk == 1 ? -7 : -11;
    if (u->notify) return -206;
    u->notify = 1; u->nport = port;
    return 1;
}

int VELNERIO_EndAlarmNotificationEx(const char *ip, short port)
{
    UNIT *u = listener(ip);
    if (!u || !u->notify || (port && u->nport != port)) return -207;
    u->notify = 0;
    return 1;
}

int VELNERIO_EndAlarmNotification(const char *ip) { return VELNERIO_EndAlarmNotificationEx(ip, 0); }

int VELNERIO_GetAlarmNotifyStatusEx(const char *ip, short port, int *st)
{
    UNIT *u = listener(ip);
    if (!u) return sdk == 1 ? -7 : -11;
    *st = u->notify && (!port || u->nport == port);
    return 1;
}

int VELNERIO_GetAlarmNotifyStatus(const char *ip, int *st) { return VELNERIO_GetAlarmNotifyStatusEx(ip, 0, st); }

typedef struct { UNIT *u; short cam, dur; time_t begin; } ALARM;

static void ring(ALARM *a, int end)
{
    UNIT *u = a->u;
    char t0[40], t1[40], x[300];
    const char *ip = u->ip, *ty = "Manual";
    int n = strlen(ip);
    time_t now = time(0) + u->off;
    ALRM g = end ? gend : gbegin, own = end ? u->aend : u->abegin;
    stamp(a->begin, t0); stamp(now, t1);
    if (g) g(ip, n, a->cam, t1, strlen(t1), ty, 6, u->para);
    if (own) own(ip, n, a->cam, t1, strlen(t1), ty, 6, u->para);
    if (!u->notify) return;
    snprintf(x, sizeof x, "<Alarm ip=\"%s\" camera=\"%d\" type=\"%s\" state=\"%s\" time=\"%s\"/>", ip, a->cam, ty, end ? "end" : "begin", t1);
    if (gaxml) gaxml(ip, n, x, strlen(x), u->para);
    if (end && gpos) gpos(ip, n, a->cam, t0, strlen(t0), t0, strlen(t0), t1, strlen(t1), (int)a->begin, (int)a->begin, (int)now, ty, 6, u->para);
}

static void *alarmend(void *p)
{
    ALARM *a = p;
    sleep(a->dur);
    L();
    int live = sdk == 1 && a->u->alarmed[a->cam - 1] == a->begin + a->dur;
    if (live) a->u->alarmed[a->cam - 1] = 0;
    UL();
    if (live) ring(a, 1);
    free(a);
    return 0;
}

/* raises the alarm now and ends it after sDuration seconds */
int VELNERIO_GenerateAlarm(UI *pi, short cam, short dur)
{
    pthread_t t;
    GET; CAM(cam);
    if (dur < 0) return -200;
    ALARM *a = malloc(sizeof *a);
    *a = (ALARM){ u, cam, dur, time(0) + u->off };
    u->alarmed[cam - 1] = a->begin + dur;
    ring(a, 0);
    pthread_create(&t, 0, alarmend, a);
    pthread_detach(t);
    return 1;
}

/* --- security and users --- */
static USR *user(UNIT *u, const char *name, int pin)
{
    for (int i = 0; i < u->nusers; i++)
        if (name ? !strcmp(u->users[i].name, name) : u->users[i].pin == pin) return &u->users[i];
    return 0;
}

int VELNERIO_EnableSecurity(UI *pi, int on, int pin)
{
    GET;
    if (!user(u, 0, pin)) return -10;
    u->secmode = on != 0;
    return 1;
}

int VELNERIO_GetSecurityMode(UI *pi, int *m) { GET; *m = u->secmode; return 1; }

int VELNERIO_GetUserPrivilege(UI *pi, int pin, U *p)
{
    GET;
    USR *r = user(u, 0, pin);
    if (!r) return -200;
    *p = r->priv;
    return 1;
}

int VELNERIO_GetAllUsersEntry(UI *pi, USRCB cb, void *p)
{
    GET;
    for (int i = 0; cb && i < u->nusers; i++) { USR r = u->users[i]; cb(&r, p); }
    return 1;
}

static int checkuser(UNIT *u, USR *e, USR *self)
{
    USR *n = user(u, e->name, 0), *p = user(u, 0, e->pin);
    return !e->name[0] ? -200 : n && n != self ? -203 : p && p != self ? -202 : 1;
}

int VELNERIO_AddUser(UI *pi, USR *e)
{
    GET;
    int rc = u->nusers < 32 ? checkuser(u, e, 0) : -1;
    if (rc == 1) u->users[u->nusers++] = *e;
    return rc;
}

int VELNERIO_EditUser(UI *pi, const char *name, USR *e)
{
    GET;
    USR *r = user(u, name ? name : "", 0);
    int rc = r ? checkuser(u, e, r) : -200;
    if (rc == 1) *r = *e;
    return rc;
}

int VELNERIO_DeleteUser(UI *pi, const char *name)
{
    GET;
    USR *r = user(u, name ? name : "", 0);
    if (!r) return -200;
    *r = u->users[--u->nusers];
    return 1;
}

/* --- schedules and holidays (date types 0..2) --- */
int VELNERIO_GetScheduleList(UI *pi, int cam, SLIST *l, int type, int *n)
{
    GET; CAM(cam);
    if (type < 0 || type > 2) return -200;
    *n = u->segs[cam - 1][type];
    memcpy(l, u->sl[cam - 1][type], sizeof u->sl[0][0]);
    return 1;
}

int VELNERIO_SetScheduleList(UI *pi, int cam, SLIST *l, int type, int n)
{
    GET; CAM(cam);
    if (type < 0 || type > 2 || n < 0 || n > 49) return -200;
    u->segs[cam - 1][type] = n;
    memcpy(u->sl[cam - 1][type], l, sizeof u->sl[0][0]);
    return 1;
}

int VELNERIO_GetHolidayList(UI *pi, HOLCB cb, void *p)
{
    GET;
    for (int i = 0; cb && i < 32; i++) if (u->holused[i]) { HOL h = u->hol[i]; cb(&h, i, p); }
    return 1;
}

int VELNERIO_AddHolidayDateTime(UI *pi, HOL *h, int *idx)
{
    GET;
    *idx = -1;
    if (h->m < 1 || h->m > 12 || h->d < 1 || h->d > 31) return -200;
    for (int i = 0; i < 32; i++)
        if (!u->holused[i]) { u->holused[i] = 1; u->hol[i] = *h; *idx = i; return 1; }
    return -1;
}

int VELNERIO_RemoveHolidayDateTime(UI *pi, int i)
{
    GET;
    if (i < 0 || i >= 32 || !u->holused[i]) return -200;
    u->holused[i] = 0;
    return 1;
}

/* --- video search: the unit's recorded motion clips of one camera that overlap the time range, last at
   least sDurationTime seconds and whose motion box (percent of the picture) touches a chosen grid cell --- */
static void *search(void *p)
{
    SESS *s = p;
    for (int i = 0;; i++) {
        L();
        int stop = s->cancel, gone = !s->u->inited;
        UL();
        if (stop) break;
        if (gone) { if (s->err) s->err("unit disconnected", 17, s->para); break; }
        if (s->prog) s->prog(0, s->n ? i * 100 / s->n : 100, s->para);
        if (i == s->n) { if (s->done) s->done(s->para); break; }
        CLIP *c = &s->u->clip[s->cand[i]];
        if (s->hit[i] && s->clip) s->clip(c->start, strlen(c->start), c->end, strlen(c->end), c->cam, s->para);
        usleep(50000);
    }
    L(); s->active = 0; UL();
    return 0;
}

int VELNERIO_StartVideoSearchingEx(UI *pi, const char *from, const char *to, short dur, int cam, short gw, short gh,
                                   const B *grid, short sens, CLIPCB clip, ERRCB err, DONECB done, PROGCB prog, void *para)
{
    long long t0 = secs(from), t1 = secs(to);
    SESS *s = 0;
    pthread_t th;
    GET;
    if (t0 < 0 || t1 < t0 || gw < 1 || gh < 1 || !grid) return -200;
    if (cam < 1 || cam > 16 || !u->present[cam - 1]) return -102;
    L();
    for (int i = 0; i < 16 && !s; i++) if (!ss[i].active) s = &ss[i];
    if (s) {
        *s = (SESS){ ++lastid, 1, 0, 0, {0}, {0}, u, clip, err, done, prog, para };
        for (int i = 0; i < u->nclips; i++) {
            CLIP *c = &u->clip[i];
            long long a = secs(c->start), b = secs(c->end);
            if (c->cam != cam || a > t1 || b < t0) continue;
            int hit = 0;
            for (int k = 0; k < gw * gh; k++)
                hit |= grid[k] && k % gw * 100 < c->x1 * gw && (k % gw + 1) * 100 > c->x0 * gw
                               && k / gw * 100 < c->y1 * gh && (k / gw + 1) * 100 > c->y0 * gh;
            s->hit[s->n] = hit && b - a >= dur;
            s->cand[s->n++] = i;
        }
        pthread_create(&th, 0, search, s);
        pthread_detach(th);
    }
    UL();
    return s ? s->id : -1;
}

int VELNERIO_StartVideoSearching(UI *pi, const char *from, const char *to, short dur, int cam, short gw, short gh,
                                 const B *grid, short sens, CLIPCB clip, ERRCB err, DONECB done, void *para)
{
    return VELNERIO_StartVideoSearchingEx(pi, from, to, dur, cam, gw, gh, grid, sens, clip, err, done, 0, para);
}

int VELNERIO_CancelVideoSearching(int id)
{
    int rc = -200;
    L();
    for (int i = 0; i < 16; i++) if (ss[i].active && ss[i].id == id && !ss[i].cancel) ss[i].cancel = 1, rc = 1;
    UL();
    return rc;
}

int VELNERIO_CancelAllVideoSearching(void)
{
    L();
    for (int i = 0; i < 16; i++) ss[i].cancel = 1;
    UL();
    return 1;
}
