/*
 * Request outcomes Success, Fail and Retry, reported through OnHttpRequestDone together with the
 * request.
 */
using UnityEngine;
using JsonFx.Json;

public enum EHttpResultType
{
	Success,
	Fail,
	Retry,
}

public interface IHttpRequest
{
	void OnHttpRequestDone(EHttpResultType type, HttpRequest request);
}
