/* Stand-in for the AITalk engine library (aitalk.dll), which can't be had here. It holds only the
 * entry points that AITalkUtil and AITalkBase call, with each struct laid out as its C# struct.
 * Init always refuses the licence, so no voice can be loaded. Speech is a short tone a character,
 * computed from the text and the parameters last given with SetParam (16-bit mono at 48000 Hz);
 * the audio device plays nothing, as these machines have no sound device, and SaveWave writes a
 * real RIFF WAV. */
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define AITALKERR_SUCCESS 0
#define AITALKERR_INVALID_ARGUMENT -3
#define AITALKERR_NOT_INITIALIZED -10
#define AITALKERR_OUT_OF_MEMORY -206
#define AITALKERR_INVALID_JOBID -202
#define AITALKERR_NOMORE_DATA 204
#define AITALKERR_LICENSE_ABSENT -100
#define AITALKERR_LICENSE_REJECTED -102
#define AIAUDIOERR_SUCCESS 0
#define AIAUDIOERR_NOT_OPENED -11
#define AIAUDIOERR_ALREADY_OPENED 11
#define AIAUDIOERR_NO_PLAYING 200
#define AIAUDIOERR_OUT_OF_MEMORY -206
#define AIAUDIOERR_WRITE_FAULT -1003
#define SAMPLE_RATE 48000

#pragma pack(push, 1)
typedef struct {
    uint32_t hzVoiceDB;
    const char *dirVoiceDBS;
    uint32_t msecTimeout;
    const char *pathLicense;
    const char *codeAuthSeed;
    uint32_t reserved;
} AITalk_TConfig;

typedef struct {
    float volume, speed, pitch, range;
    int32_t pauseMiddle, pauseLong, pauseSentence;
} AITalk_TSpeakerParam;

typedef struct {
    char voiceName[80];
    uint32_t lenRawBufBytes;
    int32_t pauseBegin, pauseTerm;
    uint32_t numSpeakers;
    AITalk_TSpeakerParam Speaker[8];
} AITalk_TTtsParam;

typedef struct {
    int32_t modeInOut;
    void *userData;
} AITalk_TJobParam;

typedef struct {
    void *procNotify;
    uint32_t msecLatency, lenBufferBytes, hzSamplesPerSec;
    int32_t formatTag, tickUnitType;
    const char *descDevice;
} AIAudio_TConfig;

typedef struct {
    int32_t header;
    uint32_t hzSamplesPerSec;
    int32_t formatTag;
} AIAudio_TWaveFormat;
#pragma pack(pop)

typedef struct {
    int16_t *samples;
    size_t count, pos;
} Job;

static AITalk_TTtsParam param = { "", 0, -1, -1, 1, { { 1.0f, 1.0f, 1.0f, 1.0f, 150, 370, 800 } } };
static AIAudio_TConfig audio;
static int audioOpen;
static size_t queued;

static char *unix_path(const char *path)
{
    char *copy = strdup(path);
    for (char *p = copy; *p; p++)
        if (*p == '\\')
            *p = '/';
    return copy;
}

int AITalkAPI_Init(AITalk_TConfig *config)
{
    int result = AITALKERR_LICENSE_REJECTED;
    char *path;
    if (config->pathLicense == NULL)
        return AITALKERR_LICENSE_ABSENT;
    path = unix_path(config->pathLicense);
    if (access(path, F_OK) != 0)
        result = AITALKERR_LICENSE_ABSENT;
    free(path);
    return result;
}

int AITalkAPI_End(void) { return AITALKERR_SUCCESS; }
int AITalkAPI_LangLoad(const char *dirLang) { return AITALKERR_SUCCESS; }
/* A voice loads only into an initialized engine, and Init never succeeds here. */
int AITalkAPI_VoiceLoad(const char *voiceName) { return AITALKERR_NOT_INITIALIZED; }
int AITalkAPI_VoiceClear(void) { return AITALKERR_SUCCESS; }
int AITalkAPI_ReloadWordDic(const char *pathDic) { return AITALKERR_SUCCESS; }
int AITalkAPI_ReloadSymbolDic(const char *pathDic) { return AITALKERR_SUCCESS; }

int AITalkAPI_GetParam(AITalk_TTtsParam *p, uint32_t *size)
{
    *p = param;
    *size = sizeof(param);
    return AITALKERR_SUCCESS;
}

int AITalkAPI_SetParam(const AITalk_TTtsParam *p)
{
    if (p->numSpeakers < 1 || p->numSpeakers > 8 || p->Speaker[0].speed <= 0)
        return AITALKERR_INVALID_ARGUMENT;
    param = *p;
    return AITALKERR_SUCCESS;
}

