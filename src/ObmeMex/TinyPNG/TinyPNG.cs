/*
 * Callback types, one with no arguments and one receiving the TinyPngThread it concerns.
 */
using UnityEngine;

namespace ObmeMex.TinyPNG
{
    public delegate void TinyPNGCallback();
    public delegate void TinyPNGThreadCallback(TinyPngThread thread);

}
