/*
 * Coroutine signature that takes a ParamTable and returns an IEnumerator.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public delegate IEnumerator MonoCoroutine(ParamTable table);
