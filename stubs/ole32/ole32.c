/* Stand-in for the Windows COM library (ole32.dll) call that the drawing print handler (038) makes:
   CoRegisterMessageFilter. No COM message loop runs here, so no filter is ever called: registering
   one succeeds (S_OK) and there is no previous filter to hand back. */
int CoRegisterMessageFilter(void *filter, void **previous)
{
    if (previous)
        *previous = 0;
    return 0;
}
