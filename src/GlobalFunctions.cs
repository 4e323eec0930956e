/*
 * Provides static helpers used across the game. They cover debug logging that is silenced in
 * release builds, mapping a world position into the NGUI camera's space, and bulk destroy and
 * layer changes. They also climb parents to find a Monster, convert Unix seconds to and from local
 * time, and re-bind unsupported shaders by name.
 */
using DG.Tweening;
using Handlers;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;

public class GlobalFunctions : MonoBehaviour
{
    public GlobalFunctions()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Log(object message)
    {
        if (!GameMgr.releaseVersion)
        {
            Debug.Log(message);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Log(object message, UnityEngine.Object context)
    {
        if (!GameMgr.releaseVersion)
        {
            Debug.Log(message, context);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Vector3 WorldToNGUI(Vector3 point)
    {
        Vector3 vector;
        // Projects the point through the main camera to screen pixels, then back out through the
        // first UICamera found. It drops z so the result lies on the UI plane.
        Vector3 vector1 = Camera.main.WorldToScreenPoint(point);
        Vector3 vector2 = UICamera.FindObjectOfType<UICamera>().camera.ScreenToWorldPoint(vector1);
        vector2.z = 0f;
        vector = vector2;
        return vector;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void DestroyAllGameObjects<T>()
    where T : MonoBehaviour
    {
        T[] objects = UnityEngine.Object.FindObjectsOfType<T>();
        for (int i = 0; i < (int)objects.Length; i++)
        {
            // The whole GameObject carrying each found component is destroyed, not only the
            // component.
            UnityEngine.Object.Destroy(objects[i].gameObject);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetLayer(GameObject obj, int layer)
    {
        // The true argument includes inactive descendants, and the array also holds obj's own
        // Transform.
        Transform[] componentsInChildren = obj.GetComponentsInChildren<Transform>(true);
        obj.layer = layer;
        Transform[] transformArray = componentsInChildren;
        for (int i = 0; i < (int)transformArray.Length; i++)
        {
            transformArray[i].gameObject.layer = layer;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Monster GetMonsterScrip(Transform trans)
    {
        Monster component = trans.GetComponent<Monster>();
        if (component == null)
        {
            if (trans.parent == null)
            {
                return null;
            }
            // Reaching a parent named Monsters ends the climb with null, because component is
            // still null here. For example, a child Body under a monster root recurses once and
            // finds the Monster on the root.
            if (trans.parent.name.Equals("Monsters"))
            {
                return component;
            }
            component = GlobalFunctions.GetMonsterScrip(trans.parent);
        }
        return component;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static DateTime StampToDateTime(string timeStamp)
    {
        DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, turning them into 100 ns ticks.
        // For example, "60" becomes 600000000 ticks, one minute after the epoch. Non-digit text
        // makes long.Parse throw.
        long single = long.Parse(string.Concat(timeStamp, "0000000"));
        TimeSpan timeSpan = new TimeSpan(single);
        return dateTime.Add(timeSpan);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static int DateTimeToStamp(DateTime time)
    {
        // This is the inverse of StampToDateTime, and the cast to int drops any fractional second.
        return (int)(time - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ReloadCustomShader(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Renderer[] componentsInChildren = obj.GetComponentsInChildren<Renderer>();
        Renderer[] rendererArray = componentsInChildren;
        for (int i = 0; i < (int)rendererArray.Length; i++)
        {
            Renderer renderer = rendererArray[i];
            for (int j = 0; j < (int)renderer.materials.Length; j++)
            {
                if (renderer.materials[j] != null && renderer.materials[j].shader != null && !renderer.materials[j].shader.isSupported)
                {
                    // Swaps each unsupported shader for the one Shader.Find returns under the same
                    // name. renderer.materials yields this renderer's own material instances.
                    renderer.materials[j].shader = Shader.Find(renderer.materials[j].shader.name);
                }
            }
        }
    }
}
