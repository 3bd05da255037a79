/* Stand-in for the add-in's native script (transcript) bridge EdmTranscriptWrapper.dll, built
   with gcc: it keeps the callbacks an add-in registers for a change processor of the host, and
   runs a processor as the host runs a command: execute, write the command's script text, then
   terminate. The processor is only a key here; no host records the script. */
#include <stddef.h>

typedef void (*OnExecute)(void *document, void *context);
typedef void (*OnReadFromScript)(void *document, void *inputs, void *context);
typedef void *(*OnWriteToScript)(void *document, void *context);
typedef void (*OnTerminate)(void);

typedef struct
{
    void *processor;
    OnExecute execute;
    OnReadFromScript read;
    OnWriteToScript write;
    OnTerminate terminate;
} Entry;

#define MAX_ENTRIES 64
static Entry entries[MAX_ENTRIES];

static Entry *find(void *processor, int create)
{
    Entry *free_entry = NULL;
    for (int i = 0; i < MAX_ENTRIES; i++)
    {
        if (entries[i].processor == processor)
            return &entries[i];
        if (entries[i].processor == NULL && free_entry == NULL)
            free_entry = &entries[i];
    }
    if (create && free_entry != NULL)
        free_entry->processor = processor;
    return create ? free_entry : NULL;
}

void CreateChangeProcessorWrapper(void)
{
    for (int i = 0; i < MAX_ENTRIES; i++)
        entries[i].processor = NULL;
}

void DeleteChangeProcessorWrapper(void)
{
    CreateChangeProcessorWrapper();
}

void TranscriptCallBacks(void *processor, OnExecute execute, OnReadFromScript read, OnWriteToScript write, OnTerminate terminate)
{
    Entry *entry = find(processor, 1);
    if (entry == NULL)
        return;
    entry->execute = execute;
    entry->read = read;
    entry->write = write;
    entry->terminate = terminate;
}

void TranscriptExecute(void *processor)
{
    Entry *entry = find(processor, 0);
    if (entry == NULL)
        return;
    Entry run = *entry;
    entry->processor = NULL;
    if (run.execute != NULL)
        run.execute(NULL, NULL);
    if (run.write != NULL)
        run.write(NULL, NULL);
    if (run.terminate != NULL)
        run.terminate();
}
