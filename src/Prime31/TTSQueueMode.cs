/*
 * Text-to-speech queue mode enum; Flush is implicitly zero, so it is the default.
 */
using UnityEngine;

namespace Prime31
{
    public enum TTSQueueMode
    {
        Flush,
        Add
    }
}
