// Stand-in for the game's push-notification start-up (PushHandler) over OneSignal: not its code.
// It prints what it would register.
using UnityEngine;

public static class PushHandler
{
    public static void Init(bool debug) { Debug.Log("Push: Init (debug " + debug + ")"); }
}
