/* Stand-in for user32.dll's PeekMessage, built into libuser32.so beside the program: it answers
   that a message may be waiting, so the caller pumps its window messages on every pass. */
int PeekMessage(void *msg, void *hwnd, unsigned int filterMin, unsigned int filterMax, unsigned int removeMsg)
{
    return 1;
}
