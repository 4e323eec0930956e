// Stand-in for the TypeSDK channel SDK (U3DTypeSDK): no channel SDK is in use, so it has no meta data and its init never finishes; the game takes its no-SDK paths.
using System.Collections.Generic;
using UnityEngine;

public enum TypeEventType
{
    EVENT_INIT_FINISH,
    EVENT_LOGIN_SUCCESS,
    EVENT_LOGOUT,
    EVENT_PAY_RESULT,
}

public class U3DTypeEvent
{
    public TypeEventType type;
}

public class U3DTypeSDK
{
    public delegate void TypeEventDelegate(U3DTypeEvent evt);

    private static readonly U3DTypeSDK mInstance = new U3DTypeSDK();
    private readonly Dictionary<TypeEventType, TypeEventDelegate> mDelegates = new Dictionary<TypeEventType, TypeEventDelegate>();

    public static U3DTypeSDK Instance
    {
        get { return mInstance; }
    }

    public void AddEventDelegate(TypeEventType type, TypeEventDelegate del)
    {
        TypeEventDelegate old;
        mDelegates.TryGetValue(type, out old);
        mDelegates[type] = old + del;
    }

    public void InitSDK()
    {
        Debug.Log("U3DTypeSDK: not in use, InitSDK does nothing");
    }

    // No channel SDK, so there is no meta data.
    public string GetMetaData(string key)
    {
        return null;
    }
}
