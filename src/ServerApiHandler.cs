/*
 * Serves as the base of every server call here. A subclass's Send calls Post, which serializes the
 * DTO to JSON and hands it to ServerApiBehaviour with two callbacks. A reply is parsed as U and
 * passed to OnResponse, while a transport error goes to OnError unchanged. ServerApiBehaviour is
 * resolved in the constructor, so it must be registered before any handler is created.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public abstract class ServerApiHandler<T, U>
{
    public Action OnComplete;
    public Action<string> OnError;

    ServerApiBehaviour _serverApiBehaviour;

    public ServerApiHandler()
    {
        _serverApiBehaviour = Injector.Resolve<ServerApiBehaviour>();
    }

    public abstract void Send(T dto);

    public abstract void OnResponse(U dto);

    protected void Post(string route, object dto)
    {
        _serverApiBehaviour.Post(route, JsonUtility.ToJson(dto), OnCompleted, OnErrored);
    }

    void OnCompleted(string json)
    {
        OnResponse(JsonUtility.FromJson<U>(json));
    }

    void OnErrored(string error)
    {
        OnError?.Invoke(error);
    }
}