/* A tone a character (UTF-8 code point): its length from speed, its height from pitch and the
 * character, its loudness from volume. */
int AITalkAPI_TextToSpeech(Job **jobID, const AITalk_TJobParam *jobParam, const char *text)
{
    const AITalk_TSpeakerParam *s = &param.Speaker[0];
    size_t perChar = (size_t)(SAMPLE_RATE / 10 / s->speed), chars = 0;
    Job *job;
    const unsigned char *c;
    if (text == NULL)
        return AITALKERR_INVALID_ARGUMENT;
    for (c = (const unsigned char *)text; *c; c++)
        if ((*c & 0xC0) != 0x80)
            chars++;
    job = calloc(1, sizeof(Job));
    if (job == NULL || (job->samples = calloc(chars * perChar + 1, sizeof(int16_t))) == NULL) {
        free(job);
        return AITALKERR_OUT_OF_MEMORY;
    }
    for (c = (const unsigned char *)text; *c; c++) {
        if ((*c & 0xC0) == 0x80)
            continue;
        double hz = 220.0 * s->pitch * (1.0 + (*c % 12) / 12.0);
        double amplitude = fmin(8000.0 * s->volume, 32767.0);
        for (size_t i = 0; i < perChar; i++)
            job->samples[job->count++] = (int16_t)(amplitude * sin(2 * M_PI * hz * i / SAMPLE_RATE));
    }
    *jobID = job;
    return AITALKERR_SUCCESS;
}

int AITalkAPI_GetData(Job *jobID, int16_t *rawBuf, uint32_t lenBuf, uint32_t *size)
{
    size_t n;
    if (jobID == NULL)
        return AITALKERR_INVALID_JOBID;
    n = jobID->count - jobID->pos;
    if (n > lenBuf)
        n = lenBuf;
    memcpy(rawBuf, jobID->samples + jobID->pos, n * sizeof(int16_t));
    jobID->pos += n;
    *size = (uint32_t)n;
    return n == 0 ? AITALKERR_NOMORE_DATA : AITALKERR_SUCCESS;
}

int AITalkAPI_CloseSpeech(Job *jobID, int useEvent)
{
    if (jobID == NULL)
        return AITALKERR_INVALID_JOBID;
    free(jobID->samples);
    free(jobID);
    return AITALKERR_SUCCESS;
}

int AIAudioAPI_Open(const AIAudio_TConfig *config)
{
    if (audioOpen)
        return AIAUDIOERR_ALREADY_OPENED;
    audio = *config;
    audioOpen = 1;
    return AIAUDIOERR_SUCCESS;
}

int AIAudioAPI_Close(void)
{
    if (!audioOpen)
        return AIAUDIOERR_NOT_OPENED;
    audioOpen = 0;
    queued = 0;
    return AIAUDIOERR_SUCCESS;
}

int AIAudioAPI_PushData(const uint8_t *buf, uint32_t len, int stop)
{
    if (!audioOpen)
        return AIAUDIOERR_NOT_OPENED;
    queued += len;
    return AIAUDIOERR_SUCCESS;
}

int AIAudioAPI_Start(void)
{
    return audioOpen ? AIAUDIOERR_SUCCESS : AIAUDIOERR_NOT_OPENED;
}

int AIAudioAPI_ClearData(void)
{
    if (queued == 0)
        return AIAUDIOERR_NO_PLAYING;
    queued = 0;
    return AIAUDIOERR_SUCCESS;
}

static void put32(FILE *f, uint32_t v) { fwrite(&v, 4, 1, f); }
static void put16(FILE *f, uint16_t v) { fwrite(&v, 2, 1, f); }

int AIAudioAPI_SaveWave(const char *path, const AIAudio_TWaveFormat *format, uint32_t source_hz,
                        const uint8_t *buf, uint32_t len)
{
    char *file = unix_path(path);
    FILE *f = fopen(file, "wb");
    int ok;
    free(file);
    if (f == NULL)
        return AIAUDIOERR_WRITE_FAULT;
    fwrite("RIFF", 1, 4, f);
    put32(f, 36 + len);
    fwrite("WAVEfmt ", 1, 8, f);
    put32(f, 16);
    put16(f, 1);
    put16(f, 1);
    put32(f, format->hzSamplesPerSec);
    put32(f, format->hzSamplesPerSec * 2);
    put16(f, 2);
    put16(f, 16);
    fwrite("data", 1, 4, f);
    put32(f, len);
    ok = fwrite(buf, 1, len, f) == len;
    return fclose(f) == 0 && ok ? AIAUDIOERR_SUCCESS : AIAUDIOERR_WRITE_FAULT;
}
